using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game-board scene's parts, built as the scene holds them.</summary>
public class BoardTests : GameTest
{
	static Sprite[] Sprites(int count)
	{
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++) s[i] = Scenes.Sprite("S" + i);
		return s;
	}

	static GameObject ParticlePrefab(float duration)
	{
		return Host.Asset(() => { GameObject go = new GameObject("Particles"); go.AddComponent<ParticleSystem>().duration = duration; return go; });
	}

	EmptyCellScript Cell(int col, int row, int mask)
	{
		EmptyCellScript cell = Make<EmptyCellScript>();
		cell.playFieldHolder = Make<SpriteRenderer>("Field");
		cell.playFieldSprites = Sprites(15);
		cell.checkerColor = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
		cell.SetPosition(col, row);
		cell.playFieldAround = mask;
		return cell;
	}

	[Fact]
	public void CellPicksTileTurnsAndCheckerColourFromItsNeighbours()
	{
		EmptyCellScript edge = Cell(3, 1, 2);
		edge.UpdateField();
		Assert.Same(edge.playFieldSprites[1], edge.playFieldHolder.sprite);
		Assert.Equal(270f, edge.playFieldHolder.transform.rotation.eulerAngles.z);
		Assert.Equal(new Color(1, 0, 0), edge.playFieldHolder.color);

		EmptyCellScript inner = Cell(2, 0, 255);
		inner.isEnvironment = true;
		inner.UpdateField();
		Assert.Same(inner.playFieldSprites[14], inner.playFieldHolder.sprite);
		Assert.Equal(0f, inner.playFieldHolder.transform.rotation.eulerAngles.z);
		Assert.Equal(new Color(0, 0, 1), inner.playFieldHolder.color);
		Assert.False(inner.playFieldHolder.enabled);
	}

	[Fact]
	public void CellOilFollowsItsNeighboursAndRewardShowsAmount()
	{
		EmptyCellScript cell = Make<EmptyCellScript>();
		cell.oilSprite = Make<SpriteRenderer>("Oil");
		cell.oilSprites = Sprites(5);
		cell.oilPresent = true;
		cell.oilAround = 1;
		cell.UpdateOil();
		Assert.True(cell.oilSprite.enabled);
		Assert.Same(cell.oilSprites[1], cell.oilSprite.sprite);
		cell.NeighbourChanged(2);
		Assert.Same(cell.oilSprites[3], cell.oilSprite.sprite);
		cell.oilPresent = false;
		cell.UpdateOil();
		cell.NeighbourChanged(-1);
		Assert.False(cell.oilSprite.enabled);
		Assert.Equal(2, cell.oilAround);

		cell.rewards = Sprites(11);
		cell.numberSprites = Sprites(10);
		cell.rewardIcon = Make<SpriteRenderer>("Icon");
		cell.rewardText = Make<SpriteRenderer>("Number");
		cell.rewardHolder = new GameObject("Reward");
		cell.rewardHolder.SetActive(false);
		cell.SetRewardText(GlobalVariables.gemRewardID, 5);
		Assert.Same(cell.rewards[10], cell.rewardIcon.sprite);
		Assert.Same(cell.numberSprites[5], cell.rewardText.sprite);
		Assert.True(cell.rewardHolder.activeSelf);
	}

	[Fact]
	public void CellEffectSpawnsParticlesThatRemoveThemselvesOnceDead()
	{
		EmptyCellScript cell = Make<EmptyCellScript>();
		cell.particleHolder = new GameObject("Holder").transform;
		cell.particleHolder.position = new Vector3(1, 2, 0);
		cell.particleCollect = ParticlePrefab(0.5f).GetComponent<ParticleSystem>();
		cell.CollectEffect();
		GameObject spawned = GameObject.Find("Particles(Clone)");
		Assert.Equal(new Vector3(1, 2, 0), spawned.transform.position);
		Host.Seconds(0.3f);
		Assert.True(spawned);
		Host.Seconds(0.4f);
		Assert.False(spawned);
		Assert.False(cell.particleCollect == null);
	}

	CharacterInfoScript Hud()
	{
		CharacterInfoScript hud = Make<CharacterInfoScript>();
		hud.powerUps = new GameObject[3];
		hud.colorBase = new Image[3];
		hud.colorHL = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			hud.powerUps[i] = new GameObject("PowerUp" + i);
			hud.powerUps[i].transform.position = new Vector3(i, 0, 0);
			hud.colorBase[i] = Make<Image>("Base" + i);
			hud.colorHL[i] = Make<Image>("HL" + i);
		}
		hud.spriteScale = 10;
		hud.bonusFillParticles = ParticlePrefab(1);
		hud.uiHealthHolder = new GameObject("Health");
		hud.uiEnemyHealth = Make<Text>();
		hud.uiEnemyCurHealth = Make<Image>();
		hud.uiEnemyTheoryHealth = Make<Image>();
		hud.immunitySprites = Sprites(3);
		hud.immunityImage = Make<Image>();
		hud.immunityHolder = new GameObject("Immunity");
		hud.fillAnimator = Make<Animator>();
		hud.uiTurns = Make<Text>();
		return hud;
	}

	[Fact]
	public void HudSizesSlotsAndBurstsOnlyFullMetersFromSlotOne()
	{
		CharacterInfoScript hud = Hud();
		hud.SetSprite(1, new Sprite("Char", new Rect(0, 0, 200, 300), new Bounds(Vector3.zero, new Vector3(2, 3, 0))));
		Assert.Equal(20f, hud.colorBase[1].rectTransform.rect.width);
		Assert.Equal(30f, hud.colorHL[1].rectTransform.rect.height);
		Assert.Same(hud.colorBase[1].sprite, hud.colorHL[1].sprite);

		hud.SetPercentage(0, 1f, true);
		hud.SetPercentage(1, 1f, true);
		hud.SetPercentage(2, 0.5f, true);
		Assert.Equal(0.5f, hud.colorHL[2].fillAmount);
		hud.SetPercentage(2, 1f, false);
		Assert.False(hud.powerUps[2].activeSelf);
		hud.FinalizeChain();
		GameObject burst = GameObject.Find("Particles(Clone)");
		Assert.Equal(new Vector3(1, 0, -1), burst.transform.position);
		burst.name = "Seen";
		Assert.Null(GameObject.Find("Particles(Clone)"));
	}

	[Fact]
	public void HudEnemyHealthBarShowsDamageTakenAndPreviewsHits()
	{
		CharacterInfoScript hud = Hud();
		hud.InitialiseEnemyHealth(200, 2);
		Assert.True(hud.uiHealthHolder.activeSelf);
		Assert.True(hud.immunityHolder.activeSelf);
		Assert.Same(hud.immunitySprites[2], hud.immunityImage.sprite);
		Assert.Equal(0f, hud.uiEnemyCurHealth.fillAmount);
		Assert.Equal("200", hud.uiEnemyHealth.text);

		hud.UpdateHealth(50);
		Assert.Equal(0.75f, hud.uiEnemyCurHealth.fillAmount);
		hud.TheoreticalDamage(80);
		Assert.Equal(1.15f, hud.uiEnemyTheoryHealth.fillAmount, 3);
		Assert.Equal("80/50", hud.uiEnemyHealth.text);
		Assert.True(hud.fillAnimator.GetBool("Full"));
		hud.TheoreticalDamage(10);
		Assert.True(hud.fillAnimator.GetBool("Relese"));
		Assert.False(hud.fillAnimator.GetBool("Full"));
		hud.TheoreticalDamage(0);
		Assert.Equal(0.75f, hud.uiEnemyTheoryHealth.fillAmount);
		Assert.Equal("50", hud.uiEnemyHealth.text);
		hud.UpdateTurns(4);
		Assert.Equal("4", hud.uiTurns.text);

		hud.InitialiseEnemyHealth(0);
		hud.UpdateHealth(10);
		Assert.False(hud.uiHealthHolder.activeSelf);
		Assert.Equal("50", hud.uiEnemyHealth.text);
	}
}
