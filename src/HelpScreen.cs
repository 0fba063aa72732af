/*
 * Help panel whose text comes from the language help table at index ProfileManager.helpText; index
 * 1 shows the character button instead of the normal one. DisableTutorial plays the closing
 * animation, reopens topMenu after two seconds and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HelpScreen : MonoBehaviour {
	public Text helpText;
	public GameObject characterButton;
	public GameObject normalButton;
	public Menu topMenu;
	public MenuManager menuMangerScript;

	void OnEnable () {
		helpText.text = LanguageManager.help [ProfileManager.helpText];
		if (characterButton != null) {
			if (ProfileManager.helpText == 1) {
				characterButton.SetActive (true);
				normalButton.SetActive (false);
			} else {
				characterButton.SetActive (false);
				normalButton.SetActive (true);
			}
		}
	}

	public void DisableTutorial(){
		transform.GetComponent<Animator> ().SetBool ("IsOpen", false);
		// ShowTopMenu already destroys the object at two seconds, which stops the three-second
		// DestroySelf coroutine. The first part of DestroySelf still runs at once and re-enables
		// raycasts on the map canvas.
		StartCoroutine (ShowTopMenu (2f));
		StartCoroutine (DestroySelf (3f));
	}

	IEnumerator ShowTopMenu(float sec){
		yield return new WaitForSeconds (sec);
		menuMangerScript.ShowMenu (topMenu);
		Destroy (gameObject);
	}

	IEnumerator DestroySelf(float sec){
		if (Application.loadedLevelName == "MapScene") {
			GameObject.Find ("MapCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		yield return new WaitForSeconds (sec);
		Destroy (gameObject);
	}
}
