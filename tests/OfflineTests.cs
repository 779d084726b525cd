using System;
using UnityEngine;
using Xunit;

// With collect time bought and a merc hired, time away earns coins up to the collect-time cap;
// coming back (resume) or a restart counts them and UIHeader.collectCoins pays them.
public class OfflineTests : GameTest
{
	// Past the tutorial with merc 1 hired and, if asked, an hour of collect time bought.
	void StartWithAMerc(bool collectTime)
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		God.coins.awardCash(10, true);
		God.diamonds.awardCash(150, true);
		Run("press UIGame.ShowPanelMercenarios", "press UIMercenary.levelUp 0", "press UIGame.HidePanel");
		if (collectTime) BuyCollectTime();
	}

	static void BuyCollectTime()
	{
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 0", "press UIGame.HidePanel");
		Assert.Equal(1, Game.collectTimeLevel);
	}

	// The time the save says the player left (leaving the game, a level-up or a count of offline coins keeps it).
	static void LastSeen(double hoursAgo)
	{
		God.gameStates.SaveState("lasttime_online", DateTime.Now.AddHours(-hoursAgo));
	}

	[Fact]
	public void ComingBackPaysTheTimeAwayNotTheTimePlayed()
	{
		StartWithAMerc(true);
		// Half an hour played since the last save of the time, then an instant pause and resume.
		LastSeen(0.5);
		Run("pause", "resume");
		Assert.True(Game.coinsToCollect < 1);

		Run("pause");
		LastSeen(0.5);
		Run("resume");
		double due = Game.coinsToCollect;
		Assert.True(due > 1);

		float coins = God.coins.Get();
		Run("press UIHeader.collectCoins");
		Assert.True(God.coins.Get() >= coins + (float)due);
		Assert.Equal(0, Game.coinsToCollect);
	}

	[Fact]
	public void ARestartPaysTheTimeAwayUpToTheCollectTimeCap()
	{
		StartWithAMerc(false);
		Restart(2);
		Assert.Equal(0, Game.coinsToCollect);

		BuyCollectTime();
		Restart(2);
		double capped = Game.coinsToCollect;
		Assert.True(capped > 0);
		Assert.True(God.instance.ui.uiGlobal.uiGame.uiHeader.coinsButton.gameObject.activeSelf);
		Run("press UIHeader.collectCoins");
		Restart(5);
		Assert.Equal(capped, Game.coinsToCollect);
	}
}
