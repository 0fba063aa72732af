/*
 * Shows one level goal as a sprite and text. When an Animator sits on the same object, it also
 * fires triggers for text updates, checking and resetting.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalHolderScript : MonoBehaviour {
	public Image goalSprite;
	public Text goalText;
	private bool hasAnimator;
	private Animator goalAnimator;
	private bool isChecked;
	public ParticleSystem goalCheckParticles;

	private void Awake(){
		// Without an Animator, hasAnimator stays false and every trigger call below is skipped.
		goalAnimator = GetComponent<Animator> ();
		if(goalAnimator!=null)
			hasAnimator = true;
	}

	public void Initialise(Sprite goalSymbol, string text){
		goalSprite.sprite = goalSymbol;
		goalText.text = text;
	}

	public void UpdateText(string text){
		goalText.text = text;
		if (hasAnimator) {
			goalAnimator.SetTrigger ("UpdateNumber");
		}
	}

	public void Check(){
		isChecked = true;
		if (hasAnimator)
			goalAnimator.SetTrigger ("Check");
	}

	public void Reset(){
		// The reset trigger fires only after a Check, so an unchecked goal does not play the reset
		// animation; the flag is cleared either way.
		if (hasAnimator && isChecked)
			goalAnimator.SetTrigger ("Reset");
		isChecked = false;
	}

	public void ShootParticles(){
		if (goalCheckParticles)
			goalCheckParticles.Play ();
	}
}
