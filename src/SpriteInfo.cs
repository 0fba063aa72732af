/*
 * Captures a sprite's name, its pixel size rounded up and a normalized pivot, with a slot for a
 * replacement sprite. Instances sort by height, ascending, and a null sorts first.
 */
using UnityEngine;
using System;

public class SpriteInfo : IComparable<SpriteInfo> {
	public string name;
	public int height;
	public int width;
	public Sprite oldSprite;
	public Sprite newSprite;
	public Vector2 pivotPoint;

	public SpriteInfo(Sprite sprajt){
		oldSprite = sprajt;
		name = oldSprite.name;
		height = Mathf.CeilToInt (oldSprite.rect.height);
		width = Mathf.CeilToInt (oldSprite.rect.width);
		newSprite = null;
		float pixelsPerUnit = width / oldSprite.bounds.size.x;
		// The pivot comes from the bounds center: a center at the origin gives 0.5, 0.5, and
		// moving the center right lowers the x pivot.
		pivotPoint = new Vector2 (0.5f - pixelsPerUnit / width * oldSprite.bounds.center.x, 0.5f - pixelsPerUnit / height * oldSprite.bounds.center.y);
	}

	public int CompareTo(SpriteInfo other){
		if (other == null)
			return 1;
		return height - other.height;
	}
}
