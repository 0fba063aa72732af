/*
 * Holds game-wide tuning values, reward and price tables and other settings as constants or static
 * fields, and on startup fills four static sprite lookups. The component keeps itself alive across
 * scene loads and exposes the last awakened instance through activeObject. Constants are fixed at
 * compile time. The static, non-const fields are shared mutable state that any code can change at
 * runtime.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalVariables : MonoBehaviour {

	public const string rateAppURLAndriod = "https://play.google.com/store/apps/details?id=com.Buttons.Match.Puzzle.Games";
	public const string rateAppURLIOS = "https://itunes.apple.com/us/app/buttons-match-3-puzzle-game/id1110735642?ls=1&mt=8";

	public const string returnToMapCMSstring = "BackToMenu";
	public const string exitCMSstring = "Exit";
	public const string pauseCMSstring = "Pause";
	public const string levelCMSstring = "Level";
	public const string startCMSstring = "Start";
	public const string watchVideoCMSstring = "Reward";

	public const int showAdsAfterLevel = 9;

	public const int startAP = 20;
	public const int intervalForAP = 10;
	public const int startEvo1 = 0;
	public const int startEvo2 = 8;
	
	public const int numberOfChars = 15;
	
	/// <summary>
	/// These are static and not const, so they start as false and 0 until other code sets them.
	/// Their values carry across scene loads.
	/// </summary>
	public static bool showAddWhenShowMap;
	public static int energyCostToAddWhenWin;
	
	public const int defaultDamage = 55;
	public const int numberOfGroups = 5;
	public const int numberOfCol = 7;
	public const int numberOfRow = 7;
	public const int levelsPerEvolution = 5;

	public const float cellDistance = 0.86f;
	public const float fallingSpeed = 15;
	public const float rewardSpeed = 1;
	public const float defaultChainWidth = 0.3f;

	public const float attackPrepTime = 0.2f;
	public const float attackChainTime = 0.07f;
	public const float attackBombTime = 0.05f;

	public const float flightBallChar = 0.5f;
	public const float flightReflect = 0.3f;
	public const float flightPowerUp = 0.5f;
	public const float enemyAttackDelay = 0.5f;
	public const float enemyAttackFlight = 0.7f;
	public const float volcanoAttackDelay = 0.5f;
	public const float volcanoAttackFlight = 0.3f;
	public const float deseaseAttackDelay = 0.5f;
	public const float deseaseAttackFlight = 0.5f;
	public const float mobAttackDelay = 0.5f;
	public const float mobAttackFlight = 0.5f;
	public const float shuffleFlight = 0.1f;

	public const float powerUpPrepAnimation = 0.5f;

	public const int crateRewardID = 9;
	public const int crateReward = 1;

	public const int gemRewardID = 10;
	public const int gemReward = 5;

	public const int keyRewardID = 9;
	public const int keyReward = 1;

	public const int zubRewardID = -1;
	public const int zubReward = 2;

	public const int obstacleRewardID = -1;
	public const int obstacleReward = 0;

	public const int mobRewardID = -1;
	public const int mobReward = 2;

	public const int enemyRewardID1 = 10;
	public const int enemyRewardID2 = -1;
	public const int enemyReward1 = 5;
	public const int enemyReward2 = 0;

	public const int deseaseRewardID = -1;
	public const int deseaseReward = 2;



	public const int numberOfAchivments = 20;
	public const int numberOfLotteryTokensInGift = 1;
	public const int numberOfCoinsInGift = 50;

	/// <summary>
	/// These hold identifier strings rather than amounts. Being static and not const, they can be
	/// reassigned at runtime.
	/// </summary>
	public static string smallCoinPackPrice = "buttonssmall";
	public static string mediumCoinPackPrice = "buttonsmedium";
	public static string largeCoinPackPrice = "buttonslarge";
	public static string megaCoinPackPrice = "buttonsmega";
	public static string gigaCoinPackPrice = "buttonsgiga";
	public static string teraCoinPackPrice = "buttonstera";

	public static string[] packageNamesIOS = {
		"small",
		"medium",
		"large",
		"giga",
		"mega",
		"tera",
	};

	public static int fullEnergyCost = 3;
	public static int upgradeEnergyCost = 5;
	public static int moreMovesCost = 7;
	
	/// <summary>
	/// coinsAmounts, coinsCost and coinsGoodDeal hold four entries each.
	/// </summary>
	public static int[] coinsAmounts = { 200, 650, 2300, 4700 };
	public static int[] coinsCost = { 1, 3, 10, 20 };
	public static bool[] coinsGoodDeal = {false, false, true, true}; //small, medium, large, mega
	
	public static int dailyCoinsReward = 100;
	public static int dailyCoinsLastReward = 500;
	public static int facebookCoinsReward = 200;

	/// <summary>
	/// gemsAmounts and gemsCost hold six entries each, and gemsCost keeps its prices as
	/// preformatted display strings rather than numbers.
	/// </summary>
	public static int[] gemsAmounts = {10, 30, 65, 140, 400, 1000};
	public static string[] gemsCost = {"$1.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99"};
	public static bool[] gemsGoodDeal = {false, false, true, false, true};
	
	public static int[] tokenAmounts = { 3 };
	public static int[] tokenCost = { 1 };
	
	public const int charLevelsPerBombLevel = 3;
	public const int charLevelsPerConverterLevel = 3;

	/// <summary>
	/// The six values sum to 275, and one of them is 0.
	/// </summary>
	public static int[] lotteryChances = { 20, 5, 80, 0, 20, 150 };
	public static int[] coinsRewards = { 25, 50, 125, 250 };

	public static string characterGrowUnlockLevelID = "20";
	public static int neededCoinsAtUnlock = 1100;

	public static string flurryID = "YOUR_FLURRY_API_KEY";


	public static bool disableBackBtn = false;

    /// <summary>
    /// Awake sets this to the instance that woke last; it stays null until some instance has
    /// awakened.
    /// </summary>
    public static GlobalVariables activeObject;
	/// <summary>
	/// Sprite lookups keyed by sprite name, one for each Resources folder InventoryTools1 to
	/// InventoryTools4. Because they are static, they are shared by every instance and filled by
	/// Awake.
	/// </summary>
	public static Dictionary<string, Sprite> inventoryToolsL1, inventoryToolsL2, inventoryToolsL3, inventoryToolsL4; 
	void Awake(){
		activeObject = this;
		// Renames the GameObject to the class name, "GlobalVariables", whatever it was called in
		// the scene.
		name = GetType().ToString();
		// Keeps this object alive when a new scene loads. A second copy placed in a later scene
		// would run Awake again and overwrite activeObject.
		DontDestroyOnLoad(gameObject);
		// Each dictionary is created only when null, so entries loaded by an earlier instance
		// survive a later Awake.
		if(inventoryToolsL1 == null) {
			inventoryToolsL1 = new Dictionary<string, Sprite>();
		}
		if(inventoryToolsL2 == null) {
			inventoryToolsL2 = new Dictionary<string, Sprite>();
		}
		if(inventoryToolsL3 == null) {
			inventoryToolsL3 = new Dictionary<string, Sprite>();
		}
		if(inventoryToolsL4 == null) {
			inventoryToolsL4 = new Dictionary<string, Sprite>();
		}
		// Loading only when the dictionary is empty stops a repeat Awake from adding the same
		// names again, which Dictionary.Add would reject with an ArgumentException. If a folder
		// holds no sprites, the dictionary stays empty and the next Awake tries again. Two sprites
		// with the same name in one folder would also throw here.
		if(inventoryToolsL1.Count == 0) {
			Sprite[] sprites = Resources.LoadAll<Sprite>("InventoryTools1");
			foreach(Sprite s in sprites) {
				inventoryToolsL1.Add(s.name, s);
			}
		}
		if(inventoryToolsL2.Count == 0) {
			Sprite[] sprites = Resources.LoadAll<Sprite>("InventoryTools2");
			foreach(Sprite s in sprites) {
				inventoryToolsL2.Add(s.name, s);
			}
		}
		if(inventoryToolsL3.Count == 0) {
			Sprite[] sprites = Resources.LoadAll<Sprite>("InventoryTools3");
			foreach(Sprite s in sprites) {
				inventoryToolsL3.Add(s.name, s);
			}
		}
		if(inventoryToolsL4.Count == 0) {
			Sprite[] sprites = Resources.LoadAll<Sprite>("InventoryTools4");
			foreach(Sprite s in sprites) {
				inventoryToolsL4.Add(s.name, s);
			}
		}
	}
	
}
