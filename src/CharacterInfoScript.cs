/*
 * Drives an in-game info panel with three parts: per-color power-up meters whose highlight images
 * fill from 0 to 1, an enemy health bar with a second "theoretical" bar that previews damage
 * before it is dealt, and a turn counter. InitialiseEnemyHealth must run first with a nonzero
 * value. It stores the maximum and sets enemyHealthActive, which gates UpdateHealth and
 * TheoreticalDamage and keeps their division by enemyMaxHealth away from zero. FinalizeChain reads
 * the fill state left by SetPercentage to decide where to spawn bonus particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInfoScript : MonoBehaviour {
	
	public GameObject[] powerUps;
	public Image[] colorBase;
	public Image[] colorHL;
	public float spriteScale;
	private float[] percentage;

	public GameObject uiHealthHolder;
	public Text uiEnemyHealth;
	public Image uiEnemyCurHealth;
	public Image uiEnemyTheoryHealth;
	private int enemyMaxHealth;
	private int enemyCurHealth;
	private int enemyTheoryHealth;
	private bool enemyHealthActive;
	public Sprite[] immunitySprites;
	public Image immunityImage;
	public GameObject immunityHolder;
	
	public Text uiTurns;
	
	public GameObject bonusFillParticles;
	public Animator fillAnimator;


    /// <summary>
    /// Both images of one color get the sprite and a size equal to its bounds times spriteScale;
    /// for example, bounds of 2 by 1 with a scale of 100 give 200 by 100.
    /// </summary>
    public void SetSprite(int color, Sprite sprajt)
    {
		colorBase[color].sprite = sprajt;
		colorHL[color].sprite = sprajt;
        colorBase[color].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sprajt.bounds.size.x*spriteScale);
		colorBase[color].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sprajt.bounds.size.y*spriteScale);
		colorHL[color].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sprajt.bounds.size.x*spriteScale);
		colorHL[color].rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sprajt.bounds.size.y*spriteScale);
	}
	
	public void SetPercentage(int color, float perc, bool visible){
		powerUps[color].SetActive(visible);
		colorHL[color].fillAmount = perc;
	}
	
	public void FinalizeChain(){
		
		// The loop starts at 1, so the power-up at index 0 never spawns particles; a spawn needs
		// the slot to be visible and its meter to be full.
		for(int i = 1; i < powerUps.Length; i++){
			if(powerUps[i].activeSelf && colorHL[i].fillAmount >= 1){
              GameObject particleTemp = Instantiate( bonusFillParticles);
				particleTemp.AddComponent<ParticleSystemAutoDestroy>();
				Vector3 tempPos = powerUps[i].transform.position;
				// Moves the effect one unit along z from the power-up.
				tempPos.z--;
				particleTemp.transform.position = tempPos;
			}
		}
		
	}

	public void InitialiseEnemyHealth(int health, int immunityID = 0){   
		if(health != 0){
            if (immunityID > 0)
            {
                immunityImage.sprite = immunitySprites[immunityID];
                immunityHolder.SetActive(true);
            }
            else
            {
                immunityHolder.SetActive(false);
            }
            uiHealthHolder.SetActive(true);
			enemyMaxHealth = health;
			enemyCurHealth = health;
			// Both bars show lost health, so a fresh enemy starts at 0.
			uiEnemyCurHealth.fillAmount = 0;
			uiEnemyTheoryHealth.fillAmount = 0;
			uiEnemyHealth.text = health.ToString();
            enemyHealthActive = true;
		}else{
			uiHealthHolder.SetActive(false);
            enemyHealthActive = false;
		}
	}
	
	public void UpdateHealth(int health){
		if(enemyHealthActive)
		{
			enemyCurHealth = health;
			if(enemyCurHealth < 0)
				enemyCurHealth = 0;
			// Fill is the fraction of health lost: max 100 and current 25 give 0.75. Both bars get
			// this value, so any damage preview is cleared.
			float temp = 1 - (float)enemyCurHealth / (float)enemyMaxHealth;
			uiEnemyCurHealth.fillAmount = temp;
			uiEnemyTheoryHealth.fillAmount = temp;
			uiEnemyHealth.text = health.ToString();
		}
	}
	
	public void TheoreticalDamage(int health)
    {   
		if(enemyHealthActive)
		{
			if(health > 0)
			{
				// The argument is subtracted from current health. With max 100, current 40 and an
				// argument of 50, the result is 1.1, which is above 1, so the Full branch runs.
				float temp = 1 - (float)(enemyCurHealth - health) / (float)enemyMaxHealth;
				uiEnemyTheoryHealth.fillAmount = temp;
				uiEnemyHealth.text = health.ToString() + "/" + enemyCurHealth.ToString();
				if(temp > 1){
					fillAnimator.SetBool("Full",true);
					fillAnimator.SetBool("Relese",false);
				}else{
					fillAnimator.SetBool("Full",false);
					fillAnimator.SetBool("Relese",true);
				}
				fillAnimator.SetBool("Finish",false);
			}else{
				// Zero or negative input resets the preview to the real health.
				UpdateHealth(enemyCurHealth);
			}
		}
	}
	
	public void UpdateTurns(int turns){
        uiTurns.text = turns.ToString();
	}

}
