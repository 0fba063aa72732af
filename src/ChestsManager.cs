/*
 * Runs a balloon lottery. On enable it shows each child balloon after a random delay. Each click
 * spends one balloon from ProfileManager.achivments[9], draws a weighted prize type, grants it and
 * spawns a prize card with particles at the clicked balloon. The reward scale comes from a
 * modifier chosen by scene name plus a bonus from the current level. The balloon counter text is
 * refreshed through ChangeNumber after a short animator pulse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChestsManager : MonoBehaviour {
	
	public GameObject refToPrize;
	public GameObject refToParticle;
	private int chancesTotal;
	private int winings;
	private int lotteryModifier;
	public Sprite[] prizes;
	public Text numberOfBaloons;
	
	public int getCoinsSFX = -1;
	public int getTokensSFX = -1;
	public int getJackpotSFX = -1;
	public int getEnergySFX = -1;

	void OnEnable () {
		numberOfBaloons.text = ProfileManager.achivments[9].ToString();
		// Inside GameScene the modifier for the current level is used; elsewhere the profile-wide
		// one is used.
		if(Application.loadedLevelName == "GameScene")
			lotteryModifier = ProfileManager.curLevelLotteryModifier;
		else
			lotteryModifier = ProfileManager.lotteryModifier;
		
		// The total is reset before summing so that repeated enables do not accumulate;
		// GenerateNumber draws within this total.
		chancesTotal = 0;
		for(int i = 0; i < 6; i++){
			chancesTotal += GlobalVariables.lotteryChances[i];
		}
		
		foreach(Transform baloon in transform){
			// Integer Random.Range excludes its upper bound, so delays run from 1.50 to 2.49
			// seconds.
			float delay = Random.Range(150, 250) * 0.01f;
			StartCoroutine(ShowBaloon(baloon, delay));
		}
	}
	
	private IEnumerator ShowBaloon(Transform baloon, float sec){
		yield return new WaitForSeconds(sec);
		baloon.gameObject.SetActive(true);
		baloon.GetComponent<Animator>().SetBool("Show", true);
	}
	
	void Update () {
	
	}
	
	private int GenerateNumber(){
		// On the unlock level, a player short of the needed coins always gets type 2.
		if(ProfileManager.curLevelID == GlobalVariables.characterGrowUnlockLevelID && ProfileManager.evo1 < GlobalVariables.neededCoinsAtUnlock)
			return 2;
		
		// This is a weighted pick. With chances of 10 and 20 in the first two slots, a draw of 25
		// passes slot 1, drops to 15 and returns 2. The final return covers a draw that passes
		// every slot.
		float randomValue = Random.value * chancesTotal;
		for(int i = 0; i < 6; i++){
			if(randomValue < GlobalVariables.lotteryChances[i])
				return i + 1;
			randomValue -= GlobalVariables.lotteryChances[i];
		}
		return 6;
	}
	
	public void UpdateNumberOfBaloons(){
		numberOfBaloons.transform.GetComponent<Animator>().SetBool("Change", true);
		StartCoroutine(ChangeNumber(0.3f));
	}
	
	private IEnumerator ChangeNumber(float sec){
		// Pulses the Change flag for 0.1 seconds, then updates the text after a further delay.
		yield return new WaitForSeconds(0.1f);
		numberOfBaloons.transform.GetComponent<Animator>().SetBool("Change", false);
		yield return new WaitForSeconds(sec);
		numberOfBaloons.text = ProfileManager.achivments[9].ToString();
	}
	
	public void OnClick(string baloonName){
		if(ProfileManager.achivments[9] > 0){
			numberOfBaloons.transform.GetComponent<Animator>().SetBool("Change", true);
			StartCoroutine(ChangeNumber(0.3f));
			// The spent balloon is saved and flushed before the prize is drawn.
			ProfileManager.achivments[9]--;
			ProfileManager.SaveAchivments();
			PreviewLabs.PlayerPrefs.Flush();
			
			Sprite prizeSprite = null;
			string prizeText = string.Empty;
			int prizeType = GenerateNumber();
			int curLevel = ProfileManager.curLevel;
			// Integer division happens first: curLevel 119 gives 6, so the bonus is (6-4)*0.25 =
			// 0.5. Values below 5 give no bonus.
			float levelBonus = (int)Mathf.Floor((float)((curLevel + 1) / 20));
			if(levelBonus >= 5)
				levelBonus = (levelBonus - 4) * 0.25f;
			else
				levelBonus = 0;
			
			switch(prizeType){
			case 1:
				winings = (int)Mathf.Floor((lotteryModifier + levelBonus) * GlobalVariables.coinsRewards[2]);
				ProfileManager.addCoins(winings);
				AnalyticsManager.Instance.ResourceEvent(winings,"Coins","Reward","Lottery");
				prizeSprite = prizes[2];
				prizeText = winings.ToString();
				AudioCenter.instance.PlaySFX(getCoinsSFX);
				break;
			case 2:
				winings = (int)Mathf.Floor((lotteryModifier + levelBonus) * GlobalVariables.coinsRewards[3]);
				ProfileManager.addCoins(winings);
				AnalyticsManager.Instance.ResourceEvent(winings,"Coins","Reward","Lottery");
				prizeSprite = prizes[3];
				prizeText = winings.ToString();
				AudioCenter.instance.PlaySFX(getJackpotSFX);
				break;
			case 3:
				winings = (int)Mathf.Floor((lotteryModifier + levelBonus) * GlobalVariables.coinsRewards[1]);
				ProfileManager.addCoins(winings);
				AnalyticsManager.Instance.ResourceEvent(winings,"Tokens","Reward","Lottery");
				prizeSprite = prizes[1];
				prizeText = winings.ToString();
				AudioCenter.instance.PlaySFX(getCoinsSFX);
				break;
			case 4:
				winings = 2;
				// Type 4 returns two balloons to the counter instead of granting currency.
				ProfileManager.achivments[9] += winings;
				AnalyticsManager.Instance.ResourceEvent(winings,"Energy","Reward","Lottery");
				prizeSprite = prizes[1];
				prizeText = winings.ToString();
				AudioCenter.instance.PlaySFX(getTokensSFX);
				break;
			case 5:
				// Energy ignores the level bonus.
				winings = lotteryModifier + 1;
				ProfileManager.addAP(winings);
				AnalyticsManager.Instance.ResourceEvent(winings,"Energy","Reward","Lottery");
				prizeSprite = prizes[4];
				prizeText = winings.ToString();
				AudioCenter.instance.PlaySFX(getEnergySFX);
				break;
			case 6:
				winings = (int)Mathf.Floor((lotteryModifier + levelBonus) * GlobalVariables.coinsRewards[0]);
				ProfileManager.addCoins(winings);
				AnalyticsManager.Instance.ResourceEvent(winings,"Coins","Reward","Lottery");
				prizeSprite = prizes[0];
				prizeText = winings.ToString();
				AudioCenter.instance.PlaySFX(getCoinsSFX);
				break;
			default:
				break;
			}
			
			// The prize replaces the clicked balloon and is then lifted 85 local units.
			Vector3 baloonPosition = transform.FindChild(baloonName).transform.position;
			transform.FindChild(baloonName).gameObject.SetActive(false);
			
			GameObject prize = Instantiate(refToPrize);
			prize.transform.position = baloonPosition;
			prize.transform.SetParent(transform);
			prize.transform.localScale = Vector3.one;
			Vector3 localPos = prize.transform.localPosition;
			localPos.y += 85;
			prize.transform.localPosition = localPos;
			prize.SetActive(true);
			prize.transform.FindChild("PrizeHolder").GetComponent<Image>().sprite = prizeSprite;
			prize.transform.FindChild("PrizeNumber").GetComponent<Text>().text = prizeText;
			
			refToParticle.SetActive(true);
			refToParticle.transform.position = prize.transform.position;
			refToParticle.GetComponent<ParticleSystem>().Play();
		}
	}
	
}
