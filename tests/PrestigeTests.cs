using System;
using UnityEngine;
using Xunit;

// UIPrestige shows the shards a prestige pays; doPrestige resets the run, pays them and counts it.
public class PrestigeTests : GameTest
{
	// A saved run past the tutorial at level 20, where a prestige pays round(0.05 * 20 * 20) = 20 shards.
	void SavedRun(int tutorialState)
	{
		PlayerPrefs.SetInt("tutorialState", tutorialState);
		PlayerPrefs.SetInt("level", 20);
	}

	string ShownShards()
	{
		Run("press UIPrestige.ShowPrestige");
		return God.instance.ui.uiPopups.uiPrestige.prestigeShards.text;
	}

	[Fact]
	public void PrestigePaysTheShownShardsAndResetsTheRun()
	{
		SavedRun(23);
		PlayerPrefs.SetInt("level_Player1", 1);
		PlayerPrefs.SetInt("level_merc1", 1);
		PlayerPrefs.SetString("damage_merc1", "5");
		PlayerPrefs.SetInt("Ab_level_0", 2);
		PlayerPrefs.SetString("collect_coins", "1000");
		God.gameStates.SaveState("lasttime_online", DateTime.Now);
		Restart();
		God.coins.awardCash(500, true);
		Run("press UIGame.ShowPanelHeroes");
		string archer = God.instance.ui.uiGlobal.uiGame.uiHeroes.heroNames[1].text;

		Assert.Equal("20", ShownShards());
		Run("press UIPrestige.doPrestige");

		Assert.Equal(20, Game.prestigeController.PrestigeShards);
		Assert.Equal(1, Game.statsController.prestigeCount);
		Assert.Equal(0, Game.Nivell);
		Assert.Equal(0, God.coins.Get());
		Assert.Equal(new[] { 1, 0, 0 }, Array.ConvertAll(Game.characters, c => c.level));
		Assert.Equal(0, Game.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().levelMerc);
		Assert.Equal(0, Game.abilitiesControl.abilities[0].level);
		// The heroes panel shows no row of a hero the prestige locked.
		Run("press UIGame.ShowPanelHeroes");
		Assert.DoesNotContain(archer, Commands.Screen());

		// The offline coins saved before the prestige do not come back at the next start.
		Restart();
		Assert.Equal(0, Game.Nivell);
		Assert.Equal(0, Game.coinsToCollect);
		Assert.Equal(20, Game.prestigeController.PrestigeShards);
	}

	[Fact]
	public void TheTutorialPrestigePaysItsFixedTenAndIsNotCounted()
	{
		SavedRun(TutoState.TUTO_DO_PRESTIGE);
		Restart();

		Assert.Equal("10", ShownShards());
		Run("press UIPrestige.doPrestige");

		Assert.Equal(10, Game.prestigeController.PrestigeShards);
		Assert.Equal(0, Game.statsController.prestigeCount);
		Assert.Equal(0, Game.Nivell);
	}

	[Fact]
	public void PrestigeDropsMercUnlockBonusesAndKeepsRelicBonuses()
	{
		// Merc 2 at level 25 gives the knight +25% for this run; the knight's sword relic gives +20% for good.
		SavedRun(23);
		PlayerPrefs.SetInt("level_merc2", 25);
		PlayerPrefs.SetString("damage_merc2", "5");
		PlayerPrefs.SetInt("relic_0", 1);
		Restart();
		Assert.Equal(145, Game.characters[0].totalDamagePercentage);

		Run("press UIPrestige.ShowPrestige", "press UIPrestige.doPrestige");
		Assert.Equal(120, Game.characters[0].totalDamagePercentage);
	}
}
