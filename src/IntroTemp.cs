/*
 * Controls the intro loading screen: its canvas survives scene loads, its texts are translated on
 * Start, and the fill bar shows load progress. StartLevel lets the map start and removes the intro
 * object after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class IntroTemp : MonoBehaviour {

	public IntroSceneScript introScene;
	public GameObject introCanvas;
	public Image fillBar;
	public Text[] allTexts;
	public GameObject transition;
	public GameObject intro;
	
	void Awake(){
		// Without this call, the canvas would be destroyed when the next scene loads.
		DontDestroyOnLoad (introCanvas);
	}

	void Start(){
		LanguageManager.ChangeTexts (allTexts);
	}

	void StartLevel(){
		introScene.AllowMapStart ();
		StartCoroutine (DeleteIntro (1.5f));
	}

	public void UpdateFillBar(float percent){
		fillBar.fillAmount = percent;
	}

	public void ShowTrasition(){
		transition.GetComponent<Animator> ().SetBool ("Start", true);
	}

	public void IntroOut(){
		GetComponent<Animator>().SetTrigger("IntroOut");
	}

	void DeleteCanvas(){
		Destroy (introCanvas);
	}

	void DeleteSelf(){
		Destroy (introCanvas);
	}

	IEnumerator DeleteIntro(float sec){
		yield return new WaitForSeconds (sec);
		Destroy (intro);
	}

}
