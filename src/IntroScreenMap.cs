/*
 * Greeting overlay for the map that is kept only when the previous scene was the intro. It sets
 * the greeting text and font, then reveals the girl holder after 2.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroScreenMap : MonoBehaviour {
	public GameObject girlHolder;
	public Text hiText;

	void Awake(){
		string tmp = LanguageManager.help [0];
		if (LanguageManager.chosenLanguage == "ko")
			hiText.font = LanguageManager.koreanFont;
		else
			hiText.font = LanguageManager.defaultFont;
		
		// Only the part before the first pipe is shown, so "Hi|more" shows "Hi".
		if (tmp.Contains ("|"))
			tmp = tmp.Split ('|') [0];
		hiText.text = tmp;
		// Destroy takes effect at the end of the frame, so the lines below still run and start the
		// coroutine.
		if (ProfileManager.previousScene != "IntroScene")
			Destroy (gameObject);
		girlHolder.SetActive (false);
		StartCoroutine (ShowGirl (2.5f));
	}

	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator ShowGirl(float sec){
		yield return new WaitForSeconds (sec);
		girlHolder.SetActive (true);
	}

	public void DestroySelf(){
		Destroy (gameObject);
	}

	public void TapToClose(){
		transform.GetComponent<Animator> ().SetBool ("Close", true);
	}
}
