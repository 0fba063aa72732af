/*
 * On every enable, if ProfileManager disallows character growth, shows the locker overlay and
 * disables the button, its Animator and its click sounds.
 */
using UnityEngine;

public class GrowButtonLocker : MonoBehaviour {

	public GameObject growButtonLocker;

	void OnEnable () {
		bool allowGrow = ProfileManager.allowCharacterGrow;
		growButtonLocker.SetActive (!allowGrow);

		GetComponent<UnityEngine.UI.Button> ().enabled = allowGrow;
		GetComponent<Animator> ().enabled = allowGrow;
		GetComponent<ButtonSoundsScript> ().enabled = allowGrow;
	}
}
