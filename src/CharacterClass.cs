using UnityEngine;

[System.Serializable] public class CharacterClass{
	public string fileName;
	public int colorID;			//boja karaktera
	public int powerUpID;		//powerup koji je specifičan za taj character (wildcard u stvari)

	public int[] charDamage;
	public int[] charEvo1;
	public int[] charEvo2;
	public int charLvl;
	public bool charUnlocked;
	public int charMaxLvl;

	public CharacterClass(){
	}

	/// <summary>
	/// Arrays get one slot more than the max level, so indices 0 through charMaxLvl are all valid.
	/// </summary>
	public CharacterClass(int maksLvl){
		charMaxLvl = maksLvl;
		maksLvl++;
		charDamage = new int[maksLvl];
		charEvo1 = new int[maksLvl];
		charEvo2 = new int[maksLvl];
		charUnlocked = false;
		colorID = powerUpID = charLvl = 1;
	}
}
