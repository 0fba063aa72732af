/*
 * Sets up the pre-level popup each time it is enabled. It groups unlocked characters by color and
 * fills each color slot with the saved character or the first available one. It then reads the
 * level's text resource for the move count, goals and energy cost. ChangeChar cycles a slot
 * through its color's unlocked characters, and StartLevel spends energy and launches the level or
 * opens the energy popup. Update watches the shared energy value to spawn particles and refresh
 * the counter; the per-color lists are rebuilt in OnEnable before ChangeChar can use them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopUpStartLevelScript : MonoBehaviour 
{

    public MapScript mainMapScript;	
	public MenuManager menuMgr;
	public Menu popUpEnergyMenu;
	public OneCharacterSprites[] characterSprites;
	public Sprite[] powerUps;

	public ColorSlotScript[] colorSlots;
	/// <summary>
	/// Per color ID 0 to 5, the indices into ProfileManager.characters of unlocked characters, in
	/// array order.
	/// </summary>
	private List<UnlockedChars> unlockedChars = new List<UnlockedChars>();
	/// <summary>
	/// Per color, the position within that color's unlocked list of the character shown, or -1 when
	/// none is shown.
	/// </summary>
	private int[] usedChars = new int[6];
	
	public GameObject premadeGoalHolder;
	public Transform goalsLayoutGroup;
	public Sprite[] achivementSprites;
	private int energyCost;

	public Text textMoves;
	private byte numberOfGoals;
	public Text textEnergyCost;
	public Image firstStar, secondStar, thirdStar;
	private byte numberOfStars;

	GameObject[] tmpUI;

	/// <summary>
	/// Energy value last displayed; Update compares it with curAP to detect changes.
	/// </summary>
	private int oldEnergy;
	public Text textAvailableEnergy;
	public Text levelNameText;
	public Color inactiveChar;
	public Transform energyParticlesHolder;
	public GameObject energyGainParticles, energySpendParticles;

	public GameObject tapToSwitchHolder;

	void OnEnable()
	{
		if(unlockedChars.Count != 0)
		{
			unlockedChars.Clear();
		}
		// Six colors are assumed, so a colorID outside 0 to 5 would go out of range.
		for(int i = 0; i < 6; i++)
		{
			unlockedChars.Add(new UnlockedChars());
			usedChars[i] = -1;
		}
		bool showTapToSwitch = false;
		for(int u = 0; u < ProfileManager.characters.Length; u++)
		{
			int cid = ProfileManager.characters[u].colorID;
		
			if(ProfileManager.characters[u].charUnlocked == true)
			{
				unlockedChars[cid].chars.Add(u);
				
				if(ProfileManager.usedChars[cid] == u)
				{
					// Stores the position in the list, not the character index.
					usedChars[cid] = unlockedChars[cid].chars.Count-1;
					// Power-up sprites are laid out five per power-up, so powerUpID 2 with color 3
					// gives index 13.
					int tPowerID = ProfileManager.characters[u].powerUpID * 5 + cid;
					
					// The evolution stage comes from the character level and is capped at 4, so
					// level 23 with levelsPerEvolution 5 gives 4.
					int levelID = ProfileManager.characters[u].charLvl / GlobalVariables.levelsPerEvolution;
					if(levelID > 4)
						levelID = 4;
					
					colorSlots[cid].SetSprite(characterSprites[u][levelID], powerUps[tPowerID]);
				}
				if(unlockedChars[cid].chars.Count > 1)
				{
					showTapToSwitch = true;
				}
			}
			else
			{
				// A saved choice that points at a locked character is cleared along with its slot.
				if(ProfileManager.usedChars[cid] == u)
				{
					ProfileManager.usedChars[cid] = -1;
					colorSlots[cid].ResetSlot();
				}
			}
		}
		// Colors 1 to 5 with no chosen character fall back to their first unlocked one; color 0 is
		// not filled here.
		for(int u = 1; u < 6; u++)
		{
			if(usedChars[u] == -1 && unlockedChars[u].chars.Count > 0)
			{
				usedChars[u] = 0;
				int cid = unlockedChars[u].chars[0];
				ProfileManager.usedChars[u] = cid;
				int tPowerID = ProfileManager.characters[cid].powerUpID * 5 + u;
				
				int levelID = ProfileManager.characters[cid].charLvl / GlobalVariables.levelsPerEvolution;
				if(levelID > 4)
					levelID = 4;
				
				colorSlots[u].SetSprite(characterSprites[cid][levelID], powerUps[tPowerID]);
			}
		}
		
		TextAsset textFile = Resources.Load("Levels/Level_" + ProfileManager.curLevelID) as TextAsset;
		string[] lines = textFile.text.Split('\n');
		byte m = byte.Parse(lines[50]);
		
		byte realNumberOfStars = ProfileManager.starsNumber;
		if(realNumberOfStars == 3)
			realNumberOfStars = 2;
		
		if(!ProfileManager.bonusEnabled)
			realNumberOfStars = 0;
		

		textMoves.text = lines[35 + m + 19];

		// Goals come as pairs of sprite index and value, so an odd trailing field is ignored.
		string[] goalFields = lines[35 + m + 21 + realNumberOfStars].Split(',');



		// Goal holders from the previous opening are destroyed before new ones are built.
		if(tmpUI !=null)
		{
			for(int i = 0; i < tmpUI.Length; i++)
			{
				Destroy(tmpUI[i]);
			}
		}
		numberOfGoals = (byte)(goalFields.Length/2);
		tmpUI = new GameObject[numberOfGoals];
		for(byte i = 0; i < numberOfGoals; i++)
		{
			tmpUI[i] = Instantiate(premadeGoalHolder);
			tmpUI[i].transform.SetParent(goalsLayoutGroup,false);



			tmpUI[i].GetComponent<LevelIntroGoalHolderScript>().Initialise(achivementSprites[byte.Parse(goalFields[2*i])],goalFields[2*i+1]);
		}
		string[] levelInfo = lines[1].Split(',');

		energyCost = byte.Parse(levelInfo[2]);
		GlobalVariables.energyCostToAddWhenWin = energyCost;
		textEnergyCost.text = levelInfo[2];

		numberOfStars = ProfileManager.starsNumber;
		firstStar.enabled = false;
		secondStar.enabled = false;
		thirdStar.enabled = false;
		if(numberOfStars > 0)
		{
			firstStar.enabled = true;
			if(numberOfStars > 1)
			{
				secondStar.enabled = true;
				if(numberOfStars > 2)
				{
					thirdStar.enabled = true;
				}
			}
		}
		
		updateAvailableEnergyText();

		tapToSwitchHolder.SetActive(showTapToSwitch);
		levelNameText.text = LanguageManager.level + " " + ProfileManager.curLevelID;
	}
	
	/// <summary>
	/// Advances to the next unlocked character of that color and wraps around, so with three
	/// unlocked the position goes from 2 to 0. The choice is only stored if ChangeSprites returns
	/// true.
	/// </summary>
	public void ChangeChar(int colorIndex)
	{
		int upc = unlockedChars[colorIndex].chars.Count;
		if(upc > 1)
		{
			int uc = usedChars[colorIndex]+1;
			if(uc >= upc)
				uc = 0;

			int cid = unlockedChars[colorIndex].chars[uc];
			int tPowerID = ProfileManager.characters[cid].powerUpID * 5 + colorIndex;
			
			int levelID = ProfileManager.characters[cid].charLvl / GlobalVariables.levelsPerEvolution;
			if(levelID > 4)
				levelID = 4;
			if(colorSlots[colorIndex].ChangeSprites(characterSprites[cid][levelID], powerUps[tPowerID]))
			{
				usedChars[colorIndex] = uc;
				ProfileManager.usedChars[colorIndex] = cid;
			}
		}
	}
	
	/// <summary>
	/// The analytics label depends on the stars already earned: none, one or two, or three.
	/// </summary>
	public void StartLevel(){
		if(ProfileManager.curAP >= energyCost)
		{	
			string energyPlayedAs = string.Empty;
			
			
			// depending on stars we send different analytical data
			if(numberOfStars == 0) 
			{
				energyPlayedAs="New_Level";
			}
			else if(numberOfStars < 3) 
			{
				energyPlayedAs="New_Star";
			}
			else 
			{
				energyPlayedAs="Farm";
			}
			
			
			AnalyticsManager.Instance.ResourceEvent(energyCost,"Energy","Gameplay",energyPlayedAs);
			
			ProfileManager.subtractAP(energyCost);

			// The chosen characters are saved only after the energy has been subtracted, just
			// before PustiNivo is called.
			ProfileManager.SaveUsedCharacters();
			mainMapScript.PustiNivo();
		}else{
			menuMgr.TempShowMenu(popUpEnergyMenu);
		}
	}
	
	/// <summary>
	/// Any change to curAP, whether made here or elsewhere, triggers one particle burst and a text
	/// refresh, because updateAvailableEnergyText resets oldEnergy.
	/// </summary>
	void Update()
	{
		if(oldEnergy != ProfileManager.curAP)
		{
			if(oldEnergy > ProfileManager.curAP)
			{
				MakeParticles(energySpendParticles,energyParticlesHolder);
			}
			else
			{
				MakeParticles(energyGainParticles,energyParticlesHolder);
			}
			updateAvailableEnergyText();
		}
	}
	
	void updateAvailableEnergyText()
	{
		oldEnergy = ProfileManager.curAP;
		textAvailableEnergy.text = string.Format("{0}/{1}",oldEnergy, ProfileManager.maxAP);
	}
	
	private void MakeParticles(GameObject _particles, Transform _placeholder)
	{
		GameObject tempEnergyParticles = Instantiate(_particles);
		tempEnergyParticles.AddComponent<ParticleSystemAutoDestroy>();
		// The spawned effect is parented to the placeholder and centered on it.
		tempEnergyParticles.transform.SetParent(_placeholder);
		tempEnergyParticles.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Holds one color's unlocked character indices.
	/// </summary>
	private class UnlockedChars
	{
		public List<int> chars;

		public UnlockedChars()
		{
			chars = new List<int>();
		}
	}
}
