/*
 * An empty MonoBehaviour that BuildMenus attaches to the character popup.
 */
using UnityEngine;

public class PopUpCharacterScript : MonoBehaviour {
}
