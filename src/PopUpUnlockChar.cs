/*
 * When enabled with a pending characterToUnlock index, shows that character's name and inventory
 * sprite and destroys any previously shown character object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpUnlockChar : MonoBehaviour 
{
	public GameObject characterHolder;
	public Text characterName;
	public float resizeCharacterPrefab;

	private CharacterClass tempChar;
	private GameObject characterObject;
	public Image changeSprite;
	
	void OnEnable()
	{
		// A value of -1 means nothing is pending, so the popup is left unchanged.
		if(ProfileManager.characterToUnlock != -1)
		{
			int i = ProfileManager.characterToUnlock;
			
			tempChar = ProfileManager.characters[i];
			characterName.text = LanguageManager.characterName[i];
			
			if(characterObject != null)
				Destroy(characterObject);
			
			changeSprite.sprite = GlobalVariables.inventoryToolsL1["InventoryTools1_"+i];
		}
		
	}
}
