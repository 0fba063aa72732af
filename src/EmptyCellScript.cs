/*
 * Represents one cell of the play grid. It holds its row and column, state flags, a reward label,
 * an oil overlay and the background tile, and it spawns one-shot particle effects at
 * particleHolder. Every effect method instantiates its prefab, attaches ParticleSystemAutoDestroy
 * and moves the copy to the holder. The oil overlay sprite is chosen by oilAround, a count that
 * neighbours adjust through NeighbourChanged. UpdateField picks the background either as one
 * shared sprite or as a tile and rotation looked up from playFieldAround, tinted in a checker
 * pattern.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyCellScript : MonoBehaviour {
	
	[HideInInspector]
	public int curRow;
	[HideInInspector]
	public int curCol;
	public CircleCollider2D touchCircleTriger;
	public BoxCollider2D touchBoxTriger;
	public SpriteRenderer bombMarker;
	
	public GameObject rewardHolder;
	public SpriteRenderer rewardIcon;
	public SpriteRenderer rewardText;
	
	public Transform particleHolder;
	public ParticleSystem particleCollect;
	public ParticleSystem particleGetElement;
	public ParticleSystem particleCoruptKill;
	public ParticleSystem particleHitMark;
	public ParticleSystem particleGetResource;
	public ParticleSystem particleKill;
	public ParticleSystem particleOilClean;
	public ParticleSystem particleGiftLessen;
	public ParticleSystem particleGiftOpen;
	public ParticleSystem particleCorruptSpawn;
	public ParticleSystem particleRemoveObstacle;
	public ParticleSystem particleRemoveIce;
	
	public Sprite[] numberSprites;
	public Sprite[] rewards;
	public SpriteRenderer oilSprite;
	public Sprite[] oilSprites;
	
	/// <summary>
	/// When set, UpdateField uses playFieldSprite alone and skips the lookup, rotation and tint.
	/// </summary>
	public bool useOnePlayField; 
	public Sprite playFieldSprite;
	public SpriteRenderer playFieldHolder;
	public Sprite[] playFieldSprites;
	public Color[] checkerColor;
	[HideInInspector]
	public int playFieldAround;
	/// <summary>
	/// A lookup of 256 entries indexed by playFieldAround, giving an index into playFieldSprites;
	/// playFieldAround must stay within 0 to 255.
	/// </summary>
	private byte[] chooseSprite = new byte[]{
		0,1,1,2,1,3,2,4,1,2,3,4,2,4,4,5,
		0,1,1,6,1,3,2,7,1,2,3,8,2,4,4,9,
		0,1,1,2,1,3,6,8,1,2,3,4,2,4,7,9,
		0,1,1,6,1,3,6,10,1,2,3,8,2,4,7,11,
		0,1,1,2,1,3,2,4,1,2,3,4,6,7,8,9,
		0,1,1,6,1,3,2,7,1,2,3,8,6,7,8,12,
		0,1,1,2,1,3,6,8,1,2,3,4,6,7,10,11,
		0,1,1,6,1,3,6,10,1,2,3,8,6,7,10,13,
		0,1,1,2,1,3,2,4,1,6,3,7,2,8,4,9,
		0,1,1,6,1,3,2,7,1,6,3,10,2,8,4,11,
		0,1,1,2,1,3,6,8,1,6,3,7,2,8,7,12,
		0,1,1,6,1,3,6,10,1,6,3,10,2,8,7,13,
		0,1,1,2,1,3,2,4,1,6,3,7,6,10,8,11,
		0,1,1,6,1,3,2,7,1,6,3,10,6,10,8,13,
		0,1,1,2,1,3,6,8,1,6,3,7,6,10,10,13,
		0,1,1,6,1,3,6,10,1,6,3,10,6,10,10,14
	};
	/// <summary>
	/// Uses the same indexing as chooseSprite; each entry is a count of 90-degree turns.
	/// </summary>
	private byte[] chooseAngle = new byte[]{
		0,0,3,0,2,0,3,0,1,1,1,1,2,2,3,0,
		0,0,3,0,2,0,3,0,1,1,1,0,2,2,3,0,
		0,0,3,0,2,0,3,3,1,1,1,1,2,2,3,3,
		0,0,3,0,2,0,3,0,1,1,1,0,2,2,3,0,
		0,0,3,0,2,0,3,0,1,1,1,1,2,2,2,2,
		0,0,3,0,2,0,3,0,1,1,1,0,2,2,2,0,
		0,0,3,0,2,0,3,3,1,1,1,1,2,2,3,3,
		0,0,3,0,2,0,3,0,1,1,1,0,2,2,3,0,
		0,0,3,0,2,0,3,0,1,1,1,1,2,1,3,1,
		0,0,3,0,2,0,3,0,1,1,1,1,2,1,3,1,
		0,0,3,0,2,0,3,3,1,1,1,1,2,1,3,1,
		0,0,3,0,2,0,3,0,1,1,1,1,2,1,3,1,
		0,0,3,0,2,0,3,0,1,1,1,1,2,2,2,2,
		0,0,3,0,2,0,3,0,1,1,1,1,2,2,2,2,
		0,0,3,0,2,0,3,3,1,1,1,1,2,2,3,3,
		0,0,3,0,2,0,3,0,1,1,1,1,2,2,3,0
	};
	
	[HideInInspector]
	public bool isMoving;
	[HideInInspector]
	public bool isFound;
	[HideInInspector]
	public bool isEmpty;
	[HideInInspector]
	public bool shouldWobble;
	[HideInInspector]
	public bool oilPresent;
	[HideInInspector]
	public bool isEnvironment;
	/// <summary>
	/// Indexes oilSprites directly, so it must stay within that array.
	/// </summary>
	public int oilAround;
	public int oldOilAround;
	
	public void SetPosition(int col, int row){
		curCol = col;
		curRow = row;
	}
	
	public void SetRewardText(int rewardID, int amount){
		rewardIcon.sprite = rewards[rewardID];
		// amount indexes numberSprites directly, so it must be within that array's length.
		rewardText.sprite = numberSprites[amount];
		rewardHolder.SetActive(true);
	}

	public void UpdateOil(){
		if(oilPresent){
        	oilSprite.enabled = true;
			// Shows the overlay for the current neighbour count; without oil, the renderer is
			// turned off.
			oilSprite.sprite = oilSprites[oilAround];
		}else{
        	oilSprite.enabled = false;
		}
	}
	
	public void NeighbourChanged(int change){
		// The count changes even when this cell has no oil, so it is already correct once oil
		// appears and UpdateOil runs.
		oilAround += change;
		if(oilPresent)
			oilSprite.sprite = oilSprites[oilAround];	
	}
	
	public void CleanOil(){
		ParticleSystem temp = Instantiate(particleOilClean);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
		// Clearing the flag makes later NeighbourChanged calls leave the sprite alone; oilAround
		// is kept.
		oilPresent = false;
		oilSprite.enabled = false;
	}
	
	public void UpdateField(){
		// Environment cells keep their tile data but hide the renderer.
		playFieldHolder.enabled = !isEnvironment;
		if(useOnePlayField){
			playFieldHolder.sprite = playFieldSprite;
        }else{
			playFieldHolder.sprite = playFieldSprites[chooseSprite[playFieldAround]];
            // Rotate turns relative to the current rotation by the looked-up number of quarter
            // turns.
            playFieldHolder.transform.Rotate( 0,0,90 * chooseAngle[playFieldAround]);
			// Example: col 3 and row 1 give 4%2 = 0 with two colors.
			playFieldHolder.color = checkerColor[(curCol+curRow)%checkerColor.Length];
		}
	}
	
	public void CollectEffect(){
		// Uses the same spawn pattern as every effect method below; only the prefab differs.
		ParticleSystem temp = Instantiate(particleCollect);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void GetElementEffect(){
		ParticleSystem temp = Instantiate(particleGetElement);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void CoruptKillEffect(){
      ParticleSystem temp = Instantiate(particleCoruptKill);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void ResourceEffect(){
       ParticleSystem temp = Instantiate(particleGetResource);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void ExplodeEffect(){
		ParticleSystem temp = Instantiate(particleHitMark);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void KillEffect(){
		ParticleSystem temp = Instantiate(particleKill);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void LessenGift(){
		ParticleSystem temp = Instantiate(particleGiftLessen);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void OpenGift(){
		ParticleSystem temp = Instantiate(particleGiftOpen);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void CorruptSpawn() {
		ParticleSystem temp = Instantiate(particleCorruptSpawn);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
	
	public void RemoveObstacle(){
		ParticleSystem temp = Instantiate(particleRemoveObstacle);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
		
	public void RemoveIce(){
		ParticleSystem temp = Instantiate(particleRemoveIce);
		temp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
		temp.transform.position = particleHolder.position;
	}
}
