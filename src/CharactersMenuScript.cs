using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows coins, action points and the time until the next point. It caches the last shown profile
/// values, so Update rewrites a text only when the matching value changes. The countdown is hidden
/// when points are full, and in Update it is also hidden when the profile's showCounter is false.
/// </summary>
public class CharactersMenuScript : MonoBehaviour {
	
	public PopUpCharacterScript popUpCharacterUI;
	public CharacterCardScript[] charactersCards;
	
	private int oldCoins;
	private int oldAP;
	private int oldMaxAP;
	private TimeSpan oldTime;
	
	public Text textAP;
	public Text textCoin;
	public Text textTime;
	public CanvasGroup timeHolder;

	public void UpdateAllCards(){
		for(int i = 0; i < charactersCards.Length; i++){
			if(charactersCards[i] != null){
				charactersCards[i].UpdateCard();
			}
		}
	}

	// Use this for initialization
	void Start ()
    {
        oldCoins = ProfileManager.evo1;
		
		oldAP = ProfileManager.curAP;
		oldMaxAP = ProfileManager.maxAP;
		oldTime = ProfileManager.counterAP;
		
		textAP.text = oldAP.ToString() + "/" + oldMaxAP.ToString();
		textCoin.text = oldCoins.ToString();
		// Remaining time is the interval minus the elapsed counter: an interval of 10 and a
		// counter of 3:20 give 06:40. Only the Minutes and Seconds parts are printed, so hours do
		// not appear.
		TimeSpan restTime = TimeSpan.FromMinutes(GlobalVariables.intervalForAP) - oldTime;
		textTime.text = string.Format("{0:D2}:{1:D2}", restTime.Minutes, restTime.Seconds);
		
		if(oldAP == oldMaxAP)
			timeHolder.alpha = 0;
		else
			timeHolder.alpha = 1;
	}
	
	// Update is called once per frame
	void Update ()
    {
		
		
		if(oldCoins != ProfileManager.evo1)
        {
			oldCoins = ProfileManager.evo1;
			textCoin.text = oldCoins.ToString();
		}
		
		if(oldAP != ProfileManager.curAP || oldMaxAP != ProfileManager.maxAP)
		{
			oldAP = ProfileManager.curAP;
			oldMaxAP = ProfileManager.maxAP;
			textAP.text = oldAP.ToString() + "/" + oldMaxAP.ToString();
		}
		
		if(textTime != null)
        {
			if(oldAP == oldMaxAP || ProfileManager.showCounter == false)
			{
				timeHolder.alpha = 0;
            }
			else
            {
				 if(oldTime != ProfileManager.counterAP)
				 {
					 oldTime = ProfileManager.counterAP;
					 
					 TimeSpan restTime = TimeSpan.FromMinutes(GlobalVariables.intervalForAP) - oldTime;
					 textTime.text = string.Format("{0:D2}:{1:D2}", restTime.Minutes, restTime.Seconds);
					 // The countdown is shown again only on a frame where the counter has changed.
					 timeHolder.alpha = 1;
				}
			}				
		}
	}
	
}
