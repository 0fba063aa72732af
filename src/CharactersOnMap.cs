/*
 * Shows a map character by taking the part of this object's name after the first underscore, so
 * "Char_7" gives "7", and looking up "InventoryTools1_7" in the global sprite table.
 */
using UnityEngine;

public class CharactersOnMap : MonoBehaviour {

	public bool disableBackground;

	public void ShowCharacter(){
		// A name without an underscore throws here, because index 1 of the split does not exist.
		string ID = transform.name.Split ('_') [1];

		Sprite s = GlobalVariables.inventoryToolsL1["InventoryTools1_" + ID];
		transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<SpriteRenderer>().sprite = s;

		if(disableBackground == true)
			transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
		
		transform.gameObject.SetActive (true);

	}

	public void ClearCharacter(){
		if (transform.GetChild (0).gameObject)
			Destroy (transform.GetChild (0).gameObject);
	}

}
