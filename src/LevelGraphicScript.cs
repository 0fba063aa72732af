using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Pooled level button: MapScript puts it on a visible level; a click starts that level.
/// </summary>
public class LevelGraphicScript : MonoBehaviour, IPointerClickHandler {

	public Text levelText;
	public Image styleImage;
	public GameObject[] stars;
	public GameObject bonusMark;

	private MapScript mapScript;
	private Sprite[] levelStyles;
	private int levelIndex;

	public void TransferParameters(MapScript _mapScript, Sprite[] _levelStyles) {
		mapScript = _mapScript;
		levelStyles = _levelStyles;
	}

	public void Initialise(RectTransform _levelPosition, bool _isBonus, byte _stars, string _levelID, int _index, bool _withAnimation, int _levelStyle) {
		levelIndex = _index;
		transform.SetParent(_levelPosition, false);
		transform.localPosition = Vector3.zero;
		levelText.text = _levelID;
		// A style outside the palette falls back to the first one, as UnlockLevelDelayed does.
		if (_levelStyle > levelStyles.Length - 1)
			_levelStyle = 0;
		styleImage.sprite = levelStyles[_levelStyle];
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive(i < _stars);
		bonusMark.SetActive(_isBonus);
		gameObject.SetActive(true);
		if (_withAnimation)
			GetComponent<Animator>().SetTrigger("Show");
	}

	/// <summary>
	/// Deactivating the object resets its Animator and hides it until the pool hands it out again.
	/// </summary>
	public void ResetAnimations() {
		gameObject.SetActive(false);
	}

	public void AddStar(byte _currentStars) {
		stars[_currentStars].SetActive(true);
		GetComponent<Animator>().SetTrigger("AddStar");
	}

	public void ActivateBonus() {
		bonusMark.SetActive(true);
	}

	public void OnPointerClick(PointerEventData data) {
		mapScript.StartLevel(levelIndex);
	}
}
