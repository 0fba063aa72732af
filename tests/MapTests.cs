/*
 * Exercises the level map. It checks how per-level values passed to Save become enabled, unlocked,
 * bonus and star states, and how the pooled level graphics follow the visible band while the map
 * is dragged. It also covers what happens on returning from a won level, the order of prompts once
 * interaction is allowed, the coin reminder, the debug tools and the text save file. Each test
 * writes prefs first and then calls OpenMap, so the map is built from those values.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class MapTests : GameTest
{
	[Fact]
	public void MapOpensWithSavedStatesAndGraphicsForUnlockedLevelsInTheBand()
	{
		OpenMap();
		// With nothing saved, level 1 is stored as 2 and is the only level given a graphic.
		Assert.Equal(2, Prefs.GetInt("1"));
		Assert.Equal("1", Graphic(0).levelText.text);
		Assert.Null(Graphic(1));

		// Levels 1 to 4 hold 3, 7, 5 and 6, giving 1, 3, 1 and 2 stars. These sum to the 1 + 3 + 1
		// + 2 checked in achivments[18]. A value of 4 is a bonus with no stars, 1 is enabled but
		// locked, and 0 is disabled.
		Save(3, 7, 5, 6, 4, 2, 1, 0);
		OpenMap();
		LevelScript[] l = map.levels;
		Assert.Equal((true, true, false, 1), (l[0].isEnabled, l[0].isUnlocked, l[0].isBonus, (int)l[0].starsNumber));
		Assert.Equal((true, true, true, 3), (l[1].isEnabled, l[1].isUnlocked, l[1].isBonus, (int)l[1].starsNumber));
		Assert.Equal((true, true, 1), (l[2].isBonus, l[2].isUnlocked, (int)l[2].starsNumber));
		Assert.Equal((true, true, 0), (l[4].isBonus, l[4].isUnlocked, (int)l[4].starsNumber));
		Assert.Equal((true, false), (l[6].isEnabled, l[6].isUnlocked));
		Assert.Equal((false, false), (l[7].isEnabled, l[7].isUnlocked));
		Assert.Equal(1 + 3 + 1 + 2, ProfileManager.achivments[18]);
		// Levels 1 to 6 are unlocked and get graphics, while level 7 is locked and gets none.
		for (int i = 0; i < 6; i++) Assert.Equal((i + 1).ToString(), Graphic(i).levelText.text);
		Assert.Null(Graphic(6));
		Assert.True(Graphic(1).stars[2].activeSelf && Graphic(1).bonusMark.activeSelf);
		Assert.False(Graphic(0).stars[1].activeSelf || Graphic(0).bonusMark.activeSelf);
		// The map sits at y 1 with few levels, but at -21 with 30 unlocked, so its starting height
		// follows progress.
		Assert.Equal(1f, map.transform.position.y, 3);
		Assert.True(GameObject.Find("Character_1"));
		Assert.Equal("InventoryTools1_1", GameObject.Find("Character_1").GetComponentsInChildren<SpriteRenderer>(true)[1].sprite.name);
		Assert.Null(GameObject.Find("Character_2"));
		Assert.True(map.levels[1].flowerPlanted[0].activeSelf);
		Assert.False(map.levels[1].filthCleaned[0].activeSelf);
	}

	[Fact]
	public void DragMovesTheMapAndLevelsLeavingTheBandReturnTheirGraphics()
	{
		Save(Unlocked(30));
		OpenMap();
		Assert.Equal(-21f, map.transform.position.y, 3);
		Assert.NotNull(Graphic(29));
		// Only eight levels hold a pooled graphic at once, counted by a non-null objectFromPool.
		Assert.Equal(8, System.Array.FindAll(map.levels, l => l.objectFromPool != null).Length);
		LevelGraphicScript leaving = Graphic(29);

		map.EnableMoveing();
		map.OnBeginDrag(new PointerEventData());
		// Two 100-pixel drags move the map from -21 to -19, one unit per 100 pixels. Level 30
		// keeps its graphic until the third drag pushes it out of the band, and then that graphic
		// is deactivated.
		for (int i = 0; i < 2; i++) map.OnDrag(new PointerEventData { delta = new Vector2(0, 100) });
		Assert.Equal(-19f, map.transform.position.y, 3);
		Assert.Same(leaving, Graphic(29));
		map.OnDrag(new PointerEventData { delta = new Vector2(0, 100) });
		Assert.Null(Graphic(29));
		Assert.False(leaving.gameObject.activeSelf);
		// After five more drags, levels 15 to 23 hold graphics. Counting inactive ones, the map
		// has 13 graphic objects, and the one that left is now held by some level.
		for (int i = 0; i < 5; i++) map.OnDrag(new PointerEventData { delta = new Vector2(0, 100) });
		for (int i = 14; i <= 22; i++) Assert.NotNull(Graphic(i));
		Assert.Equal(13, map.GetComponentsInChildren<LevelGraphicScript>(true).Length);
		Assert.Contains(leaving, System.Array.ConvertAll(map.levels, l => l.objectFromPool));

		// Past the top edge the map moves slower, and a release returns it to the edge.
		map.OnDrag(new PointerEventData { delta = new Vector2(0, -800) });
		// After the over-pull, mapEnd is at 9. The next 100-pixel drag moves it only 0.75 instead
		// of 1, and the release eases it back to 10.
		map.OnDrag(new PointerEventData { delta = new Vector2(0, -100) });
		Assert.Equal(9f, map.mapEnd.position.y, 3);
		map.OnDrag(new PointerEventData { delta = new Vector2(0, -100) });
		Assert.Equal(8.25f, map.mapEnd.position.y, 3);
		map.OnEndDrag(new PointerEventData());
		Host.Seconds(3);
		Assert.Equal(10f, map.mapEnd.position.y, 2);

		// Released inside the bounds, the map glides on and stops.
		map.OnDrag(new PointerEventData { delta = new Vector2(0, 20) });
		float released = map.transform.position.y;
		map.OnEndDrag(new PointerEventData());
		Host.Seconds(3);
		// Three seconds after release the map is more than 0.1 above where it was let go. Five
		// frames later it has not moved, so the glide has ended.
		Assert.True(map.transform.position.y > released + 0.1f);
		float stopped = map.transform.position.y;
		Host.Frames(5);
		Assert.Equal(stopped, map.transform.position.y);
	}

	[Fact]
	public void AWonLevelGetsItsStarAndOpensWhatItLeadsToOnTheFirstStarOnly()
	{
		// Levels 1 to 9 hold 3 and level 10 holds 2. Winning level 10 (curLevel 9) raises it to 3
		// with its first star, sets level 11 to 2, and turns level 5 from 3 into 5, a bonus.
		Save(3, 3, 3, 3, 3, 3, 3, 3, 3, 2);
		ProfileManager.curLevel = 9;
		ProfileManager.levelWon = true;
		OpenMap();
		Assert.False(ProfileManager.levelWon);
		Assert.Equal(3, Prefs.GetInt("10"));
		Assert.True(Graphic(9).stars[0].activeSelf);
		Assert.Equal(2, Prefs.GetInt("11"));
		Assert.Equal(5, Prefs.GetInt("5"));
		Assert.True(map.levels[4].isBonus && Graphic(4).bonusMark.activeSelf);
		// Level 11 shows as unlocked only after a delay, and the Sfx3 sound plays exactly once.
		Assert.False(map.levels[10].isUnlocked);
		Host.Seconds(3);
		Assert.True(map.levels[10].isUnlocked);
		Assert.Single(GameObject.Find("SoundManager").GetComponent<AudioSource>().played, c => c.name == "Sfx3");
		Assert.Equal("11", Graphic(10).levelText.text);
		Assert.True(map.levels[9].flowerPlanted[0].activeSelf);
		Assert.False(map.levels[9].filthCleaned[0].activeSelf);
		// This first win opens the help screen with help text 2.
		Assert.True(Menu("HelpScreen").activeSelf);
		Assert.Equal(LanguageManager.help[2], Menu("HelpScreen").GetComponent<HelpScreen>().helpText.text);

		// A second star on the bonus level: only the star.
		ProfileManager.curLevel = 4;
		ProfileManager.levelWon = true;
		OpenMap();
		Host.Seconds(3);
		// Winning bonus level 5 again moves its value from 5 to 6 and its stars to 2, with no help
		// screen.
		Assert.Equal(6, Prefs.GetInt("5"));
		Assert.Equal(2, map.levels[4].starsNumber);
		Assert.False(Menu("HelpScreen").activeSelf);

		// What it opens that was already won keeps its stars, whether it unlocks or only enables it.
		Save(3, 3, 3, 3, 3, 3, 3, 3, 3, 2, 3, 3);
		ProfileManager.curLevel = 9;
		ProfileManager.levelWon = true;
		OpenMap();
		// Level 11 already held 3 and keeps it when level 10 is won.
		Assert.Equal(3, Prefs.GetInt("11"));
		// Level 11's stars are set to 0 and its activateLevel list emptied, then LevelWon(10) is
		// called directly. Level 12, already at 3, stays at 3.
		map.levels[10].starsNumber = 0;
		map.levels[10].activateLevel = new LevelScript[0];
		map.LevelWon(10);
		Assert.Equal(3, Prefs.GetInt("12"));
	}

	[Fact]
	public void PromptsShowOneAtATimeOnceInputIsBack()
	{
		Save(Unlocked(5));
		OpenMap();
		Host.Frames(5);
		GameObject daily = Menu("DailyReward"), rate = Menu("RateApp"), soon = Menu("ComingSoon");
		// Sets the level and its ID, allows interaction and waits two frames, then closes the
		// menu. A prompt counts as shown only if the daily reward is not open alongside it.
		bool Shows(GameObject menu, int level, string id = "")
		{
			ProfileManager.curLevel = level;
			ProfileManager.curLevelID = id;
			map.AllowInteraction();
			Host.Frames(2);
			bool shown = menu.activeSelf;
			map.menuMgr.CloseMenu(menu.GetComponent<Menu>());
			return shown && !(menu != daily && daily.activeSelf);
		}
		// At level -1 there is no daily reward, while at 15 both the daily reward and the rate
		// prompt show. Rate shows at 15 and 40 but not at 20 or 25, and coming-soon shows for
		// level ID 200.
		Assert.False(Shows(daily, -1));
		Assert.True(Shows(daily, 15));
		Assert.True(Shows(rate, 15));
		Assert.True(Shows(rate, 40));
		Assert.False(Shows(rate, 25));
		Assert.False(Shows(rate, 20));
		Assert.True(Shows(soon, 199, "200"));
		// Once RemoveRate is called, the rate prompt stays hidden even at level 40.
		ProfileManager.RemoveRate();
		Assert.False(Shows(rate, 40));
	}

	[Fact]
	public void ReminderShowsAfterTwoSecondsForRichPlayersOnLevels22To99()
	{
		Save(Unlocked(30));
		Prefs.SetInt("evo1", 2500);
		// The ProfileManager prefab is created after evo1 is set to 2500. The reminder is hidden
		// at 1.5 seconds and shown by 2.5. After addCoins(-1000) leaves 1500, it does not show
		// within three seconds.
		Prefab("ProfileManager");
		OpenMap();
		Host.Seconds(1.5f);
		Assert.False(map.reminder.activeSelf);
		Host.Seconds(1);
		Assert.True(map.reminder.activeSelf);

		ProfileManager.addCoins(-1000);
		OpenMap();
		Host.Seconds(3);
		Assert.False(map.reminder.activeSelf);
	}

	[Fact]
	public void DebugToolsChangeWhatTheyName()
	{
		Save(Unlocked(5));
		OpenMap();
		// UnlockAllLevels reaches index 199, stored as 2 under key 200. EraseAllLevelsData puts
		// level 1 back to 2 and level 200 to 0, and removes FirstTime.
		map.UnlockAllLevels();
		Assert.True(map.levels[199].isUnlocked);
		Assert.Equal(2, Prefs.GetInt("200"));
		map.EraseAllLevelsData();
		Assert.Equal((2, 0, false), (Prefs.GetInt("1"), Prefs.GetInt("200"), Prefs.HasKey("FirstTime")));

		int coins = ProfileManager.evo1, diamonds = ProfileManager.evo2, energy = ProfileManager.curAP;
		map.AddMoreCoins();
		map.AddMoreDiamods();
		map.SmanjiZa1AP();
		// The two add tools give 100000 coins and 100 diamonds, and SmanjiZa1AP takes one point of
		// curAP.
		Assert.Equal((coins + 100000, diamonds + 100, energy - 1), (ProfileManager.evo1, ProfileManager.evo2, ProfileManager.curAP));
		// After fifty random unlocks more than five characters are unlocked. ResetAllChars leaves
		// one unlocked, sets levels back to 1 and stores 0 under charUnlocked_4.
		for (int i = 0; i < 50; i++) map.UnlockRandomChar();
		Assert.True(System.Array.FindAll(ProfileManager.characters, c => c.charUnlocked).Length > 5);
		ProfileManager.characters[3].charLvl = 9;
		map.ResetAllChars();
		Assert.Single(System.Array.FindAll(ProfileManager.characters, c => c.charUnlocked));
		Assert.Equal(1, ProfileManager.characters[3].charLvl);
		Assert.Equal(0, Prefs.GetInt("charUnlocked_4", -1));
		map.RemovePlayerPrefs();
		Assert.False(Prefs.HasKey("1"));
	}

	[Fact]
	public void SaveGameWritesLevelsAndProfileAndLoadGameRestoresThem()
	{
		Save(3, 7, 2);
		OpenMap();
		ProfileManager.addCoins(321);
		map.SaveGame();
		// Levels.txt holds two lines per level, the level value followed by 0. So 3, 7 and 2 fill
		// the first six lines, and level 4 adds 0, 0.
		Assert.Equal(new[] { "3", "0", "7", "0", "2", "0", "0", "0" }, File.ReadAllLines(Path.Combine(dataPath, "Levels.txt"))[..8]);

		map.RemovePlayerPrefs();
		// After the reset and a new ProfileManager, evo1 is 0 until LoadGame reads back the saved
		// 321, along with level 2's value, stars and graphic text.
		Host.Reset();
		Prefab("ProfileManager");
		OpenMap();
		Assert.Equal(0, ProfileManager.evo1);
		map.LoadGame();
		Assert.Equal(321, ProfileManager.evo1);
		Assert.Equal((7, 3), (Prefs.GetInt("2"), (int)map.levels[1].starsNumber));
		Assert.Equal("2", map.levels[1].objectFromPool.levelText.text);
	}
}
