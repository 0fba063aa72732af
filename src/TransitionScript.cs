using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Loading screen between the map and a level: the level number and the load bar.
/// </summary>
public class TransitionScript : MonoBehaviour {

	public Text levelNumber;
	public Image fillBar;

	public void UpdateFillBar(float percent) {
		fillBar.fillAmount = percent;
	}

	public void IntroOut(float delay) {
		StartCoroutine(IntroOutDelayed(delay));
	}

	IEnumerator IntroOutDelayed(float delay) {
		yield return new WaitForSeconds(delay);
		GetComponent<Animator>().SetTrigger("IntroOut");
	}
}
