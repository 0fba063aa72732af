/*
 * Covers the start-level pop-up opened from a level graphic: its texts, goals and character slots,
 * cycling characters within a colour slot, and starting with or without enough energy. Starting
 * with enough energy goes through the transition into the game scene. Click and the checks after
 * it share the popUp field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class StartLevelTests : GameTest
{
	PopUpStartLevelScript popUp;

	/// <summary>
	/// Sends a click to the level's graphic, lets one frame pass, then stores the pop-up's script
	/// in popUp.
	/// </summary>
	void Click(int index)
	{
		Graphic(index).OnPointerClick(new PointerEventData());
		Host.Frame();
		popUp = Menu("StartLevelPopUp").GetComponent<PopUpStartLevelScript>();
	}

	/// <summary>
	/// Lists each goal as sprite name and text joined by a colon, including inactive holders.
	/// </summary>
	static string[] Goals(PopUpStartLevelScript p)
	{
		LevelIntroGoalHolderScript[] goals = p.goalsLayoutGroup.GetComponentsInChildren<LevelIntroGoalHolderScript>(true);
		return System.Array.ConvertAll(goals, g => g.goalSprite.sprite.name + ":" + g.goalText.text);
	}

	[Fact]
	public void PopUpShowsTheLevelFromItsFileAndTheChosenCharacters()
	{
		Save(2, 5, 2);
		ProfileManager.usedChars[2] = 1;
		OpenMap();
		Click(2);
		Assert.True(popUp.gameObject.activeSelf);
		// Clicking graphic 2 sets curLevel to 2 and shows Level 3 with 23 moves, an energy cost of
		// 3 and 20/20 energy.
		Assert.Equal(2, ProfileManager.curLevel);
		Assert.Equal(("Level 3", "23", "3", "20/20"), (popUp.levelNameText.text, popUp.textMoves.text, popUp.textEnergyCost.text, popUp.textAvailableEnergy.text));
		Assert.Equal(new[] { "Goal0:13" }, Goals(popUp));
		Assert.False(popUp.firstStar.enabled);
		Assert.Equal(("Character0_Stage0", "PowerUp1"), (popUp.colorSlots[1].firstSlot.sprite.name, popUp.colorSlots[1].powerUpIcon.sprite.name));
		// Slot 1 gets character 0. Slot 2 had been set to 1 before the map opened, is now -1 and
		// shows no power-up.
		Assert.Equal(0, ProfileManager.usedChars[1]);
		Assert.Equal(-1, ProfileManager.usedChars[2]);
		Assert.False(popUp.colorSlots[2].powerUpIcon.enabled);
		Assert.False(popUp.tapToSwitchHolder.activeSelf);

		// A bonus level with a star reads the next goal line; a second character of a colour offers the switch.
		ProfileManager.characters[5].charUnlocked = true;
		ProfileManager.characters[5].charLvl = 12;
		ProfileManager.usedChars[1] = 5;
		map.menuMgr.ShowMenu(map.mapUI);
		Click(1);
		// Level 2 holds 5, a bonus with one star, so its pop-up lists two goals and lights only
		// the first star.
		Assert.Equal(new[] { "Goal0:12", "Goal1:7" }, Goals(popUp));
		Assert.True(popUp.firstStar.enabled && !popUp.secondStar.enabled);
		Assert.Equal(("Character5_Stage2", "PowerUp6"), (popUp.colorSlots[1].firstSlot.sprite.name, popUp.colorSlots[1].powerUpIcon.sprite.name));
		Assert.True(popUp.tapToSwitchHolder.activeSelf);
	}

	[Fact]
	public void ChangeCharCyclesAColoursCharactersWhenTheSlotTakesIt()
	{
		Save(2);
		ProfileManager.characters[5].charUnlocked = true;
		ProfileManager.characters[10].charUnlocked = true;
		OpenMap();
		Click(0);
		// ChangeChar moves slot 1 from 0 to 5, and a second call right away is ignored. After 0.5
		// seconds it moves to 10, then back round to 0. Slot 2 has no unlocked character and stays
		// -1.
		popUp.ChangeChar(1);
		Assert.Equal(5, ProfileManager.usedChars[1]);
		Assert.Equal("Character5_Stage0", popUp.colorSlots[1].secondSlot.sprite.name);
		popUp.ChangeChar(1);
		Assert.Equal(5, ProfileManager.usedChars[1]);
		Host.Seconds(0.5f);
		popUp.ChangeChar(1);
		Assert.Equal(10, ProfileManager.usedChars[1]);
		Host.Seconds(0.5f);
		popUp.ChangeChar(1);
		Assert.Equal(0, ProfileManager.usedChars[1]);
		popUp.ChangeChar(2);
		Assert.Equal(-1, ProfileManager.usedChars[2]);
	}

	[Fact]
	public void StartWithEnoughEnergyReachesTheGameSceneWithTheCharactersPrepared()
	{
		Save(2, 2, 2);
		// Builds a MusicMap that is kept across scene loads and has a short fade-in, so the test
		// can check it is gone after the game scene loads.
		Build<MusicFade>(m => { m.name = "MusicMap"; m.gameObject.AddComponent<AudioSource>(); m.awakeFadeInTime = 0.1f; Object.DontDestroyOnLoad(m.gameObject); });
		ProfileManager.characters[6].charUnlocked = true;
		ProfileManager.characters[6].charLvl = 17;
		OpenMap();
		Click(2);
		// StartLevel spends the cost of 3, logs it, stores character 6 under usedChars_2, shows
		// the transition with level number 3 and turns quitting off.
		string log = Logged(popUp.StartLevel);
		Assert.Contains("3 Energy (Gameplay, New_Level)", log);
		Assert.Equal(17, ProfileManager.curAP);
		Assert.Equal(6, Prefs.GetInt("usedChars_2"));
		GameObject transition = Menu("Transition");
		Assert.True(transition.activeSelf);
		Assert.Equal("3", transition.GetComponent<TransitionScript>().levelNumber.text);
		Assert.False(QuitManager.quitEnabled);

		// After TransitionIN the bar reads 1 once GameScene is loaded.
		map.TransitionIN();
		Image bar = transition.GetComponent<TransitionScript>().fillBar;
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "GameScene"));
		Assert.Equal(1f, bar.fillAmount);
		// Slot 2's prepared object is InventoryTools_6 with sprite InventoryTools4_6, parented to
		// activeTransform. Slot 1 shows character 0's sprite.
		GameObject tools = ProfileManager.preparedCharacterObjects[2];
		Assert.True(tools && tools.activeSelf);
		Assert.Equal("InventoryTools_6", tools.name);
		Assert.Equal("InventoryTools4_6", tools.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Same(ProfileManager.activeTransform, tools.transform.parent);
		Assert.Equal("InventoryTools1_0", ProfileManager.preparedCharacterObjects[1].GetComponentsInChildren<SpriteRenderer>(true)[0].sprite.name);
		Assert.Null(GameObject.Find("Map"));
		Host.Seconds(1.5f);
		Assert.Null(GameObject.Find("MusicMap"));
	}

	[Fact]
	public void StartWithoutEnoughEnergySpendsNothingAndOpensTheEnergyMenu()
	{
		// With curAP at 2, StartLevel spends nothing and opens the Energy menu instead of the
		// transition.
		Save(2);
		Prefs.SetInt("curAP", 2);
		Prefab("ProfileManager");
		OpenMap();
		Click(0);
		popUp.StartLevel();
		Assert.Equal(2, ProfileManager.curAP);
		Assert.True(Menu("Energy").activeSelf);
		Assert.False(Menu("Transition").activeSelf);
	}
}
