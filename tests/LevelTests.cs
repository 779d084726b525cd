using System;
using UnityEngine;
using Xunit;

// Waves move the world on, the boss comes with its timer; a kill gives the next level, ranking points
// and a score sent; a boss that outlasts its time leaves and waits until bosses are switched back on.
public class LevelTests : GameTest
{
	// Past the tutorial, with the 200 coins it gives spent on the first hero level (40 damage a tap).
	void StartPastTheTutorial()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		God.coins.awardCash(200, true);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0", "press UIGame.HidePanel");
		GameServicesBase.Reset();
		CloudScore.Reset();
	}

	// Taps, one a frame, until done (at most a few minutes of game time).
	static void TapUntil(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++) Run("tap 30");
	}

	[Fact]
	public void TappingBeatsTheBossesAndRaisesTheLevel()
	{
		StartPastTheTutorial();
		int biome = Game.worldGenerator.biomeActual;
		TapUntil(() => Game.Nivell == 2);

		Assert.StartsWith("Level 2 ", Commands.Header());
		Assert.Equal(2, Game.statsController.bossesKilled);
		Assert.NotEqual(biome, Game.worldGenerator.biomeActual);
		// Each finished level adds its number: 0, then 1.
		Assert.Equal(1, Game.RankingPoints);
		Assert.Equal(1, GameServicesBase.scores["YOUR_LEADERBOARD_ID"]);
		int sent;
		Assert.True(CloudScore.instance.TryGetScore(Facebook.FB.PlayerId, out sent) && sent == 1);

		Restart();
		Assert.Equal(2, Game.Nivell);
		Assert.Equal(1, Game.RankingPoints);
	}

	[Fact]
	public void ABossThatOutlastsItsTimeLeavesUntilBossesAreSwitchedBackOn()
	{
		StartPastTheTutorial();
		UIHeader header = God.instance.ui.uiGlobal.uiGame.uiHeader;
		TapUntil(() => Game.effectsController.bossTimer.activeSelf);
		Assert.False(header.bossButton.gameObject.activeSelf);

		Run("wait 31");
		Assert.False(Game.effectsController.bossTimer.activeSelf);
		Assert.False(Game.worldGenerator.mayBeBoss);
		Assert.True(header.bossButton.gameObject.activeSelf);
		Assert.Equal(0, Game.Nivell);

		Run("press UIHeader.swapBossesMode");
		Assert.True(Game.worldGenerator.mayBeBoss);
		Assert.False(header.bossButton.gameObject.activeSelf);
		TapUntil(() => Game.Nivell == 1);
		Assert.Equal(1, Game.statsController.bossesKilled);
	}
}
