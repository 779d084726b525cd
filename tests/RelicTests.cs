/*
 * Checks relics with the shard count saved as a string. From 40 shards a purchase costs 10 and
 * gives a level 1 relic, shown in the reward popup. An upgrade costs costs[1] and saves relic_<id>
 * as 2. With 5 shards nothing is bought or upgraded. Figures runs the same saved game with and
 * without relics for the bonus comparison.
 */
using System;
using UnityEngine;
using Xunit;

// Shards buy a relic from Data/Relics, shown by UIRelicReward; UIRelicBox upgrades it; its bonus reaches what it names.
public class RelicTests : GameTest
{
	static double Shards {
		get { return Game.prestigeController.PrestigeShards; }
	}

	/// <summary>
	/// Each listed relic is saved at level 1. hoursAway goes to Restart, and Figures passes 2 so
	/// that offline coins are owed.
	/// </summary>
	void SavedShards(string shards, int[] relics, double hoursAway = 0)
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		PlayerPrefs.SetString("shards", shards);
		foreach (int id in relics) PlayerPrefs.SetInt("relic_" + id, 1);
		Restart(hoursAway);
	}

	[Fact]
	public void ShardsBuyARelicThatIsShownAndUpgraded()
	{
		SavedShards("40", new int[0]);
		Run("press UIGame.ShowPanelReliquias", "press UIRelics.buyNewRelic");

		// 40 - 30 = 10 shards paid for the first relic.
		Assert.Equal(30, Shards);
		Relic relic = Assert.Single(Game.relicsController.ownedRelics);
		Assert.Equal(1, relic.level);
		UIRelicReward reward = Game.relicsController.relicReward;
		Assert.True(reward.gameObject.activeInHierarchy);
		Assert.Equal(LocaleManager.getLiteral(relic.name), reward.title.text);

		Run("press UIRelicReward.onButtonClose", "press UIGame.ShowPanelReliquias", "press UIRelicBox#0.upgradeRelic");
		Assert.False(reward.gameObject.activeInHierarchy);
		Assert.Equal(2, relic.level);
		// The upgrade to level 2 takes costs[1] from the 30 left.
		Assert.Equal(30 - relic.costs[1], Shards);
		Assert.Equal(2, PlayerPrefs.GetInt("relic_" + relic.id));
	}

	[Fact]
	public void TooFewShardsBuyAndUpgradeNothing()
	{
		SavedShards("5", new[] { 0 });
		Run("press UIGame.ShowPanelReliquias", "press UIRelics.buyNewRelic", "press UIRelicBox#0.upgradeRelic");

		Assert.Equal(5, Shards);
		Assert.Single(Game.relicsController.ownedRelics);
		Assert.Equal(1, Game.relicsController.ownedRelics[0].level);
	}

	// Coins from five one-tap kills, damage of always-critical taps, the skill power shown, boss time, offline coins.
	double[] Figures(params int[] relics)
	{
		// Clearing first makes both calls start from the same saved game.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("xpSpent_Player0", "1000");
		PlayerPrefs.SetInt("level_Player1", 1);
		PlayerPrefs.SetString("xpSpent_Player1", "100");
		PlayerPrefs.SetInt("Ab_level_0", 6);
		PlayerPrefs.SetInt("level_merc1", 1);
		PlayerPrefs.SetString("damage_merc1", "1");
		PlayerPrefs.SetInt("collectTime", 1);
		SavedShards("0", relics, 2);
		double offline = Game.coinsToCollect;
		// This is set after Restart so that every tap is critical.
		foreach (PlayerController pc in Game.characters) pc.criticalChance = 100;
		Run("wait 2", "tap 5", "wait 3", "press UIGame.ShowPanelHeroes");
		string power = God.instance.ui.uiGlobal.uiGame.uiHeroes.abilityCurrent[0].text;
		// Substring(0, 2) keeps the first two characters of the shown power, so a two-digit figure
		// such as 10 or 11 is expected.
		return new double[] { God.coins.Get(), Game.statsController.damageDone, double.Parse(power.Substring(0, 2)), Game.timeForBoss, offline };
	}

	[Fact]
	public void RelicBonusesReachWhatTheyName()
	{
		double[] plain = Figures();
		// +10% coins, archer crit damage x1.1, Outrun power x1.1, boss time +10%, offline coins +10% (and mercs +5%).
		double[] relics = Figures(17, 4, 7, 19, 18);

		Assert.True(plain[0] > 0);
		Assert.Equal(1.1, relics[0] / plain[0], 3);
		Assert.True(relics[1] > plain[1]);
		// Without relics the power is 10 and boss time is 30; the relics raise each by 10%, to 11
		// and 33.
		Assert.Equal(new double[] { 10, 30 }, new[] { plain[2], plain[3] });
		Assert.Equal(new double[] { 11, 33 }, new[] { relics[2], relics[3] });
		Assert.True(plain[4] > 0);
		// The two offline bonuses multiply: 1.1 * 1.05 = 1.155.
		Assert.Equal(1.1 * 1.05, relics[4] / plain[4], 3);
	}
}
