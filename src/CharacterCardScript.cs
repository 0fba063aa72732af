using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character's card: its name, level and whether it is locked.
/// </summary>
public class CharacterCardScript : MonoBehaviour {

	public int characterIndex;
	public Text characterName;
	public Text characterLevel;
	public GameObject lockedHolder;

	public void UpdateCard() {
		CharacterClass character = ProfileManager.characters[characterIndex];
		characterName.text = LanguageManager.characterName[characterIndex];
		characterLevel.text = character.charLvl.ToString();
		lockedHolder.SetActive(!character.charUnlocked);
	}
}
