using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the map behind the intro with activation held, feeds the intro's bar, shows the transition
/// once loaded and lets the map in when AllowMapStart is called.
/// </summary>
public class IntroSceneScript : MonoBehaviour {

	public IntroTemp introTemp;
	private bool mapStartAllowed;

	void Start() {
		ProfileManager.previousScene = "IntroScene";
		StartCoroutine(LoadMap());
	}

	IEnumerator LoadMap() {
		AsyncOperation async = Application.LoadLevelAsync("MapScene");
		async.allowSceneActivation = false;
		while (async.progress < 0.9f) {
			introTemp.UpdateFillBar(async.progress);
			yield return null;
		}
		introTemp.UpdateFillBar(1);
		introTemp.ShowTrasition();
		while (!mapStartAllowed) {
			yield return null;
		}
		async.allowSceneActivation = true;
	}

	public void AllowMapStart() {
		mapStartAllowed = true;
	}
}
