/*
 * Full-screen holder for three game messages. Awake stretches its RectTransform to the parent and
 * hides every message and its own Image; each public method then shows one message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSceneMessages : MonoBehaviour {

	public GameObject winnerMessage;
	public GameObject noMoreMovesMessage;
	public GameObject shuffleMessage;
	Image thisImage;

	void Awake(){
		RectTransform rect = GetComponent<RectTransform> ();
		rect.offsetMax = rect.offsetMin = Vector2.zero;
		winnerMessage.SetActive (false);
		noMoreMovesMessage.SetActive (false);
		shuffleMessage.SetActive (false);
		thisImage = GetComponent<Image> ();
		this.thisImage.enabled = false;
	}
		
	public void Shuffle(){ shuffleMessage.SetActive (true); }
	public void Winner(){ winnerMessage.SetActive (true);}
	public void NoMoreMoves(){ noMoreMovesMessage.SetActive (true); }

}
