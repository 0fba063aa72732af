using UnityEngine;

/// <summary>
/// One level node on the map: its data from the scene, and the state MapScript reads and writes.
/// </summary>
public class LevelScript : MonoBehaviour {

	public string levelID;
	public int level;
	public int levelStyle;
	public int characterToUnlock = -1;
	public int helpAfterLevelID = -1;

	public LevelScript[] enableLevel;
	public LevelScript[] activateLevel;
	public LevelScript[] enableBonusForLevel;
	public GameObject[] flowerPlanted;
	public GameObject[] filthCleaned;
	public CharactersOnMap activateCharacterOnMap;
	public CharactersOnMap deactivateCharacterOnMap;

	[HideInInspector] public bool isEnabled;
	[HideInInspector] public bool isUnlocked;
	[HideInInspector] public bool isBonus;
	[HideInInspector] public byte starsNumber;
	[HideInInspector] public int hiScore;
	[HideInInspector] public int levelIndex;
	[HideInInspector] public LevelGraphicScript objectFromPool;
}
