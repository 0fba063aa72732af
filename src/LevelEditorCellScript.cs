using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A cell of the level editor's board: a ball dropped on it gives it its type, layer and picture.
/// </summary>
public class LevelEditorCellScript : MonoBehaviour, IDropHandler {

	public enum Cell { Empty, Ball, Obstacle, Ice, Oil }

	public Cell cellType;
	public int layer;
	public string type;

	public void OnDrop(PointerEventData eventData) {
		if (eventData.pointerDrag == null)
			return;
		LevelEditorBallScript ball = eventData.pointerDrag.GetComponent<LevelEditorBallScript>();
		if (ball == null)
			return;
		cellType = ball.ballType;
		layer = ball.layer;
		type = ball.type;
		GetComponent<Image>().sprite = ball.ballSprite;
	}
}
