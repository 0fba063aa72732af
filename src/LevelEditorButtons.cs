/*
 * Editor helpers. Awake spawns each missing manager prefab from Resources, looking it up by object
 * name. The button handlers step an integer shown in a Text, or copy the attached Toggle's state
 * onto a button's interactable flag.
 */
using UnityEngine;
using UnityEngine.UI;

	public class LevelEditorButtons : MonoBehaviour {

		private void Awake(){
			if (GameObject.Find ("GlobalVariables") == null) {
				Instantiate (Resources.Load ("GlobalVariables") as GameObject);
			}
			if (GameObject.Find ("CoinsManager") == null) {
				Instantiate (Resources.Load ("CoinsManager") as GameObject);
			}
			if (GameObject.Find ("ProfileManager") == null) {
				Instantiate (Resources.Load ("ProfileManager") as GameObject);
			}
			if (GameObject.Find ("QuitManager") == null) {
				Instantiate (Resources.Load ("QuitManager") as GameObject);
			}
			if (GameObject.Find ("SoundManager") == null) {
				Instantiate (Resources.Load ("SoundManager") as GameObject);
			}
			if (GameObject.Find ("LanguageManager") == null) {
				Instantiate (Resources.Load ("LanguageManager") as GameObject);
			}
		}

		public void PlusButton(Text tekst){
			// int.Parse throws if the text is not an integer.
			int broj = int.Parse (tekst.text);
			broj++;

			tekst.text = broj.ToString ();
		}

		public void MinusButton(Text tekst){
			int broj = int.Parse (tekst.text);
			broj--;
			// Minus clamps at 0, so 0 stays 0; Plus has no upper bound.
			if (broj < 0)
				broj = 0;

			tekst.text = broj.ToString ();
		}

		public void ToggleChange(Button dugme){
			// This reads the Toggle on this object, not one on the button passed in.
			dugme.interactable = GetComponent<Toggle> ().isOn;

		}

	}
