/*
 * Tests how ProfileManager keeps the economy, characters and flags across restarts, how energy
 * regenerates over real time, how daily-reward streaks count, and how a profile is saved to and
 * loaded from a file. NewStart resets the host and creates the ProfileManager prefab again, so
 * anything written before it is read back as on a new launch.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class ProfileTests : GameTest
{
	void NewStart()
	{
		Host.Reset();
		Prefab("ProfileManager");
	}

	[Fact]
	public void EconomyIsSavedOnceAtTheEndOfTheFrameAndReadBackOnTheNextStart()
	{
		NewStart();
		// A new profile starts from the GlobalVariables start values, with only character 0
		// unlocked and slot 3 empty as -1.
		Assert.Equal((GlobalVariables.startEvo1, GlobalVariables.startEvo2, GlobalVariables.startAP), (ProfileManager.evo1, ProfileManager.evo2, ProfileManager.curAP));
		Assert.True(ProfileManager.characters[0].charUnlocked);
		Assert.False(ProfileManager.characters[1].charUnlocked);
		Assert.Equal(-1, ProfileManager.usedChars[3]);

		ProfileManager.addCoins(150);
		ProfileManager.AddDiamonds(-3);
		ProfileManager.subtractAP(4);
		ProfileManager.addAP(1);
		ProfileManager.characters[5].charUnlocked = true;
		ProfileManager.characters[5].charLvl = 12;
		ProfileManager.usedChars[1] = 5;
		ProfileManager.achivments[9] = 4;
		ProfileManager.RemoveRate();
		// Changes made in this frame are not written to PlayerPrefs.txt until the frame ends.
		Assert.False(File.Exists(Path.Combine(dataPath, "PlayerPrefs.txt")));
		Host.Frame();
		Assert.True(File.Exists(Path.Combine(dataPath, "PlayerPrefs.txt")));

		NewStart();
		// Values read back: 150 coins, 5 diamonds after spending 3, and 17 energy from 20 - 4 + 1,
		// under a cap of 20.
		Assert.Equal((150, 5, 17, 20), (ProfileManager.evo1, ProfileManager.evo2, ProfileManager.curAP, ProfileManager.maxAP));
		Assert.True(ProfileManager.characters[5].charUnlocked);
		Assert.Equal(12, ProfileManager.characters[5].charLvl);
		Assert.Equal(5, ProfileManager.usedChars[1]);
		Assert.Equal(4, ProfileManager.achivments[9]);
		Assert.True(ProfileManager.hideRate);
		// curLevel goes back to -1 on each start, and activeTransform is the new ProfileManager's
		// transform.
		Assert.Equal(-1, ProfileManager.curLevel);
		Assert.Same(GameObject.Find("ProfileManager").transform, ProfileManager.activeTransform);
	}

	[Fact]
	public void EnergyComesBackOnePointAnIntervalAlsoWhileTheGameIsClosed()
	{
		NewStart();
		ProfileManager.subtractAP(5);
		Host.Frame();
		Assert.True(ProfileManager.showCounter);
		// Right after spending, the counter is showing and counterAP is under five seconds.
		Assert.True(ProfileManager.counterAP < TimeSpan.FromSeconds(5));

		// lastAPTime is stored as ticks two intervals and 3 minutes back, and Flush writes it
		// before the restart. Energy rises from 15 to 17, and counterAP holds the leftover 3
		// minutes.
		Prefs.SetString("lastAPTime", (DateTime.UtcNow - TimeSpan.FromMinutes(2 * GlobalVariables.intervalForAP + 3)).Ticks.ToString());
		Prefs.Flush();
		NewStart();
		Assert.Equal(17, ProfileManager.curAP);
		Assert.True(ProfileManager.showCounter);
		Assert.InRange(ProfileManager.counterAP.TotalMinutes, 2.9, 3.1);

		// Two hours back refills energy to the cap of 20, hides the counter and sets it to zero.
		Prefs.SetString("lastAPTime", DateTime.UtcNow.AddHours(-2).Ticks.ToString());
		Prefs.Flush();
		NewStart();
		Assert.Equal(20, ProfileManager.curAP);
		Assert.False(ProfileManager.showCounter);
		Assert.Equal(TimeSpan.Zero, ProfileManager.counterAP);
	}

	[Fact]
	public void DailyRewardCountsDaysInARowAndStartsAgainAfterFiveOrAMissedDay()
	{
		NewStart();
		// Setting lastDailyReward to yesterday makes the next claim count as the next day. A
		// second claim on the same day returns -1. The count runs 1 to 5, returns to 1 on the
		// sixth day, and a two-day gap also restarts it at 1.
		string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
		Assert.Equal(1, ProfileManager.GetDailyReward());
		Assert.Equal(-1, ProfileManager.GetDailyReward());
		for (int day = 2; day <= 5; day++)
		{
			Prefs.SetString("lastDailyReward", yesterday);
			Assert.Equal(day, ProfileManager.GetDailyReward());
			Assert.Equal(day, Prefs.GetInt("totalDailyRewards"));
		}
		Prefs.SetString("lastDailyReward", yesterday);
		Assert.Equal(1, ProfileManager.GetDailyReward());
		Prefs.SetString("lastDailyReward", yesterday);
		Assert.Equal(2, ProfileManager.GetDailyReward());
		Prefs.SetString("lastDailyReward", DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"));
		Assert.Equal(1, ProfileManager.GetDailyReward());
	}

	[Fact]
	public void SaveOrLoadGameWritesTheProfileToAFileAndReadsItBack()
	{
		NewStart();
		ProfileManager.addCoins(777);
		ProfileManager.characters[9].charUnlocked = true;
		ProfileManager.usedChars[5] = 9;
		ProfileManager.achivments[18] = 33;
		// SaveOrLoadGame(true) writes the profile to a file. After prefs are wiped,
		// SaveOrLoadGame(false) reads it back, and the values show once a frame has passed and the
		// profile restarts.
		ProfileManager.SaveOrLoadGame(true);

		Prefs.DeleteAll();
		Prefs.Flush();
		NewStart();
		Assert.Equal(0, ProfileManager.evo1);
		ProfileManager.SaveOrLoadGame(false);
		Host.Frame();
		NewStart();
		Assert.Equal(777, ProfileManager.evo1);
		Assert.True(ProfileManager.characters[9].charUnlocked);
		Assert.Equal(9, ProfileManager.usedChars[5]);
		Assert.Equal(33, ProfileManager.achivments[18]);
	}
}
