using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows daily-reward progress as a bar. On claim it grants coins and animates the bar from the
/// current day's mark to the next.
/// </summary>
public class DailyRewardMenu : MonoBehaviour {
	
	public Image fillBar;
	public Text textNumberOfCoins;
	public Button claimButton;
	
	public Animation giftAnimation;
	
	/// <summary>
	/// There are six marks, read at dayNumber-1 and dayNumber, so dayNumber must lie between 1 and
	/// 5.
	/// </summary>
	private float[] fillBarPositions = new float[]{0f, 0.18f, 0.387f, 0.587f, 0.787f, 1f};
	private int dayNumber;
	public float fillSpeed;

	void OnEnable () {
		dayNumber = PreviewLabs.PlayerPrefs.GetInt("totalDailyRewards",1);
		claimButton.enabled = true;
		giftAnimation.Rewind();
		fillBar.fillAmount = fillBarPositions[dayNumber-1];
	}
	
	public void GetRewards(){
		// Day 5 pays the last-day reward.
		int numberOfCoins = (dayNumber == 5) ? GlobalVariables.dailyCoinsLastReward : GlobalVariables.dailyCoinsReward;
		textNumberOfCoins.text = numberOfCoins.ToString();
		
		ProfileManager.addCoins(numberOfCoins);
		AnalyticsManager.Instance.ResourceEvent(numberOfCoins,"Coins","Reward","Daily");
		claimButton.enabled = false;
		giftAnimation.Play();
		
		StartCoroutine(FillBarAnimation(0.5f));
	}
	
	private IEnumerator FillBarAnimation(float delay){
		yield return new WaitForSeconds(delay);
		float percentage = 0;
		// Lerp clamps values past 1, so the last frame lands on the target; a fillSpeed of 2 takes
		// about half a second.
		while(percentage < 1){
			percentage += Time.deltaTime*fillSpeed;
			fillBar.fillAmount = Mathf.Lerp(fillBarPositions[dayNumber-1],fillBarPositions[dayNumber],percentage);
			yield return null;
		}
	}
	
}
