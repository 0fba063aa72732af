// The host's part: builds each scene and prefab as Unity would load them from their asset files.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes and prefabs in code instead of loading asset files. Register hands Host
/// a builder for each prefab name and each scene name. Placed then fetches the manager prefabs by
/// those names through Resources.Load, so Register must run before the first scene loads. Each
/// scene builder creates objects with the Obj, Add and MakeMenu helpers and sets component fields
/// directly. BuildMap lays out the map and its 200 linked levels, then calls BuildMenus, which
/// calls BuildStartLevelPopUp; the titles of those menus are collected into map.allTexts.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// BuildMap creates exactly this many levels, and its three level loops are bounded by it; the
	/// last level's link arrays are empty because index LevelCount is never built.
	/// </summary>
	public const int LevelCount = 200;

	/// <summary>
	/// Only maps names to builder functions, so no object is created until Host builds a prefab or
	/// scene by name.
	/// </summary>
	public static void Register()
	{
		// Manager prefabs hold a single component, and the object's name equals the registered
		// name, which Placed sets again on each instance.
		Host.RegisterPrefab("GlobalVariables", () => Manager<GlobalVariables>("GlobalVariables"));
		Host.RegisterPrefab("ProfileManager", () => Manager<ProfileManager>("ProfileManager"));
		Host.RegisterPrefab("QuitManager", () => Manager<QuitManager>("QuitManager"));
		Host.RegisterPrefab("LanguageManager", () => Manager<LanguageManager>("LanguageManager"));
		Host.RegisterPrefab("ZenvirixCMS", () => Manager<ZenvirixCMS>("ZenvirixCMS"));
		Host.RegisterPrefab("CoinsManager", () => new GameObject("CoinsManager"));
		Host.RegisterPrefab("SoundManager", () =>
		{
			// The SoundManager gets 30 clips named Sfx0 to Sfx29, so AudioCenter.PlaySFX reaches a
			// clip for indexes 0 to 29, and a negative index plays nothing.
			GameObject go = Manager<SoundManager>("SoundManager");
			// The AudioSource is added before AudioCenter because AudioCenter.Awake fetches it
			// with GetComponent, and Unity runs Awake inside AddComponent when the object is
			// active.
			go.AddComponent<AudioSource>();
			go.AddComponent<AudioCenter>().soundEffects = Clips(30);
			return go;
		});
		Host.RegisterPrefab("InventoryTools", () =>
		{
			// The root is built inactive, so its instances start hidden; the SpriteRenderer sits
			// two levels down, at InventoryTools/Tool/Sprite.
			GameObject go = Obj("InventoryTools", null, 0, false);
			Obj("Sprite", Obj("Tool", go.transform).transform).AddComponent<SpriteRenderer>();
			return go;
		});
		// IntroScene is the scene Program loads by default, and IntroSceneScript then loads
		// MapScene in the background.
		Host.RegisterScene("IntroScene", BuildIntro);
		Host.RegisterScene("MapScene", BuildMap);
		Host.RegisterScene("LevelEditor", BuildLevelEditor);
	}

	// ---- helpers ----

	public static GameObject Obj(string name, Transform parent = null, float y = 0, bool active = true)
	{
		// SetParent with false keeps local values, so y is always measured in the parent's space.
		// For example, Obj("Star1", prefab.transform, 0, false) gives a hidden child at the
		// parent's origin.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(0, y, 0);
		// Activation comes last, after placement. Callers add components after Obj returns, so
		// components on an object created inactive get no Awake until it is activated.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent, float y = 0, bool active = true) where T : Component
	{
		// Returns the component rather than the object, so callers can assign it to a typed field
		// in one expression.
		return Obj(name, parent, y, active).AddComponent<T>();
	}

	static GameObject Manager<T>(string name) where T : Component
	{
		// Has no parent and keeps the default position; the object stays active so the component's
		// Awake runs when it is added.
		GameObject go = new GameObject(name);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>A prefab instance placed in a scene keeps the prefab's name.</summary>
	static GameObject Placed(string prefab)
	{
		// Instantiate in Unity names the copy with a "(Clone)" suffix. The name is set back so
		// GameObject.Find with the prefab name, as Program does for each manager, finds the
		// instance.
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab));
		go.name = prefab;
		return go;
	}

	/// <summary>
	/// Every sprite shares a 100 by 100 rect and unit bounds and differs only by name.
	/// </summary>
	public static Sprite Sprite(string name) { return new Sprite(name, new Rect(0, 0, 100, 100), new Bounds(Vector3.zero, new Vector3(1, 1, 0))); }

	static Sprite[] Sprites(string prefix, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Names run from prefix0 to the prefix plus count-1; for example, Sprites("Stars", 3)
		// gives Stars0, Stars1 and Stars2.
		for (int i = 0; i < count; i++) sprites[i] = Sprite(prefix + i);
		return sprites;
	}

	static AudioClip[] Clips(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		// A clip's index and name match, so soundEffects[4] is Sfx4.
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = "Sfx" + i };
		return clips;
	}

	static GameObject Particles(string name)
	{
		// The particle object is built inside the lambda, and whatever GameObject Host.Asset
		// returns is what the particle fields receive.
		return Host.Asset(() => Obj(name).AddComponent<ParticleSystem>().gameObject);
	}

	static Menu MakeMenu(string name, Transform parent, bool open = false)
	{
		// The object's active state and the Animator's IsOpen start equal, as Menu.IsOpen expects,
		// since it reads activeSelf. MapUI is the only menu built open.
		GameObject go = Obj(name, parent, 0, open);
		go.AddComponent<Animator>().SetBool("IsOpen", open);
		return go.AddComponent<Menu>();
	}

	// ---- IntroScene ----

	static void BuildIntro()
	{
		// The managers are placed only in this scene. ProfileManager's Awake calls
		// DontDestroyOnLoad, which is how its object is still present once MapScene replaces this
		// scene.
		foreach (string manager in new[] { "GlobalVariables", "ProfileManager", "QuitManager", "SoundManager", "LanguageManager" })
			Placed(manager);

		// Program finds IntroTemp through this object's name, TransitionCanvas.
		GameObject canvas = Obj("TransitionCanvas");
		canvas.AddComponent<Canvas>();
		IntroTemp intro = canvas.AddComponent<IntroTemp>();
		intro.introCanvas = canvas;
		intro.intro = Obj("Intro", canvas.transform);
		intro.fillBar = Add<Image>("FillBar", intro.intro.transform);
		// The bar starts empty; IntroSceneScript feeds it the load progress and sets it to 1 once
		// MapScene reaches 0.9.
		intro.fillBar.fillAmount = 0;
		intro.allTexts = new[] { Add<Text>("LoadingText", intro.intro.transform) };
		intro.transition = Obj("Transition", canvas.transform);
		// Program polls this Animator's Start bool to know that the transition has begun.
		intro.transition.AddComponent<Animator>();
		canvas.AddComponent<Animator>();

		// IntroTemp and IntroSceneScript reference each other; the script needs introTemp to drive
		// the bar and the transition.
		intro.introScene = Obj("IntroScene").AddComponent<IntroSceneScript>();
		intro.introScene.introTemp = intro;

		GameObject music = Obj("MusicMap");
		music.AddComponent<AudioSource>().volume = 0;
		music.AddComponent<MusicFade>().awakeFadeInTime = 1f;

		Obj("FacebookInit").AddComponent<FacebookInit>();
	}

	// ---- MapScene ----

	static void BuildMap()
	{
		Camera uiCam = Add<Camera>("UICamera", null);
		GameObject canvas = Obj("MapCanvas");
		CanvasGroup mapCanvas = canvas.AddComponent<CanvasGroup>();

		// Program finds MapScript through the name Map. The levels, the map bounds and the
		// character holders are children of Map, unlike the screen-fixed bounds placed on the
		// canvas.
		GameObject mapObj = Obj("Map", canvas.transform);
		MapScript map = mapObj.AddComponent<MapScript>();
		map.uiCam = uiCam;
		map.mapCanvas = mapCanvas;
		// Twelve pooled graphics serve 200 levels. The animation band runs from 0.5 to 9.5, which
		// is 9 units, so at one unit per level about 9 graphics are in use at once. Program prints
		// only levels whose objectFromPool is set.
		map.numberOfObjectsInPool = 12;
		// There are only three styles, while levels use i % 4. LevelGraphicScript.Initialise turns
		// style 3 into 0, so level 4 (index 3) shows LevelStyle0.
		map.levelStyles = Sprites("LevelStyle", 3);
		map.starsSprites = Sprites("Stars", 3);
		map.numberColors = new[] { new Color(1, 1, 1), new Color(1, 0.8f, 0), new Color(0.4f, 0.8f, 1) };
		map.levelActivateTime = 0.6f;
		map.levelAddStarTime = 0.5f;
		map.targetSensitivity = 0.01f;
		map.smoothTime = 0.3f;
		map.speedTreshold = 0.05f;
		map.transferMomentumToSpeed = 0.5f;
		map.levelOffset = 2f;
		map.elasticity = 4f;
		map.fadeOutTime = 1f;
		map.delayForClearParticles = 0.3f;
		map.delayClearAfterParticles = 0.3f;
		map.delayForFlowerParticles = 0.3f;
		map.delayFlowerAfterParticles = 0.3f;
		map.unlockNewLevelSFX = 3;

		// World units as on a camera canvas: the screen is 10 high, levels are 1 apart.
		// Screen-fixed bounds: the drag band, the narrower band where levels get graphics, the goto mark.
		map.dragStart = Obj("DragStart", canvas.transform, 0).transform;
		map.dragEnd = Obj("DragEnd", canvas.transform, 10).transform;
		map.levelAnimationStart = Obj("LevelAnimationStart", canvas.transform, 0.5f).transform;
		map.levelAnimationEnd = Obj("LevelAnimationEnd", canvas.transform, 9.5f).transform;
		map.gotoHelper = Obj("GotoHelper", canvas.transform, 5).transform;
		map.mapStart = Obj("MapStart", mapObj.transform, -1).transform;
		map.mapEnd = Obj("MapEnd", mapObj.transform, 9).transform;

		// The pooled level graphic.
		GameObject graphics = Obj("LevelGraphics", mapObj.transform);
		// The template stays inactive. Initialise activates a graphic when it is placed on a
		// level, and ResetAnimations deactivates it again.
		GameObject prefab = Obj("LevelGraphic", graphics.transform, 0, false);
		prefab.AddComponent<Animator>();
		LevelGraphicScript graphic = prefab.AddComponent<LevelGraphicScript>();
		graphic.levelText = Add<Text>("LevelNumber", prefab.transform);
		graphic.styleImage = Add<Image>("Style", prefab.transform);
		graphic.stars = new GameObject[3];
		// Stars start hidden. Initialise shows star i when i is below the level's star count, so 2
		// stars show Star1 and Star2. AddStar(n) needs n from 0 to 2.
		for (int s = 0; s < 3; s++) graphic.stars[s] = Obj("Star" + (s + 1), prefab.transform, 0, false);
		graphic.bonusMark = Obj("Bonus", prefab.transform, 0, false);
		map.levelPrefab = prefab;

		// At -5 the object sits below the 0 to 10 screen band set up below.
		GameObject activate = Obj("LevelActivate", canvas.transform, -5);
		activate.AddComponent<Animation>().clipLength = 0.5f;
		map.levelActivatePrefab = activate.transform;
		map.levelActivateText = Add<Text>("Text", activate.transform);
		map.levelActivateStyle = Add<Image>("Style", activate.transform);
		map.levelActivateMask = Add<Image>("Mask", activate.transform);
		map.levelActivateLevTokenImage = Add<Image>("Token", activate.transform);
		map.levelActivateStarHolder = Add<Image>("StarHolder", activate.transform);
		map.levelActivateAnimatedStar = Add<Image>("AnimatedStar", activate.transform);

		// Characters shown behind the castle once their level is cleared.
		CharactersOnMap[] onMap = new CharactersOnMap[3];
		for (int c = 0; c < onMap.Length; c++)
		{
			// The holders sit at 1.5, 5.5 and 9.5 (1.5 + 4c) and start hidden. Each has the
			// hierarchy Tree/Background/Tool, and only the first one gets disableBackground.
			GameObject holder = Obj("Character_" + (c + 1), mapObj.transform, 1.5f + 4 * c, false);
			GameObject background = Obj("Background", Obj("Tree", holder.transform).transform);
			background.AddComponent<SpriteRenderer>();
			Obj("Tool", background.transform).AddComponent<SpriteRenderer>();
			onMap[c] = holder.AddComponent<CharactersOnMap>();
			onMap[c].disableBackground = c == 0;
		}

		// 200 levels up the map, each enabling and unlocking the next.
		map.levels = new LevelScript[LevelCount];
		for (int i = 0; i < LevelCount; i++)
		{
			// Level i sits at height i with ID i+1. Its level value is i / 20 + 1, so levels 1 to
			// 20 get 1 and level 200 gets 10. Its style is i % 4.
			LevelScript level = Add<LevelScript>("Level_" + (i + 1), mapObj.transform, i);
			level.levelID = (i + 1).ToString();
			level.level = i / 20 + 1;
			level.levelStyle = i % 4;
			// The arrays start empty rather than null, so loops over them simply run zero times on
			// ordinary levels.
			level.flowerPlanted = new GameObject[0];
			level.filthCleaned = new GameObject[0];
			level.enableBonusForLevel = new LevelScript[0];
			map.levels[i] = level;
		}
		// Linking needs a second pass because level i+1 must exist before level i can point to it.
		// Each level enables and activates only the next one, and the last gets empty arrays.
		for (int i = 0; i < LevelCount; i++)
		{
			LevelScript[] next = i + 1 < LevelCount ? new[] { map.levels[i + 1] } : new LevelScript[0];
			map.levels[i].enableLevel = next;
			map.levels[i].activateLevel = next;
		}
		// Indexes 9, 19, … 199 are levels 10, 20, … 200. Each gets one bonus target five levels
		// back (level 10 targets level 5, level 20 targets level 15), replacing the empty array.
		for (int i = 9; i < LevelCount; i += 10) map.levels[i].enableBonusForLevel = new[] { map.levels[i - 5] };
		// Indexes 1 and 9 are levels 2 and 10; each gets one flower and one filth object just
		// above its node.
		foreach (int i in new[] { 1, 9 })
		{
			map.levels[i].flowerPlanted = new[] { Obj("Flower", map.levels[i].transform, 0.2f) };
			map.levels[i].filthCleaned = new[] { Obj("Filth", map.levels[i].transform, 0.2f) };
		}
		// The indexes are zero-based: level 2 activates the first character, level 6 swaps the
		// first for the second, and level 11 activates the third. Every other level keeps
		// LevelScript's -1 defaults for help and unlock.
		map.levels[1].activateCharacterOnMap = onMap[0];
		map.levels[5].activateCharacterOnMap = onMap[1];
		map.levels[5].deactivateCharacterOnMap = onMap[0];
		map.levels[10].activateCharacterOnMap = onMap[2];
		map.levels[9].helpAfterLevelID = 2;
		map.levels[4].helpAfterLevelID = 1;
		map.levels[4].characterToUnlock = 1;
		map.levels[14].characterToUnlock = 2;

		map.introEnemy = Obj("IntroEnemy", canvas.transform);
		map.introEnemy.AddComponent<Animator>();
		map.introTiger = Obj("IntroTiger", canvas.transform);
		map.introTiger.AddComponent<Animator>();
		map.reminder = Obj("Reminder", canvas.transform, 0, false);
		// particlesLevelWon stores the ParticleSystem component, while the other two particle
		// fields store the object.
		map.particlesLevelWon = Particles("LevelWonParticles").GetComponent<ParticleSystem>();
		map.particlesClearFilth = Particles("ClearFilthParticles");
		map.particlesPlantFlowers = Particles("PlantFlowersParticles");

		// Program finds this object by its name and prints hiText.
		IntroScreenMap greeting = Add<IntroScreenMap>("IntroScreenMap", canvas.transform);
		greeting.gameObject.AddComponent<Animator>();
		greeting.girlHolder = Obj("Girl", greeting.transform);
		greeting.hiText = Add<Text>("HiText", greeting.girlHolder.transform);

		BuildMenus(map, canvas.transform);
	}

	static void BuildMenus(MapScript map, Transform canvas)
	{
		// Every menu is a child of Menus, which holds the MenuManager.
		GameObject menus = Obj("Menus", canvas);
		MenuManager menuMgr = menus.AddComponent<MenuManager>();
		map.menuMgr = menuMgr;

		// Map UI: counters, diamonds, buttons.
		Menu mapUI = MakeMenu("MapUI", menus.transform, true);
		// MapUI starts as the current menu. The first ShowMenu call with another menu therefore
		// closes it, while ShowMenuOnTop leaves it open.
		menuMgr.currentMenu = mapUI;
		map.mapUI = mapUI;
		// PlayText becomes allTexts[0], which Program prints as the play button.
		Text playText = Add<Text>("PlayText", mapUI.transform);
		ButtonSoundsScript playSound = playText.gameObject.AddComponent<ButtonSoundsScript>();
		playSound.buttonDownSoundIndex = 0;
		CharactersMenuScript header = mapUI.gameObject.AddComponent<CharactersMenuScript>();
		header.textAP = Add<Text>("TextAP", mapUI.transform);
		header.textCoin = Add<Text>("TextCoin", mapUI.transform);
		header.timeHolder = Add<CanvasGroup>("TimeHolder", mapUI.transform);
		header.textTime = Add<Text>("TextTime", header.timeHolder.transform);
		DiamondAmount diamonds = Add<DiamondAmount>("Diamonds", mapUI.transform);
		diamonds.diamondAmount = Add<Text>("DiamondAmount", diamonds.transform);
		diamonds.diamondParticlesHolder = Obj("ParticlesHolder", diamonds.transform).transform;
		diamonds.diamondGainParticles = Particles("DiamondGainParticles");
		diamonds.diamondSpentParticles = Particles("DiamondSpentParticles");

		// Characters: the cards and the character popup with its grow button.
		Menu charactersPopUp = MakeMenu("CharacterPopUp", menus.transform);
		header.popUpCharacterUI = charactersPopUp.gameObject.AddComponent<PopUpCharacterScript>();
		// There is one card per character, so card i's characterIndex is a valid index into
		// ProfileManager.characters, which UpdateCard reads.
		header.charactersCards = new CharacterCardScript[GlobalVariables.numberOfChars];
		GameObject cards = Obj("Cards", mapUI.transform);
		for (int i = 0; i < header.charactersCards.Length; i++)
		{
			CharacterCardScript card = Add<CharacterCardScript>("Card" + i, cards.transform);
			card.characterIndex = i;
			card.characterName = Add<Text>("Name", card.transform);
			card.characterLevel = Add<Text>("Level", card.transform);
			card.lockedHolder = Obj("Locked", card.transform);
			header.charactersCards[i] = card;
		}
		GameObject grow = Obj("GrowButton", charactersPopUp.transform);
		grow.AddComponent<Button>();
		grow.AddComponent<Animator>();
		grow.AddComponent<ButtonSoundsScript>().buttonDownSoundIndex = 1;
		grow.AddComponent<GrowButtonLocker>().growButtonLocker = Obj("Locker", grow.transform);

		// Built first because it returns the no-energy title, which joins allTexts at the end.
		Text noEnergyTitle = BuildStartLevelPopUp(map, menuMgr, menus.transform);

		// Daily reward.
		Menu daily = MakeMenu("DailyReward", menus.transform);
		map.dailyRewardMenu = daily;
		DailyRewardMenu dailyMenu = daily.gameObject.AddComponent<DailyRewardMenu>();
		dailyMenu.fillBar = Add<Image>("FillBar", daily.transform);
		dailyMenu.textNumberOfCoins = Add<Text>("NumberOfCoins", daily.transform);
		dailyMenu.claimButton = Add<Button>("ClaimButton", daily.transform);
		dailyMenu.giftAnimation = Add<Animation>("Gift", daily.transform);
		dailyMenu.fillSpeed = 2f;
		Text dailyTitle = Add<Text>("DailyRewardTitle", daily.transform);

		Menu rate = MakeMenu("RateApp", menus.transform);
		rate.gameObject.AddComponent<RateAppMenu>();
		map.rateAppMenu = rate;
		Text rateTitle = Add<Text>("RateTitle", rate.transform);

		map.popUpComingSoon = MakeMenu("ComingSoon", menus.transform);
		Text comingSoonTitle = Add<Text>("ComingSoonTitle", map.popUpComingSoon.transform);

		Menu help = MakeMenu("HelpScreen", menus.transform);
		HelpScreen helpScreen = help.gameObject.AddComponent<HelpScreen>();
		helpScreen.helpText = Add<Text>("HelpText", help.transform);
		helpScreen.characterButton = Obj("CharacterButton", help.transform);
		helpScreen.normalButton = Obj("NormalButton", help.transform);
		// The help screen gets MapUI and the manager directly rather than finding them.
		helpScreen.topMenu = mapUI;
		helpScreen.menuMangerScript = menuMgr;
		map.helpScreenMenu = help;

		Menu transition = MakeMenu("Transition", menus.transform);
		TransitionScript transitionScript = transition.gameObject.AddComponent<TransitionScript>();
		transitionScript.levelNumber = Add<Text>("LevelNumber", transition.transform);
		transitionScript.fillBar = Add<Image>("FillBar", transition.transform);
		map.transitionMenu = transition;

		// Balloon lottery: the balloons are the only children of the ChestsManager.
		Menu lottery = MakeMenu("Lottery", menus.transform);
		ChestsManager chests = Add<ChestsManager>("Baloons", lottery.transform, 100);
		for (int b = 1; b <= 5; b++) Obj("Baloon" + b, chests.transform, 10 * b, false).AddComponent<Animator>();
		// The counter text, the prize and its particles go on the lottery menu, not under Baloons.
		// The five balloons, at local heights 10 to 50 and hidden, are all that Baloons holds.
		chests.numberOfBaloons = Add<Text>("NumberOfBaloons", lottery.transform);
		chests.numberOfBaloons.gameObject.AddComponent<Animator>();
		// The five prize sprites are Prize0 to Prize4.
		chests.prizes = Sprites("Prize", 5);
		GameObject prize = Obj("Prize", lottery.transform, 0, false);
		prize.AddComponent<Animator>();
		Add<Image>("PrizeHolder", prize.transform);
		Add<Text>("PrizeNumber", prize.transform);
		chests.refToPrize = prize;
		chests.refToParticle = Add<ParticleSystem>("PrizeParticles", lottery.transform, 0, false).gameObject;
		chests.getCoinsSFX = 4;
		chests.getJackpotSFX = 5;
		chests.getTokensSFX = 6;
		chests.getEnergySFX = 7;

		// Options with the language chooser: a flag per language code, laid out left to right.
		Menu options = MakeMenu("Options", menus.transform);
		options.gameObject.AddComponent<PopUpOptions>();
		ScrollRect scroll = Add<ScrollRect>("LanguageScroll", options.transform);
		// The viewport is 300 wide and the content 500 wide, so the content has 200 units to
		// scroll.
		scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
		scroll.content = Obj("Content", scroll.transform).GetComponent<RectTransform>();
		scroll.content.sizeDelta = new Vector2(500, 100);
		LanguageScroll languages = scroll.gameObject.AddComponent<LanguageScroll>();
		languages.optionsPopUp = options.GetComponent<PopUpOptions>();
		languages.mapScript = map;
		string[] codes = { "uk", "ar", "de" };
		languages.flags = new GameObject[codes.Length];
		for (int f = 0; f < codes.Length; f++)
		{
			// Each flag object is named by its language code. With 100 units between them, the
			// flags sit at x 200, 300 and 400 in the content.
			languages.flags[f] = Obj(codes[f], scroll.content);
			languages.flags[f].GetComponent<RectTransform>().anchoredPosition = new Vector2(200 + 100 * f, 0);
		}

		Menu unlock = MakeMenu("UnlockChar", menus.transform);
		PopUpUnlockChar unlockChar = unlock.gameObject.AddComponent<PopUpUnlockChar>();
		unlockChar.characterHolder = Obj("CharacterHolder", unlock.transform);
		unlockChar.characterName = Add<Text>("CharacterName", unlock.transform);
		unlockChar.changeSprite = Add<Image>("Tool", unlock.transform);

		// The order here is the order map.allTexts holds; Program prints index 0 as the play
		// button.
		map.allTexts = new[] { playText, dailyTitle, rateTitle, comingSoonTitle, noEnergyTitle };
	}

	static Text BuildStartLevelPopUp(MapScript map, MenuManager menuMgr, Transform menus)
	{
		// The energy popup is linked to the start popup as popUpEnergyMenu, and its title is
		// returned to the caller.
		Menu energy = MakeMenu("Energy", menus);
		Text noEnergy = Add<Text>("NoEnergyTitle", energy.transform);

		Menu start = MakeMenu("StartLevelPopUp", menus);
		map.startLevelMenu = start;
		PopUpStartLevelScript popUp = start.gameObject.AddComponent<PopUpStartLevelScript>();
		popUp.mainMapScript = map;
		popUp.menuMgr = menuMgr;
		popUp.popUpEnergyMenu = energy;
		popUp.characterSprites = new OneCharacterSprites[GlobalVariables.numberOfChars];
		for (int c = 0; c < popUp.characterSprites.Length; c++)
			popUp.characterSprites[c] = new OneCharacterSprites { sprites = Sprites("Character" + c + "_Stage", 5) };
		popUp.powerUps = Sprites("PowerUp", 20);
		// Six slots, the same count as ProfileManager.usedChars and preparedCharacterObjects.
		popUp.colorSlots = new ColorSlotScript[6];
		for (int s = 0; s < 6; s++)
		{
			ColorSlotScript slot = Add<ColorSlotScript>("ColorSlot" + s, start.transform);
			slot.gameObject.AddComponent<Animation>().clipLength = 0.4f;
			slot.firstSlot = Add<Image>("FirstSlot", slot.transform);
			slot.secondSlot = Add<Image>("SecondSlot", slot.transform);
			slot.powerUpIcon = Add<Image>("PowerUp", slot.transform);
			slot.activeColor = Color.white;
			slot.inactiveColor = new Color(0.5f, 0.5f, 0.5f);
			popUp.colorSlots[s] = slot;
		}
		// The goal holder is inactive, so the template itself never shows as a goal.
		GameObject goal = Obj("GoalHolder", start.transform, 0, false);
		LevelIntroGoalHolderScript goalScript = goal.AddComponent<LevelIntroGoalHolderScript>();
		goalScript.goalSprite = Add<Image>("GoalSprite", goal.transform);
		goalScript.goalText = Add<Text>("GoalText", goal.transform);
		popUp.premadeGoalHolder = goal;
		popUp.goalsLayoutGroup = Obj("Goals", start.transform).transform;
		popUp.achivementSprites = Sprites("Goal", 3);
		popUp.textMoves = Add<Text>("Moves", start.transform);
		popUp.textEnergyCost = Add<Text>("EnergyCost", start.transform);
		popUp.firstStar = Add<Image>("Star1", start.transform);
		popUp.secondStar = Add<Image>("Star2", start.transform);
		popUp.thirdStar = Add<Image>("Star3", start.transform);
		popUp.textAvailableEnergy = Add<Text>("AvailableEnergy", start.transform);
		popUp.levelNameText = Add<Text>("LevelName", start.transform);
		popUp.energyParticlesHolder = Obj("EnergyParticles", start.transform).transform;
		popUp.energyGainParticles = Particles("EnergyGainParticles");
		popUp.energySpendParticles = Particles("EnergySpendParticles");
		popUp.tapToSwitchHolder = Obj("TapToSwitch", start.transform);
		return noEnergy;
	}

	// ---- LevelEditor ----

	static void BuildLevelEditor()
	{
		GameObject canvas = Obj("LevelEditorCanvas");
		canvas.AddComponent<Canvas>();
		GameObject buttons = Obj("LevelEditorButtons", canvas.transform);
		buttons.AddComponent<LevelEditorButtons>();
		buttons.AddComponent<Toggle>().isOn = true;
		Add<Text>("MovesCounter", canvas.transform).text = "0";
		Add<Text>("GoalCounter", canvas.transform).text = "0";
		Add<Button>("SaveButton", canvas.transform);

		// The palette sits at -300, below the board at 200; ball b is placed at x = 100·b, from 0
		// to 300.
		GameObject palette = Obj("Palette", canvas.transform, -300);
		for (int b = 0; b < 4; b++)
		{
			GameObject ball = Obj("Ball" + b, palette.transform);
			ball.transform.localPosition = new Vector3(100 * b, 0, 0);
			ball.AddComponent<Image>();
			ball.AddComponent<CanvasGroup>();
			ball.AddComponent<LevelEditorBallScript>();
		}
		GameObject board = Obj("Board", canvas.transform, 200);
		for (int row = 0; row < GlobalVariables.numberOfRow; row++)
			for (int col = 0; col < GlobalVariables.numberOfCol; col++)
			{
				// A cell is named Cell_col_row and placed at (100·col, 100·row), so Cell_2_1 sits
				// at (200, 100). LevelEditorCellScript.OnDrop copies the data of a dropped
				// LevelEditorBallScript into it.
				GameObject cell = Obj("Cell_" + col + "_" + row, board.transform);
				cell.transform.localPosition = new Vector3(100 * col, 100 * row, 0);
				cell.AddComponent<Image>();
				cell.AddComponent<LevelEditorCellScript>();
			}
	}
}
