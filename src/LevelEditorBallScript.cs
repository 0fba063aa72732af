/*
 * Draggable palette ball for the level editor. InitialiseBall copies the layer, type, cell type
 * and sprite from an info object, and a drag moves the ball with the pointer and then returns it
 * to its start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelEditorBallScript : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler	{
	private Vector3 startPosition;

	[HideInInspector] public LevelEditorCellScript.Cell ballType;
	[HideInInspector] public int layer;
	[HideInInspector] public string type;
	[HideInInspector] public Sprite ballSprite;


	
	
	public void OnBeginDrag(PointerEventData eventData){
		startPosition = transform.position;
		// Turning off raycast blocking lets the pointer reach drop targets under the dragged ball;
		// OnEndDrag turns it back on.
		GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}
	
	public void OnDrag(PointerEventData eventData){
		transform.position = eventData.position;
	}
	
	public void OnEndDrag(PointerEventData eventData){
		transform.position = startPosition;
		GetComponent<CanvasGroup> ().blocksRaycasts = true;
	}

	public void InitialiseBall(LevelEditorBallInfo info){
		layer = info.layer;
		type = info.type;
		ballType = info.cellType;
		ballSprite = info.ballPic;
		GetComponent<Image>().sprite = ballSprite;
	}
}
