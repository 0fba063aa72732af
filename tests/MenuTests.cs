/*
 * Checks the map's pop-up menus: daily reward, balloon lottery, rate prompt, help screen, header
 * counters and character cards, diamond label, unlock pop-up, grow lock, button sounds and
 * analytics logging. Open closes a menu before showing it on top, so the show logic runs again
 * even when the menu is already open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class MenuTests : GameTest
{
	/// <summary>
	/// Returns the first component of type T under the menu, including inactive children.
	/// </summary>
	T Open<T>(string menu) where T : Component
	{
		Menu m = Menu(menu).GetComponent<Menu>();
		map.menuMgr.CloseMenu(m);
		map.menuMgr.ShowMenuOnTop(m);
		return m.GetComponentsInChildren<T>(true)[0];
	}

	[Fact]
	public void DailyRewardPaysTheDaysCoinsAndFillsTheBarToTheNextMark()
	{
		Save(2);
		Prefs.SetInt("totalDailyRewards", 3);
		OpenMap();
		DailyRewardMenu daily = Open<DailyRewardMenu>("DailyReward");
		// With 3 rewards counted the bar starts at 0.387. Claiming pays 100 coins, logs the
		// resource event and disables the button, and the bar fills to 0.587 within 1.5 seconds.
		Assert.Equal(0.387f, daily.fillBar.fillAmount);
		Assert.Contains("100 Coins (Reward, Daily)", Logged(daily.GetRewards));
		Assert.Equal((100, "100", false), (ProfileManager.evo1, daily.textNumberOfCoins.text, daily.claimButton.enabled));
		Host.Seconds(1.5f);
		Assert.Equal(0.587f, daily.fillBar.fillAmount, 3);

		// At 5 rewards the button is enabled, and a claim moves evo1 from 100 to 600, so this day
		// pays 500 and the bar fills to 1.
		Prefs.SetInt("totalDailyRewards", 5);
		daily = Open<DailyRewardMenu>("DailyReward");
		Assert.True(daily.claimButton.enabled);
		daily.GetRewards();
		Host.Seconds(1.5f);
		Assert.Equal(600, ProfileManager.evo1);
		Assert.Equal(1f, daily.fillBar.fillAmount);
	}

	[Fact]
	public void BalloonLotterySpendsABalloonAndPaysTheDrawnPrize()
	{
		Save(Unlocked(20));
		OpenMap();
		ProfileManager.achivments[9] = 10;
		int[] chances = GlobalVariables.lotteryChances;
		ChestsManager chests = null;
		// Gives all chance to one prize type so the draw is certain. lotteryChances is static, so
		// the finally block restores it for other tests.
		int Pop(int prizeType)
		{
			GlobalVariables.lotteryChances = new int[6];
			GlobalVariables.lotteryChances[prizeType - 1] = 1;
			chests = Open<ChestsManager>("Lottery");
			// Sums coins, balloons times 1000 and curAP times 100000, so one number shows both the
			// prize and the spent balloon. For example, 125 - 1000 means 125 coins won and one
			// balloon used.
			int before = ProfileManager.evo1 + 1000 * ProfileManager.achivments[9] + 100000 * ProfileManager.curAP;
			chests.OnClick("Baloon1");
			return ProfileManager.evo1 + 1000 * ProfileManager.achivments[9] + 100000 * ProfileManager.curAP - before;
		}
		try
		{
			Assert.Equal(125 - 1000, Pop(1));
			// The balloon count drops from 10 to 9 and is stored under achivments_9.
			Assert.Equal("9", Prefs.GetInt("achivments_9").ToString());
			Transform prize = chests.transform.FindChild("Prize(Clone)");
			// The spawned prize sits at y 95 and shows 125 with the Prize2 sprite, and the popped
			// balloon is hidden.
			Assert.Equal(95f, prize.localPosition.y);
			Assert.Equal(("125", "Prize2"), (prize.FindChild("PrizeNumber").GetComponent<UnityEngine.UI.Text>().text, prize.FindChild("PrizeHolder").GetComponent<UnityEngine.UI.Image>().sprite.name));
			Assert.False(chests.transform.FindChild("Baloon1").gameObject.activeSelf);
			Assert.Equal(250 - 1000, Pop(2));
			Assert.Equal(50 - 1000, Pop(3));
			Assert.Equal(2000 - 1000, Pop(4));
			Assert.Equal(200000 - 1000, Pop(5));
			Assert.Equal(25 - 1000, Pop(6));
			ProfileManager.curLevelID = GlobalVariables.characterGrowUnlockLevelID;
			// Prize type 6 is worth 25 in the sum, but 250 once curLevelID equals
			// characterGrowUnlockLevelID.
			Assert.Equal(250 - 1000, Pop(6));

			// The label reads 5: ten balloons, less seven pops, plus the 2000 in the sum from
			// prize type 4. Balloon3 is still hidden at 1.4 seconds, and its animator has Show set
			// by 2.6.
			Host.Seconds(1.4f);
			Assert.Equal("5", chests.numberOfBaloons.text);
			Assert.False(chests.transform.FindChild("Baloon3").gameObject.activeSelf);
			Host.Seconds(1.2f);
			Assert.True(chests.transform.FindChild("Baloon3").GetComponent<Animator>().GetBool("Show"));
			ProfileManager.achivments[9] = 0;
			// With no balloons left, a click changes nothing.
			Assert.Equal(0, Pop(1));
		}
		finally { GlobalVariables.lotteryChances = chances; }
	}

	[Fact]
	public void RateOpensTheStoreHidesThePromptForGoodAndCloses()
	{
		Save(2);
		OpenMap();
		RateAppMenu rate = Open<RateAppMenu>("RateApp");
		// Rate opens a store address recorded by Host, sets hideRate and closes the menu.
		rate.Rate();
		Assert.Contains("play.google.com", Host.openedURLs[0]);
		Assert.True(ProfileManager.hideRate);
		Assert.False(rate.gameObject.activeSelf);
	}

	[Fact]
	public void HelpScreenShowsTheChosenTextAndGivesTheMapBack()
	{
		Save(2);
		OpenMap();
		// Help text 1 shows the character button and text 2 shows the normal button.
		ProfileManager.helpText = 1;
		map.menuMgr.ShowMenu(map.helpScreenMenu);
		HelpScreen help = map.helpScreenMenu.GetComponent<HelpScreen>();
		Assert.Equal(LanguageManager.help[1], help.helpText.text);
		Assert.True(help.characterButton.activeSelf && !help.normalButton.activeSelf);
		ProfileManager.helpText = 2;
		help = Open<HelpScreen>("HelpScreen");
		Assert.True(!help.characterButton.activeSelf && help.normalButton.activeSelf);

		// DisableTutorial gives raycasts back to the map at once. The help object still exists at
		// 1.9 seconds and is destroyed by 2.1, after which the map UI is the current menu again.
		map.mapCanvas.blocksRaycasts = false;
		map.menuMgr.ShowMenu(map.helpScreenMenu);
		help.DisableTutorial();
		Assert.True(map.mapCanvas.blocksRaycasts);
		Host.Seconds(1.9f);
		Assert.True(help);
		Host.Seconds(0.2f);
		Assert.False(help);
		Assert.Same(map.mapUI, map.menuMgr.currentMenu);
		Assert.True(map.mapUI.gameObject.activeSelf);
	}

	[Fact]
	public void HeaderShowsCoinsEnergyAndTheRefillCountdownAndCardsShowCharacters()
	{
		Save(2);
		OpenMap();
		CharactersMenuScript header = map.mapUI.GetComponent<CharactersMenuScript>();
		// At full energy the header shows 20/20 with the timer hidden. After spending 3 it shows
		// 17/20 with the timer visible, counting down from 09:5x.
		Assert.Equal(("0", "20/20", 0f), (header.textCoin.text, header.textAP.text, header.timeHolder.alpha));
		ProfileManager.subtractAP(3);
		ProfileManager.addCoins(50);
		Host.Frame();
		Assert.Equal(("50", "17/20", 1f), (header.textCoin.text, header.textAP.text, header.timeHolder.alpha));
		Assert.StartsWith("09:5", header.textTime.text);

		ProfileManager.characters[3].charUnlocked = true;
		ProfileManager.characters[3].charLvl = 7;
		header.UpdateAllCards();
		// Card 3 shows Spool at level 7 and unlocked, while card 4 stays locked.
		CharacterCardScript card = header.charactersCards[3];
		Assert.Equal(("Spool", "7", false), (card.characterName.text, card.characterLevel.text, card.lockedHolder.activeSelf));
		Assert.True(header.charactersCards[4].lockedHolder.activeSelf);
	}

	[Fact]
	public void DiamondsUnlockPopUpAndGrowLockFollowTheProfile()
	{
		Save(2);
		OpenMap();
		DiamondAmount diamonds = map.mapUI.GetComponentsInChildren<DiamondAmount>(true)[0];
		// The label starts at 8 and reads 13 within 0.7 seconds of adding 5, with gain particles.
		// A negative amount spawns spent particles instead.
		Assert.Equal("8", diamonds.diamondAmount.text);
		ProfileManager.AddDiamonds(5);
		Host.Seconds(0.7f);
		Assert.Equal("13", diamonds.diamondAmount.text);
		Assert.NotNull(GameObject.Find("DiamondGainParticles(Clone)"));
		ProfileManager.AddDiamonds(-2);
		Host.Seconds(0.7f);
		Assert.NotNull(GameObject.Find("DiamondSpentParticles(Clone)"));

		ProfileManager.characterToUnlock = 4;
		PopUpUnlockChar unlock = Open<PopUpUnlockChar>("UnlockChar");
		Assert.Equal(("Hanger", "InventoryTools1_4"), (unlock.characterName.text, unlock.changeSprite.sprite.name));

		// Until allowCharacterGrow is set, the lock shows and the button, animator and sound
		// components are off. Reopening after setting it hides the lock.
		GrowButtonLocker grow = Open<GrowButtonLocker>("CharacterPopUp");
		Assert.True(grow.growButtonLocker.activeSelf);
		Assert.False(grow.GetComponent<UnityEngine.UI.Button>().enabled || grow.GetComponent<Animator>().enabled || grow.GetComponent<ButtonSoundsScript>().enabled);
		ProfileManager.allowCharacterGrow = true;
		grow = Open<GrowButtonLocker>("CharacterPopUp");
		Assert.False(grow.growButtonLocker.activeSelf);
		Assert.True(grow.GetComponent<UnityEngine.UI.Button>().enabled && grow.GetComponent<ButtonSoundsScript>().enabled);
	}

	[Fact]
	public void ButtonsPlayTheirSoundOnPressOrClickAndAnalyticsLogsEachEvent()
	{
		Save(2);
		OpenMap();
		AudioSource source = AudioCenter.instance.GetComponent<AudioSource>();
		ButtonSoundsScript button = map.allTexts[0].GetComponent<ButtonSoundsScript>();
		// By default the sound plays on pointer down, so down plus click plays Sfx0 once. With
		// onClick set it plays on click instead, and index -1 plays nothing, giving two sounds in
		// all.
		button.OnPointerDown(new PointerEventData());
		button.OnPointerClick(new PointerEventData());
		Assert.Equal(new[] { "Sfx0" }, source.played.ConvertAll(c => c.name));
		button.onClick = true;
		button.OnPointerDown(new PointerEventData());
		button.OnPointerClick(new PointerEventData());
		button.buttonDownSoundIndex = -1;
		button.OnPointerClick(new PointerEventData());
		Assert.Equal(2, source.played.Count);
		// PlaySFX with a pitch range leaves the source pitch between 0.8 and 1.2.
		AudioCenter.instance.PlaySFX(8, 0.8f, 1.2f);
		Assert.Equal("Sfx8", source.played[2].name);
		Assert.InRange(source.pitch, 0.8f, 1.2f);

		// Each ResourceEvent is logged as amount and currency, then flow type and item in
		// parentheses.
		string log = Logged(() =>
		{
			AnalyticsManager.Instance.ResourceEvent(5, "Coins", "Reward", "Test");
			AnalyticsManager.Instance.ResourceEvent(2, "Energy", "Gameplay", "Test");
		});
		Assert.Contains("5 Coins (Reward, Test)", log);
		Assert.Contains("2 Energy (Gameplay, Test)", log);
	}
}
