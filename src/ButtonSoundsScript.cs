/*
 * Plays a UI sound effect by index either on pointer press or on a completed click, as onClick
 * chooses; a negative index silences both handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundsScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler {
	public bool onClick;
	public int buttonDownSoundIndex = -1;

	public void OnPointerDown(PointerEventData data) {
		if(!onClick && buttonDownSoundIndex>-1)
			AudioCenter.instance.PlaySFX (buttonDownSoundIndex);
	}

	public void OnPointerClick (PointerEventData data) {
		if(onClick && buttonDownSoundIndex>-1)
			AudioCenter.instance.PlaySFX (buttonDownSoundIndex);
	}
}
