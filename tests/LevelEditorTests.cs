/*
 * Covers the level editor scene. Loading it with only a ProfileManager present creates each other
 * manager exactly once. The plus and minus buttons step a Text counter that stops at zero, and the
 * toggle sets whether the save button is interactable. A palette ball dragged onto a grid cell
 * copies its cell type, layer, type and sprite onto the cell, then returns to where it started.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelEditorTests : GameTest
{
	[Fact]
	public void EditorAloneCreatesEachMissingManagerOnce()
	{
		Prefab("ProfileManager");
		SceneManager.LoadScene("LevelEditor");
		Host.Frame();
		foreach (string manager in new[] { "GlobalVariables", "CoinsManager(Clone)", "QuitManager", "SoundManager", "LanguageManager", "ProfileManager" })
		{
			GameObject found = GameObject.Find(manager);
			Assert.NotNull(found);
			// Renaming each found object before searching again proves that only one had that
			// name. The coins manager is found under its prefab clone name.
			found.name = "Seen";
			Assert.Null(GameObject.Find(manager));
		}
	}

	[Fact]
	public void CountersNeverGoBelowZeroAndTheButtonFollowsTheToggle()
	{
		SceneManager.LoadScene("LevelEditor");
		LevelEditorButtons buttons = GameObject.Find("LevelEditorButtons").GetComponent<LevelEditorButtons>();
		Text counter = GameObject.Find("MovesCounter").GetComponent<Text>();
		// Minus on 0 stays at 0. Plus, plus, minus then gives 1.
		buttons.MinusButton(counter);
		Assert.Equal("0", counter.text);
		buttons.PlusButton(counter);
		buttons.PlusButton(counter);
		buttons.MinusButton(counter);
		Assert.Equal("1", counter.text);

		Button save = GameObject.Find("SaveButton").GetComponent<Button>();
		buttons.GetComponent<Toggle>().isOn = false;
		buttons.ToggleChange(save);
		Assert.False(save.interactable);
		buttons.GetComponent<Toggle>().isOn = true;
		buttons.ToggleChange(save);
		Assert.True(save.interactable);
	}

	[Fact]
	public void ABallDraggedOntoACellGivesItsTypeAndGoesBack()
	{
		SceneManager.LoadScene("LevelEditor");
		LevelEditorBallScript ball = GameObject.Find("Ball1").GetComponent<LevelEditorBallScript>();
		Sprite ice = Scenes.Sprite("Ice");
		ball.InitialiseBall(new LevelEditorBallInfo { layer = 2, type = "Ice", cellType = LevelEditorCellScript.Cell.Ice, ballPic = ice });
		Assert.Same(ice, ball.GetComponent<Image>().sprite);
		Vector3 home = ball.transform.position;

		// The pointer carries the ball as pointerDrag, which gives the cell's OnDrop the dragged
		// object.
		PointerEventData pointer = new PointerEventData { position = new Vector2(300, 400), pointerDrag = ball.gameObject };
		ball.OnBeginDrag(pointer);
		ball.OnDrag(pointer);
		Assert.Equal(new Vector3(300, 400, 0), ball.transform.position);
		// While dragging, the ball stops blocking raycasts so the drop can reach the cell under
		// it. OnEndDrag turns blocking back on.
		Assert.False(ball.GetComponent<CanvasGroup>().blocksRaycasts);
		LevelEditorCellScript cell = GameObject.Find("Cell_2_3").GetComponent<LevelEditorCellScript>();
		// OnDrop runs before OnEndDrag, matching the order in which Unity's event system sends
		// drop and end-drag on release.
		cell.OnDrop(pointer);
		ball.OnEndDrag(pointer);
		Assert.Equal((LevelEditorCellScript.Cell.Ice, 2, "Ice", ice), (cell.cellType, cell.layer, cell.type, cell.GetComponent<Image>().sprite));
		Assert.Equal(home, ball.transform.position);
		Assert.True(ball.GetComponent<CanvasGroup>().blocksRaycasts);
	}
}
