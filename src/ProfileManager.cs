/*
 * Holds the player's profile in static fields and stores them as keyed entries in a PlayerPrefs
 * store. Awake on the ProfileManager object registers it as activeObject, resets the hand-over
 * fields and loads the stored values, and Update refreshes energy each frame. The methods that
 * change values call SaveAtEndOfFrame, which gathers the writes of one frame into a single SaveAll
 * and flush through a coroutine on activeObject. SaveOrLoadGame keeps a separate text-file copy of
 * most of the same values.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's profile as static members, kept in PreviewLabs.PlayerPrefs. The object is the
/// prefab "ProfileManager", kept across scenes; characters prepared for a level are parented to it.
/// </summary>
public class ProfileManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake. SaveAtEndOfFrame runs its coroutine here, so a null or inactive object makes
	/// every save immediate.
	/// </summary>
	public static ProfileManager activeObject;

	// economy
	public static int evo1 = GlobalVariables.startEvo1;
	public static int evo2 = GlobalVariables.startEvo2;
	public static int curAP = GlobalVariables.startAP;
	public static int maxAP = GlobalVariables.startAP;
	public static TimeSpan counterAP;
	public static bool showCounter;
	/// <summary>
	/// Counts from the last point granted, or from the last time energy was full; UpdateEnergy
	/// counts whole intervals from this moment.
	/// </summary>
	static DateTime lastAPTime = DateTime.UtcNow;

	/// <summary>
	/// LoadProfile builds a new array, so an array reference taken before Awake is not the one in
	/// use afterwards.
	/// </summary>
	public static CharacterClass[] characters = NewCharacters();
	/// <summary>
	/// Six slots, with -1 meaning empty, which is also the default when a slot has no stored key.
	/// </summary>
	public static int[] usedChars = { -1, -1, -1, -1, -1, -1 };
	public static int[] achivments = new int[GlobalVariables.numberOfAchivments];
	public static bool allowCharacterGrow;
	public static int lotteryModifier;
	public static bool hideRate;
	public static bool hideAds;
	public static bool showedCommingSoon;

	// hand-over between the map and the game scene
	public static int curLevel = -1;
	public static string curLevelID = "";
	public static byte starsNumber;
	public static int curLevelLotteryModifier;
	public static int characterToUnlock = -1;
	public static bool bonusEnabled;
	public static bool levelWon;
	public static int helpText;
	public static string previousScene = "";
	public static Transform activeTransform;
	public static GameObject[] preparedCharacterObjects = new GameObject[6];

	/// <summary>
	/// True while a SaveEndOfFrame coroutine is queued, so repeated calls within one frame start
	/// only one coroutine.
	/// </summary>
	static bool savePending;

	void Awake() {
		activeObject = this;
		// GetType().ToString() gives "ProfileManager", so GameObject.Find finds the object under
		// that name.
		name = GetType().ToString();
		DontDestroyOnLoad(gameObject);
		activeTransform = transform;
		// Static fields survive scene loads, so the hand-over values are reset here for a fresh
		// object.
		curLevel = -1;
		curLevelID = "";
		levelWon = false;
		characterToUnlock = -1;
		previousScene = "";
		// Cleared before LoadProfile. The UpdateEnergy call inside LoadProfile may request a save,
		// and that request must start a new coroutine rather than being skipped.
		savePending = false;
		LoadProfile();
	}

	void Update() {
		UpdateEnergy();
	}

	/// <summary>
	/// colorID cycles from 1 to numberOfGroups, and powerUpID counts the full groups before i. With
	/// 4 groups, character 5 gets colorID 2 and powerUpID 1. Only character 0 starts unlocked.
	/// </summary>
	static CharacterClass[] NewCharacters() {
		CharacterClass[] chars = new CharacterClass[GlobalVariables.numberOfChars];
		for (int i = 0; i < chars.Length; i++) {
			chars[i] = new CharacterClass(GlobalVariables.levelsPerEvolution * 5);
			chars[i].fileName = "Character_" + i;
			chars[i].colorID = i % GlobalVariables.numberOfGroups + 1;
			chars[i].powerUpID = i / GlobalVariables.numberOfGroups;
			chars[i].charUnlocked = i == 0;
		}
		return chars;
	}

	static void LoadProfile() {
		evo1 = PreviewLabs.PlayerPrefs.GetInt("evo1", GlobalVariables.startEvo1);
		evo2 = PreviewLabs.PlayerPrefs.GetInt("evo2", GlobalVariables.startEvo2);
		curAP = PreviewLabs.PlayerPrefs.GetInt("curAP", GlobalVariables.startAP);
		maxAP = PreviewLabs.PlayerPrefs.GetInt("maxAP", GlobalVariables.startAP);
		// The time is stored as UTC ticks in a string. When the key is missing it defaults to now,
		// so a new profile starts its refill from the load.
		lastAPTime = new DateTime(long.Parse(PreviewLabs.PlayerPrefs.GetString("lastAPTime", DateTime.UtcNow.Ticks.ToString())), DateTimeKind.Utc);
		allowCharacterGrow = PreviewLabs.PlayerPrefs.GetInt("allowCharacterGrow", 0) == 1;
		lotteryModifier = PreviewLabs.PlayerPrefs.GetInt("lotteryModifier", 0);
		hideRate = PreviewLabs.PlayerPrefs.GetInt("hideRate", 0) == 1;
		hideAds = PreviewLabs.PlayerPrefs.GetInt("hideAds", 0) == 1;
		showedCommingSoon = PreviewLabs.PlayerPrefs.GetInt("showedCommingSoon", 0) == 1;
		characters = NewCharacters();
		for (int i = 0; i < characters.Length; i++) {
			// Stored values are laid over the fresh defaults, and a missing key keeps the default.
			characters[i].charLvl = PreviewLabs.PlayerPrefs.GetInt("charLvl_" + i, characters[i].charLvl);
			characters[i].charUnlocked = PreviewLabs.PlayerPrefs.GetInt("charUnlocked_" + i, characters[i].charUnlocked ? 1 : 0) == 1;
		}
		for (int i = 0; i < usedChars.Length; i++) {
			usedChars[i] = PreviewLabs.PlayerPrefs.GetInt("usedChars_" + i, -1);
		}
		for (int i = 0; i < achivments.Length; i++) {
			achivments[i] = PreviewLabs.PlayerPrefs.GetInt("achivments_" + i, 0);
		}
		// Grants the energy earned while the game was closed.
		UpdateEnergy();
	}

	/// <summary>
	/// One point comes back for every intervalForAP minutes since the last one, also for the time the
	/// game was closed; counterAP is the time since the last point.
	/// </summary>
	static void UpdateEnergy() {
		DateTime now = DateTime.UtcNow;
		// While energy is full, the clock is pinned to now, so time spent full never counts toward
		// a later point. A value above maxAP is left unchanged.
		if (curAP >= maxAP) {
			lastAPTime = now;
			counterAP = TimeSpan.Zero;
			showCounter = false;
			return;
		}
		TimeSpan interval = TimeSpan.FromMinutes(GlobalVariables.intervalForAP);
		// Only whole intervals count. With 5-minute intervals, curAP at 3 of 5 and 7 minutes
		// elapsed, points is 1, curAP becomes 4, lastAPTime moves forward 5 minutes and counterAP
		// is 2 minutes.
		int points = (int)((now - lastAPTime).Ticks / interval.Ticks);
		if (points > 0) {
			// Points beyond maxAP are dropped, while lastAPTime still moves forward by all of
			// them.
			curAP = Math.Min(maxAP, curAP + points);
			lastAPTime += TimeSpan.FromTicks(interval.Ticks * points);
			SaveAtEndOfFrame();
		}
		counterAP = curAP < maxAP ? now - lastAPTime : TimeSpan.Zero;
		showCounter = curAP < maxAP;
	}

	public static void addCoins(int amount) {
		evo1 += amount;
		SaveAtEndOfFrame();
	}

	public static void AddDiamonds(int amount) {
		evo2 += amount;
		SaveAtEndOfFrame();
	}

	public static void addAP(int amount) {
		// No cap is applied here, so curAP can exceed maxAP, and UpdateEnergy then leaves it as it
		// is.
		curAP += amount;
		UpdateEnergy();
		SaveAtEndOfFrame();
	}

	public static void subtractAP(int amount) {
		// The refill counts from the moment energy drops below full.
		if (curAP >= maxAP)
			lastAPTime = DateTime.UtcNow;
		curAP -= amount;
		UpdateEnergy();
		SaveAtEndOfFrame();
	}

	public static void RemoveRate() {
		hideRate = true;
		SaveAtEndOfFrame();
	}

	public static void CheckedLevelWon() {
		levelWon = false;
	}

	/// <summary>
	/// Writes without flushing; SaveAll flushes once after all four sections.
	/// </summary>
	public static void SaveProfile() {
		PreviewLabs.PlayerPrefs.SetInt("evo1", evo1);
		PreviewLabs.PlayerPrefs.SetInt("evo2", evo2);
		PreviewLabs.PlayerPrefs.SetInt("curAP", curAP);
		PreviewLabs.PlayerPrefs.SetInt("maxAP", maxAP);
		PreviewLabs.PlayerPrefs.SetString("lastAPTime", lastAPTime.Ticks.ToString());
		PreviewLabs.PlayerPrefs.SetInt("allowCharacterGrow", allowCharacterGrow ? 1 : 0);
		PreviewLabs.PlayerPrefs.SetInt("lotteryModifier", lotteryModifier);
		PreviewLabs.PlayerPrefs.SetInt("hideRate", hideRate ? 1 : 0);
		PreviewLabs.PlayerPrefs.SetInt("hideAds", hideAds ? 1 : 0);
		PreviewLabs.PlayerPrefs.SetInt("showedCommingSoon", showedCommingSoon ? 1 : 0);
	}

	public static void SaveCharacters() {
		for (int i = 0; i < characters.Length; i++) {
			PreviewLabs.PlayerPrefs.SetInt("charLvl_" + i, characters[i].charLvl);
			PreviewLabs.PlayerPrefs.SetInt("charUnlocked_" + i, characters[i].charUnlocked ? 1 : 0);
		}
	}

	public static void SaveUsedCharacters() {
		for (int i = 0; i < usedChars.Length; i++) {
			PreviewLabs.PlayerPrefs.SetInt("usedChars_" + i, usedChars[i]);
		}
	}

	public static void SaveAchivments() {
		for (int i = 0; i < achivments.Length; i++) {
			PreviewLabs.PlayerPrefs.SetInt("achivments_" + i, achivments[i]);
		}
	}

	/// <summary>
	/// Saves the whole profile and flushes once at the end of the frame, however often it is called;
	/// with no profile object alive it saves at once.
	/// </summary>
	public static void SaveAtEndOfFrame() {
		// StartCoroutine needs an active object, so without one the save runs immediately.
		if (activeObject == null || !activeObject.gameObject.activeInHierarchy) {
			SaveAll();
		} else if (!savePending) {
			savePending = true;
			activeObject.StartCoroutine(SaveEndOfFrame());
		}
	}

	static IEnumerator SaveEndOfFrame() {
		// Waiting until the end of the frame lets every change of this frame land before the
		// single write and flush.
		yield return new WaitForEndOfFrame();
		// Cleared before saving so the next request schedules a new coroutine.
		savePending = false;
		SaveAll();
	}

	static void SaveAll() {
		SaveProfile();
		SaveCharacters();
		SaveUsedCharacters();
		SaveAchivments();
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// On the first call of a new day moves totalDailyRewards on (1 to 5, back to 1 after 5 or after a
	/// missed day) and returns that day; otherwise -1.
	/// </summary>
	public static int GetDailyReward() {
		DateTime today = DateTime.Today;
		// Dates are stored as local yyyy-MM-dd strings taken from DateTime.Today.
		string last = PreviewLabs.PlayerPrefs.GetString("lastDailyReward", "");
		if (last == today.ToString("yyyy-MM-dd"))
			return -1;
		int day = PreviewLabs.PlayerPrefs.GetInt("totalDailyRewards", 0) + 1;
		// If the last claim was yesterday and the total was 3, the result is 4. A total of 5 would
		// give 6, which resets to 1. A claim older than yesterday, or none at all, also gives 1.
		if (last != today.AddDays(-1).ToString("yyyy-MM-dd") || day > 5)
			day = 1;
		PreviewLabs.PlayerPrefs.SetInt("totalDailyRewards", day);
		PreviewLabs.PlayerPrefs.SetString("lastDailyReward", today.ToString("yyyy-MM-dd"));
		SaveAtEndOfFrame();
		return day;
	}

	/// <summary>
	/// Writes the profile to Profile.txt under Application.persistentDataPath, or reads it back.
	/// </summary>
	public static void SaveOrLoadGame(bool save) {
		string path = Path.Combine(Application.persistentDataPath, "Profile.txt");
		if (save) {
			Directory.CreateDirectory(Application.persistentDataPath);
			using (StreamWriter sw = File.CreateText(path)) {
				// The file layout is: eight profile integers, then achievements, then used slots,
				// then one "level,unlocked" line per character. lastAPTime and showedCommingSoon
				// are not written.
				sw.WriteLine(string.Join(",", evo1, evo2, curAP, maxAP, lotteryModifier, allowCharacterGrow ? 1 : 0, hideRate ? 1 : 0, hideAds ? 1 : 0));
				sw.WriteLine(string.Join(",", achivments));
				sw.WriteLine(string.Join(",", usedChars));
				foreach (CharacterClass c in characters) {
					sw.WriteLine(c.charLvl + "," + (c.charUnlocked ? 1 : 0));
				}
			}
		} else if (File.Exists(path)) {
			string[] lines = File.ReadAllLines(path);
			// Values are read back by position, so the write order above and this read order must
			// match.
			int[] p = Array.ConvertAll(lines[0].Split(','), int.Parse);
			evo1 = p[0]; evo2 = p[1]; curAP = p[2]; maxAP = p[3]; lotteryModifier = p[4];
			allowCharacterGrow = p[5] == 1; hideRate = p[6] == 1; hideAds = p[7] == 1;
			// These arrays take whatever count the file holds rather than their declared length.
			achivments = Array.ConvertAll(lines[1].Split(','), int.Parse);
			usedChars = Array.ConvertAll(lines[2].Split(','), int.Parse);
			for (int i = 0; i < characters.Length; i++) {
				string[] c = lines[3 + i].Split(',');
				characters[i].charLvl = int.Parse(c[0]);
				characters[i].charUnlocked = c[1] == "1";
			}
			// Copies the loaded values into the PlayerPrefs store as well.
			SaveAtEndOfFrame();
		}
	}
}
