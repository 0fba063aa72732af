/*
 * Sets one goal's sprite and number text on the level intro screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIntroGoalHolderScript : MonoBehaviour {
	public Image goalSprite;
	public Text goalText;

	public void Initialise(Sprite sprajt, string number){
		goalSprite.sprite = sprajt;
		goalText.text = number;
	}
}
