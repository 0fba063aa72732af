/*
 * A serializable wrapper around a sprite array, whose indexer reads and writes that array
 * directly.
 */
using UnityEngine;

[System.Serializable] public class OneCharacterSprites {
	public Sprite[] sprites;

	public OneCharacterSprites(){
	}

	public Sprite this[int index]{
		get {
			return sprites [index];
		}
		set {
			sprites [index] = value;
		}
	}
}
