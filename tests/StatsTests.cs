/*
 * Checks the stats popup. ShownStats opens it and keeps only the PopupStats lines of the screen
 * dump. Taps until the first wave give counts that the popup shows formatted and shows the same
 * after a restart. The second test reverses the mercenary array and expects the same merc DPS.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// UIStats.ShowStats shows the counted figures, saved at each wave and kept across a restart.
public class StatsTests : GameTest
{
	static string ShownStats()
	{
		Run("press UIStats.ShowStats");
		return string.Join("\n", Commands.Screen().Split('\n').Where(l => l.Contains("PopupStats/")));
	}

	[Fact]
	public void StatsShowTheCountedFiguresAndAreKeptAcrossARestart()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		// The loop stops at the first wave or after 5000 taps.
		for (int i = 0; i < 5000 && Game.Wave == 0; i++) Run("tap");
		string shown = ShownStats();
		Assert.Contains("tapCount: " + NumberConvertor.formatNumber(Game.statsController.tapCount), shown);
		Assert.Contains("enemiesKilled: " + NumberConvertor.formatNumber(Game.statsController.enemiesKilled), shown);
		Assert.True(Game.statsController.enemiesKilled > 0 && Game.statsController.damageDone > 0);

		Restart();
		Assert.Equal(shown, ShownStats());
	}

	// Each merc's own damage is divided by its attack time.
	[Fact]
	public void MercDpsDoesNotDependOnTheMercsOrder()
	{
		God.coins.awardCash(100000, false);
		Run("press UIMercenary.levelUp 0", "press UIMercenary.levelUp 1");
		Game.increaseMercStatDps();
		float dps = Game.statsController.mercDps;
		Array.Reverse(Game.mercenaryControl.mercenaries);
		Game.increaseMercStatDps();
		Assert.True(dps > 0 && Game.statsController.mercLevels == 2);
		// The DPS computed in the reversed order must match to three decimals.
		Assert.Equal(dps, Game.statsController.mercDps, 3);
	}
}
