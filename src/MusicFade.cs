using UnityEngine;
using System.Collections;

public class MusicFade : MonoBehaviour {
	private AudioSource thisAudioSrc;
	private float startVolume;
	private float targetVolume;
	private float increment;
	private float percent;
	public float awakeFadeInTime;

	private void Awake(){
		// Survives scene loads, so the next scene can fade this music out.
		DontDestroyOnLoad (gameObject);
		thisAudioSrc = GetComponent<AudioSource> ();
		FadeIn (awakeFadeInTime);
	}

	public void FadeIn(float _time){
		//Za prvu scenu, upali muziku
		if (_time > 0) {
			// Fraction per second: a 2-second fade adds 0.5 per second.
			increment = 1 / _time;
			percent = 0f;
			startVolume = 0f;
			targetVolume = SoundManager.MusicVolume;
			StartCoroutine (Fade ());
		} else {
			DestroyMusic ();
		}
	}

	public void FadeOut(float _time){
		//za aktivan level, u pauzi ugasi rucno, tako da kad izađe iz nivoa bez pauze
		//opet ne traje pauzu, nego odmah ugasi
		if (_time > 0) {
			increment = 1 / _time;
			percent = 0f;
			startVolume = thisAudioSrc.volume;
			targetVolume = 0f;
			StartCoroutine (Fade ());
		}
	}

	IEnumerator Fade(){
		while (percent < 1) {
			// Unscaled time keeps the fade moving while the game is paused with timeScale 0.
			percent += increment * Time.unscaledDeltaTime;
			thisAudioSrc.volume = Mathf.Lerp (startVolume, targetVolume, percent);
			yield return null;
		}
		// Only a fade to zero destroys the object.
		if(targetVolume == 0)
			DestroyMusic ();
	}

	void DestroyMusic(){
		Destroy (gameObject);
	}

}
