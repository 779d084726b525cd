/*
 * Plays the game through Run commands and checks the tap achievement. Fifty taps show the
 * achievement alert and list the first tier as 50 / 50. Claiming it pays 10 diamonds, reports
 * ach_taps_1 to the game services and moves the bar to the 500 goal. Restart reloads the saved
 * state, so a claimed tier stays claimed and repeated claims pay nothing.
 */
using UnityEngine;
using Xunit;

// Play raises the counters of Data/Achivements; a reached tier alerts, is listed and pays once.
public class AchievementTests : GameTest
{
	[Fact]
	public void ATapTierIsReachedListedClaimedAndPaid()
	{
		// Reset comes first so the achievements checked at the end hold only what this test
		// reported.
		GameServicesBase.Reset();
		Run("tap 50");
		Assert.True(Game.effectsController.exclamation.activeSelf);
		Assert.Contains("AlertAchievement/title: " + LocaleManager.getLiteral("_ach_taps"), Commands.Screen());

		float diamonds = God.diamonds.Get();
		Run("press UIAchivements.ShowAchis");
		Assert.Contains("progress: 50 / 50", Commands.Screen());
		Run("press UIBoxAchivement#0.claimReward");

		Assert.Equal(diamonds + 10, God.diamonds.Get());
		Assert.Contains("ach_taps_1", GameServicesBase.achievements);
		Assert.Contains("progress: 50 / 500", Commands.Screen());
	}

	[Fact]
	public void ATierPaysOnlyOnceWhenReachedAndIsKept()
	{
		// Restart reads the saved prefs, so they are written before it.
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		Run("tap 50", "press UIAchivements.ShowAchis", "press UIBoxAchivement#0.claimReward");
		float diamonds = God.diamonds.Get();
		// Tier 0 is already claimed and tier 1 needs 500 taps, so neither press may change the
		// diamonds.
		Run("press UIBoxAchivement#0.claimReward", "press UIBoxAchivement#1.claimReward");
		Assert.Equal(diamonds, God.diamonds.Get());

		// After the restart the list shows the 500-tap goal and tier 0 is not claimable, so the
		// claim was saved.
		Restart();
		Run("press UIAchivements.ShowAchis");
		Assert.Contains("title: " + LocaleManager.getLiteral("_ach_taps_desc", "x", "500"), Commands.Screen());
		Assert.False(Game.achivementController.achivements[0].isRewardAvailable);
	}

	// Two prestiges at level 10 (5 shards each) reach the 10-shard tier.
	[Fact]
	public void ShardsFromSeveralPrestigesReachTheShardTier()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		// The level is written again before each Restart so that both prestiges start at 10, while
		// the shard count carries over between passes.
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetInt("level", 10);
			Restart();
			Run("press UIPrestige.ShowPrestige", "press UIPrestige.doPrestige", "wait 2");
		}
		Assert.Equal(10, Game.statsController.shardsCollected);
		// Entry 7 is the entry checked for the shard tier.
		Assert.True(Game.achivementController.achivements[7].isRewardAvailable);
	}

	[Fact]
	public void ScrollingTheOpenListBringsItsArrowsBackAfterTwoSeconds()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		PlayerPrefs.SetInt("level", 10);
		Restart();
		// Scrolling switches the arrow to the minifletxa state at once.
		Run("press UIAchivements.ShowAchis", "press UIAchivements.onScroll");
		UIAchivements list = God.instance.ui.uiPopups.uiAchivements;
		Assert.True(list.fletxaBoT.GetCurrentAnimatorStateInfo(0).IsName("minifletxa"));
		// 2.5 s is past the two seconds, so the arrow should be back in appear.
		Run("wait 2.5");
		Assert.True(list.fletxaBoT.GetCurrentAnimatorStateInfo(0).IsName("appear"));
	}
}
