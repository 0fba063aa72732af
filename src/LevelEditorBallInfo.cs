using UnityEngine;

/// <summary>
/// What a palette ball of the level editor puts into a cell.
/// </summary>
[System.Serializable] public class LevelEditorBallInfo {
	public int layer;
	public string type;
	public LevelEditorCellScript.Cell cellType;
	public Sprite ballPic;
}
