/*
 * Horizontal language picker that snaps to flags. Awake pads the scroll content with half-width
 * spacers, keeps only the flags LanguageManager supports, and remembers the saved language. The
 * first Update turns each active flag's position into a normalized scroll value and then eases
 * toward the chosen one. Ending a drag picks the nearest snap, loads that language and refreshes
 * the map texts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageScroll : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	private ScrollRect scroll;
	public PopUpOptions optionsPopUp;
	public MapScript mapScript;
	public GameObject[] flags;
	private GameObject[] activeLangs;
	private int chosenLang;
	private float[] snaps;
	private float w;
	private bool read;
	private bool moveToSnap;
	private float speed;

	void Awake () {
		scroll = GetComponent<ScrollRect> ();
		//read scroll area width
		w = GetComponent<RectTransform> ().rect.width;

		//create dummies for bounds
		GameObject dummy = new GameObject ("dummy");
		// Spacers half the viewport wide at both ends let the first and last flags reach the
		// center of the viewport.
		dummy.AddComponent<LayoutElement> ();
		dummy.GetComponent<LayoutElement> ().minWidth = w / 2f;
		dummy.transform.SetParent (scroll.content.transform);
		dummy.transform.SetSiblingIndex (0);

		dummy = new GameObject ("dummy");
		dummy.AddComponent<LayoutElement> ();
		dummy.GetComponent<LayoutElement> ().minWidth = w / 2f;
		dummy.transform.SetParent (scroll.content.transform);


		//find chosen language
		List<GameObject> tmpActiveFlags = new List<GameObject>();
		string cl = PreviewLabs.PlayerPrefs.GetString ("ChosenLanguage", "uk");
		foreach (GameObject obj in flags) {
			if (LanguageManager.CheckLanguage (obj.name)) {
				obj.SetActive (true);
				if (obj.name == cl) {
					// This is the index in the filtered list, not in flags, so it lines up with
					// snaps and activeLangs; if no flag matches the saved name it stays 0.
					chosenLang = tmpActiveFlags.Count;
				}
				tmpActiveFlags.Add (obj);
			} else
				obj.SetActive (false);
		}
		activeLangs = tmpActiveFlags.ToArray ();

		//array of snap positions
		snaps = new float[activeLangs.Length];

		//set that it need to center on chosen language
		moveToSnap = true;

	}


	void Update(){
		if (!read) {
			read = true;
			// The snaps are computed once, on the first frame, from the content's width and the
			// flag positions at that time.
			float total = scroll.content.rect.width;
			total -= w;
			
			for (int i = 0; i < snaps.Length; i++) {
				// Example: content 2000 wide with a viewport w of 500 gives total 1500, and a flag
				// at x 1000 maps to (1000 - 250) / 1500 = 0.5.
				snaps [i] = (activeLangs [i].GetComponent<RectTransform> ().anchoredPosition.x-w/2f) / total;
			}
			
		}
		if (moveToSnap) {
			//desired snap is in chosenLang variable
			
			scroll.horizontalNormalizedPosition = Mathf.SmoothDamp (scroll.horizontalNormalizedPosition, snaps [chosenLang], ref speed, 0.5f);
			// Easing stops once both values agree to the hundredth after truncation, so 0.503 and
			// 0.509 both give 50.
			if ((int)(scroll.horizontalNormalizedPosition * 100) == (int)(snaps [chosenLang] * 100)) {
				moveToSnap = false;
			}
		}
	}

	public void OnBeginDrag(PointerEventData data){
		// Dragging cancels any snap in progress.
		moveToSnap = false;
	}

	public void OnDrag(PointerEventData data){
		
	}

	public void OnEndDrag(PointerEventData data){
		//find closest to snap
		float value = scroll.horizontalNormalizedPosition;
		float closest = Mathf.Abs (snaps [0] - value);
		int indeks = 0;
		
		// On a tie the lower index is kept, because only a strictly closer snap replaces the
		// current one.
		for (int i = 1; i < snaps.Length; i++) {
			float candidate = Mathf.Abs (snaps [i] - value);
			if (candidate < closest) {
				closest = candidate;
				indeks = i;
			}
		}
		chosenLang = indeks;
		moveToSnap = true;
		LanguageManager.LoadLanguage(activeLangs[indeks].name);
		mapScript.ChangeAllTexts ();
	}
}
