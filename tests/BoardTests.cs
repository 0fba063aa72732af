/*
 * Tests for the game-board scene's components. Each test drives one object through public calls
 * and checks the sprites, colours, positions, animator flags and spawned particles that result.
 * Helpers build numbered sprites, particle prefabs and fully wired cells, HUDs and enemies. Make
 * adds a component to a bare object, while Build sets fields before Awake runs. Time moves only
 * through Host.Seconds, Host.Frame and Host.RunUntil, so lifetimes and animations are checked at
 * chosen moments. Random draws repeat between runs because the base class seeds Random with 7.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game-board scene's parts, built as the scene holds them.</summary>
public class BoardTests : GameTest
{
	/// <summary>
	/// Gives sprites named S0, S1 and so on, so an assertion can tell by identity which index a
	/// component picked.
	/// </summary>
	static Sprite[] Sprites(int count)
	{
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++) s[i] = Scenes.Sprite("S" + i);
		return s;
	}

	/// <summary>
	/// The prefab's ParticleSystem duration sets how long a spawned copy lives. Copies are found
	/// afterwards by the given name plus "(Clone)".
	/// </summary>
	static GameObject ParticlePrefab(float duration, string name = "Particles")
	{
		return Host.Asset(() => { GameObject go = new GameObject(name); go.AddComponent<ParticleSystem>().duration = duration; return go; });
	}

	/// <summary>
	/// A cell with 15 tile sprites, two checker colours, a grid position and a neighbour mask,
	/// which is all UpdateField reads here.
	/// </summary>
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

	/// <summary>
	/// Mask 2 expects tile 1 turned 270 degrees, and mask 255 expects tile 14 unturned. The sums
	/// col + row, 4 and 1, differ in parity, and the cells get checkerColor[0] and [1]. An
	/// environment cell still gets its sprite and colour, but its holder is disabled.
	/// </summary>
	[Fact]
	public void CellPicksTileTurnsAndCheckerColourFromItsNeighbours()
	{
		EmptyCellScript edge = Cell(3, 1, 2);
		edge.UpdateField();
		Assert.Same(edge.playFieldSprites[1], edge.playFieldHolder.sprite);
		Assert.Equal(270f, edge.playFieldHolder.transform.rotation.eulerAngles.z);
		Assert.Equal(new Color(1, 0, 0), edge.playFieldHolder.color);

		EmptyCellScript inner = Cell(1, 0, 255);
		inner.isEnvironment = true;
		inner.UpdateField();
		Assert.Same(inner.playFieldSprites[14], inner.playFieldHolder.sprite);
		Assert.Equal(0f, inner.playFieldHolder.transform.rotation.eulerAngles.z);
		Assert.Equal(new Color(0, 0, 1), inner.playFieldHolder.color);
		Assert.False(inner.playFieldHolder.enabled);
	}

	/// <summary>
	/// oilAround starts at 1 and NeighbourChanged(2) moves the sprite to index 3, so the change is
	/// added to the count. Once oil is gone, the renderer stays off, but the count still tracks
	/// neighbours: 3 - 1 gives 2. The gem reward maps to rewards[10], and amount 5 maps to
	/// numberSprites[5].
	/// </summary>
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

	/// <summary>
	/// A copy with a 0.5 s duration is still there at 0.3 s and gone by 0.7 s, while the prefab it
	/// was cloned from stays. RemoveIce spawns only the ice particles, not the obstacle ones.
	/// </summary>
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

		cell.particleRemoveIce = ParticlePrefab(1, "IceParticles").GetComponent<ParticleSystem>();
		cell.particleRemoveObstacle = ParticlePrefab(1, "ObstacleParticles").GetComponent<ParticleSystem>();
		cell.RemoveIce();
		Assert.NotNull(GameObject.Find("IceParticles(Clone)"));
		Assert.Null(GameObject.Find("ObstacleParticles(Clone)"));
	}

	/// <summary>
	/// Three slots whose power-up objects sit at x = 0, 1 and 2, so a burst's x position tells
	/// which slot it came from.
	/// </summary>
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

	/// <summary>
	/// A 200 by 300 pixel sprite of 2 by 3 units with spriteScale 10 is expected to size both
	/// images of slot 1 to 20 by 30. Slots 0 and 1 are full, and slot 2 is filled with the flag
	/// false. FinalizeChain then spawns a single burst, at slot 1's x with z -1. Renaming the burst
	/// proves no second one exists.
	/// </summary>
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

	/// <summary>
	/// With 200 maximum and 50 health left, the bar shows damage taken: 1 - 50/200 = 0.75. A
	/// preview of 80 adds 80/200 = 0.4, giving 1.15. Going past 1 sets Full, and a smaller preview
	/// of 10 (0.8) clears Full and sets Relese. A preview of 0 restores the plain "50". After
	/// InitialiseEnemyHealth(0) the bar hides, and UpdateHealth leaves the text as it was.
	/// </summary>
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

	/// <summary>
	/// Four identical looks, each with an animated Body child and four limit markers. These markers
	/// bound where hit particles may appear.
	/// </summary>
	EnemyScript Enemy()
	{
		GameObject look = Host.Asset(() =>
		{
			GameObject root = new GameObject("Look");
			new GameObject("Body").transform.SetParent(root.transform);
			root.transform.GetChild(0).gameObject.AddComponent<Animator>();
			string[] names = { "TopLimit", "BottomLimit", "LeftLimit", "RightLimit" };
			Vector3[] at = { new Vector3(0, 2, 0), new Vector3(0, -1, 3), new Vector3(-1, 0, 0), new Vector3(1, 0, 0) };
			for (int i = 0; i < 4; i++)
			{
				GameObject limit = new GameObject(names[i]);
				limit.transform.SetParent(root.transform);
				limit.transform.localPosition = at[i];
			}
			return root;
		});
		EnemyScript enemy = Make<EnemyScript>("Enemy");
		enemy.enemyLooks = new[] { look, look, look, look };
		enemy.enemyHitParticles = ParticlePrefab(1);
		return enemy;
	}

	/// <summary>
	/// The enemy sits at x 5, and its limits lie 1 unit left and right, 2 up, 1 down and 3 deep. So
	/// twenty hits must land in x 4 to 6 and y -1 to 2, at z 3, the bottom limit's depth. The
	/// counter runs 2, 1, 0 and then back to 2, not to the starting 3. Restart resets health and
	/// counter and reactivates the look. The second enemy's counter stays at 3 across two turns.
	/// </summary>
	[Fact]
	public void EnemyBuildsItsLookCountsTurnsAndIsHitInsideItsLimits()
	{
		EnemyScript enemy = Enemy();
		enemy.Initialize(3, 120, 3, 10, 1, 2, 5f, 9f);
		Assert.Equal(new Vector3(5, 0, 0), enemy.transform.localPosition);
		Assert.Same(enemy.transform, enemy.enemyObject.transform.parent);
		Assert.Same(enemy.enemyObject.transform.GetChild(0).GetComponent<Animator>(), enemy.enemyAnimator);

		List<byte> counts = new List<byte>();
		for (int i = 0; i < 4; i++) { enemy.NextTurn(); counts.Add(enemy.counter); }
		Assert.Equal(new byte[] { 2, 1, 0, 2 }, counts);

		for (int i = 0; i < 20; i++)
		{
			enemy.Hit();
			GameObject part = GameObject.Find("Particles(Clone)");
			Vector3 p = part.transform.position;
			Assert.InRange(p.x, 4f, 6f);
			Assert.InRange(p.y, -1f, 2f);
			Assert.Equal(3f, p.z);
			part.name = "Seen";
		}
		Assert.True(enemy.enemyAnimator.GetBool("Hit"));

		enemy.health = 7;
		enemy.enemyObject.SetActive(false);
		enemy.Restart();
		Assert.Equal(120, enemy.health);
		Assert.Equal(3, enemy.counter);
		Assert.True(enemy.enemyObject.activeSelf);

		EnemyScript still = Enemy();
		still.Initialize(1, 50, 3, 1, 1, 1, 0f, 0f);
		still.NextTurn();
		still.NextTurn();
		Assert.Equal(3, still.counter);
	}

	/// <summary>
	/// SpawnAtPosition(2) is expected to place the camera at x 2.4 and leave y and z alone. The
	/// private target and move flag are set by reflection. After 0.5 s the camera must be partway
	/// to x 6. Once move clears, it must sit at 6 to one decimal, with y unchanged.
	/// </summary>
	[Fact]
	public void EnemyCameraDampsOnXTowardItsTargetAndStops()
	{
		EnemyCameraScript cam = Build<EnemyCameraScript>(c => c.transform.position = new Vector3(0, 1, -10));
		cam.SpawnAtPosition(2f);
		Assert.Equal(new Vector3(2.4f, 1, -10), cam.transform.position);
		typeof(EnemyCameraScript).GetField("targetPosition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cam, 6f);
		FieldInfo move = typeof(EnemyCameraScript).GetField("move", BindingFlags.Instance | BindingFlags.NonPublic);
		move.SetValue(cam, true);
		Host.Seconds(0.5f);
		Assert.InRange(cam.transform.position.x, 2.5f, 5.9f);
		Assert.True(Host.RunUntil(() => !(bool)move.GetValue(cam)));
		Assert.Equal(6f, cam.transform.position.x, 1);
		Assert.Equal(1f, cam.transform.position.y);
	}

	/// <summary>
	/// Reset before any Check leaves the Reset flag false, and only after Check does Reset set it.
	/// Build lets the messages object start with all three messages on, an enabled Image and a
	/// non-zero offset. The test then expects Awake to have hidden them all and zeroed the offset.
	/// Shuffle then shows only the shuffle message.
	/// </summary>
	[Fact]
	public void GoalsAndMessagesShowWhatTheyAreGiven()
	{
		GoalHolderScript goal = Build<GoalHolderScript>(g =>
		{
			g.gameObject.AddComponent<Animator>();
			g.goalSprite = new GameObject("Sprite").AddComponent<Image>();
			g.goalText = new GameObject("Text").AddComponent<Text>();
		});
		Animator anim = goal.GetComponent<Animator>();
		goal.Initialise(Scenes.Sprite("Gem"), "5");
		goal.UpdateText("3");
		Assert.Equal("3", goal.goalText.text);
		Assert.True(anim.GetBool("UpdateNumber"));
		goal.Reset();
		Assert.False(anim.GetBool("Reset"));
		goal.Check();
		Assert.True(anim.GetBool("Check"));
		goal.Reset();
		Assert.True(anim.GetBool("Reset"));

		LevelIntroGoalHolderScript intro = Make<LevelIntroGoalHolderScript>();
		intro.goalSprite = Make<Image>();
		intro.goalText = Make<Text>();
		Sprite gem = Scenes.Sprite("Gem");
		intro.Initialise(gem, "12");
		Assert.Same(gem, intro.goalSprite.sprite);
		Assert.Equal("12", intro.goalText.text);

		GameSceneMessages messages = Build<GameSceneMessages>(m =>
		{
			m.gameObject.AddComponent<Image>();
			m.GetComponent<RectTransform>().offsetMax = new Vector2(5, 5);
			m.winnerMessage = new GameObject("Winner");
			m.noMoreMovesMessage = new GameObject("NoMoreMoves");
			m.shuffleMessage = new GameObject("Shuffle");
		});
		Assert.False(messages.winnerMessage.activeSelf || messages.noMoreMovesMessage.activeSelf || messages.shuffleMessage.activeSelf);
		Assert.False(messages.GetComponent<Image>().enabled);
		Assert.Equal(Vector2.zero, messages.GetComponent<RectTransform>().offsetMax);
		messages.Shuffle();
		Assert.True(messages.shuffleMessage.activeSelf);
		Assert.False(messages.winnerMessage.activeSelf || messages.noMoreMovesMessage.activeSelf);
	}

	/// <summary>
	/// Two legs of one unit each, from the origin, each given 1. Half of the first leg yields (0.5,
	/// 0, 0) and Percent 0.5. Reaching a leg's end does not finish the path; only the last point
	/// does. A path holds four points, and the fifth AddPoint returns false.
	/// </summary>
	[Fact]
	public void FlyingStuffFollowsItsPathToTheEnd()
	{
		FlyingStuff fly = new FlyingStuff(1, 2, Vector3.zero);
		Assert.True(fly.AddPoint(new Vector3(1, 0, 0), 1f));
		Assert.True(fly.AddPoint(new Vector3(2, 0, 0), 1f));
		Assert.Equal(new Vector3(0.5f, 0, 0), fly.ContinueAlongPath(0.5f));
		Assert.Equal(0.5f, fly.Percent());
		Assert.Equal(new Vector3(1, 0, 0), fly.ContinueAlongPath(0.5f));
		Assert.False(fly.isFinished);
		Assert.Equal(new Vector3(2, 0, 0), fly.ContinueAlongPath(1f));
		Assert.True(fly.isFinished);

		FlyingStuff full = new FlyingStuff(0, 0, Vector3.zero);
		for (int i = 0; i < 4; i++) Assert.True(full.AddPoint(Vector3.one, 1f));
		Assert.False(full.AddPoint(Vector3.one, 1f));
	}

	/// <summary>
	/// Exchange swaps x, y and hasBomb both ways. CharacterClass(20) gives per-level arrays one
	/// entry longer than the level cap. The indexer writes into the sprites array. The wide
	/// sprite's bounds centre sits 0.5 right on a 2-unit width, and its pivot is expected as 0.25,
	/// 0.5. Sorting puts the wide sprite before the tall one, and null compares as smaller.
	/// </summary>
	[Fact]
	public void BoardDataKeepsItsShape()
	{
		Chain a = new Chain(1, 2, true), b = new Chain(3, 4);
		a.Exchange(b);
		Assert.Equal((3, 4, false, 1, 2, true), (a.x, a.y, a.hasBomb, b.x, b.y, b.hasBomb));

		CharacterClass character = new CharacterClass(20);
		Assert.Equal(21, character.charDamage.Length);
		Assert.Equal(21, character.charEvo2.Length);
		Assert.Equal(20, character.charMaxLvl);

		OneCharacterSprites stages = new OneCharacterSprites { sprites = Sprites(5) };
		stages[2] = Scenes.Sprite("New");
		Assert.Equal("New", stages[2].name);

		SpriteInfo wide = new SpriteInfo(new Sprite("Wide", new Rect(0, 0, 200, 100), new Bounds(new Vector3(0.5f, 0, 0), new Vector3(2, 1, 0))));
		Assert.Equal(new Vector2(0.25f, 0.5f), wide.pivotPoint);
		SpriteInfo tall = new SpriteInfo(new Sprite("Tall", new Rect(0, 0, 50, 300), new Bounds(Vector3.zero, new Vector3(0.5f, 3, 0))));
		List<SpriteInfo> infos = new List<SpriteInfo> { tall, wide };
		infos.Sort();
		Assert.Equal(new[] { wide, tall }, infos);
		Assert.Equal(1, wide.CompareTo(null));
	}

	/// <summary>
	/// The copy camera picks up position and size from the original on one frame, and a later
	/// far-plane change on the next. Screen 16:9 against a 4:3 original scales x from 2 to about
	/// 2.667, and y keeps 1. Each of ten costumes enables at least one part. DestroySelf's object
	/// stays alive until the frame ends; the bool conversion reads false once destroyed.
	/// </summary>
	[Fact]
	public void UtilityComponentsDoTheirOneJob()
	{
		Camera original = Make<Camera>("Original");
		CopyCameraProperties copy = Build<CopyCameraProperties>(c => { c.gameObject.AddComponent<Camera>(); c.originalCamera = original; });
		original.transform.position = new Vector3(1, 2, 3);
		original.orthographicSize = 7;
		Host.Frame();
		original.farClipPlane = 50;
		Host.Frame();
		Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
		Assert.Equal(7f, copy.GetComponent<Camera>().orthographicSize);
		Assert.Equal(50f, copy.GetComponent<Camera>().farClipPlane);

		Screen.width = 1920;
		Screen.height = 1080;
		ScreenAspectScaler scaler = Build<ScreenAspectScaler>(s => { s.originalWidth = 4; s.originalHeight = 3; s.transform.localScale = new Vector3(2, 1, 1); });
		Host.Frame();
		Assert.Equal(2f * (16f / 9f) / (4f / 3f), scaler.transform.localScale.x, 3);
		Assert.Equal(1f, scaler.transform.localScale.y);

		for (int run = 0; run < 10; run++)
		{
			RandomizeCostumer costumer = Build<RandomizeCostumer>(r =>
			{
				r.sprites = new List<SpriteRenderer>();
				for (int i = 0; i < 3; i++) r.sprites.Add(new GameObject("Part" + i).AddComponent<SpriteRenderer>());
			});
			Host.Frame();
			Assert.Contains(costumer.sprites, s => s.enabled);
		}

		DestroySelf self = Make<DestroySelf>();
		self.DestroyGameObject();
		Assert.True(self);
		Host.Frame();
		Assert.False(self);
	}

	/// <summary>
	/// SetSprite shows the first sprite in both slots, tints the second slot and shows the icon.
	/// ChangeSprites swaps only the second slot, and the icon waits for NowChangePowerUp. While the
	/// 0.4 s clip is still running, a second ChangeSprites returns false and changes nothing; after
	/// 0.5 s it is accepted again.
	/// </summary>
	[Fact]
	public void ColorSlotRefusesAChangeWhileItsAnimationPlays()
	{
		ColorSlotScript slot = Make<ColorSlotScript>();
		slot.gameObject.AddComponent<Animation>().clipLength = 0.4f;
		slot.firstSlot = Make<Image>();
		slot.secondSlot = Make<Image>();
		slot.powerUpIcon = Make<Image>();
		slot.activeColor = new Color(1, 1, 0);
		Sprite[] s = Sprites(4);
		slot.SetSprite(s[0], s[1]);
		Assert.Equal((s[0], s[0], s[1], true), (slot.firstSlot.sprite, slot.secondSlot.sprite, slot.powerUpIcon.sprite, slot.powerUpIcon.enabled));
		Assert.Equal(new Color(1, 1, 0), slot.secondSlot.color);

		Assert.True(slot.ChangeSprites(s[2], s[3]));
		Assert.Equal((s[0], s[2], s[1]), (slot.firstSlot.sprite, slot.secondSlot.sprite, slot.powerUpIcon.sprite));
		Assert.False(slot.ChangeSprites(s[3], s[3]));
		Assert.Same(s[2], slot.secondSlot.sprite);
		slot.NowChangePowerUp();
		Assert.Same(s[3], slot.powerUpIcon.sprite);
		Host.Seconds(0.5f);
		Assert.True(slot.ChangeSprites(s[1], s[1]));
		slot.ResetSlot();
		Assert.False(slot.powerUpIcon.enabled);
	}
}
