using UnityEngine;
using Xunit;

// The scene wakes, a fresh save starts the tutorial, and a restart continues the saved game.
public class StartTests : GameTest
{
	[Fact]
	public void FreshSaveStartsTheTutorial()
	{
		Assert.Equal(0, Game.tutorialController.tutorialState);
		Run("wait 3");
		Assert.Contains(LocaleManager.getLiteral("tutorial_0_0"), Commands.Screen());
	}

	[Fact]
	public void RestartContinuesTheSavedCoinsAndHeroes()
	{
		// Past the tutorial a kill at level 0 pays about 3 coins, so the save holds the 200 a hero level costs.
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		God.coins.awardCash(200, true);
		Run("tap 300", "wait 5", "press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0");
		float coins = God.coins.Get();
		int heroLevel = Game.characters[0].level;
		Assert.True(coins > 0 && heroLevel > 1);

		Restart();
		Assert.Equal(coins, God.coins.Get());
		Assert.Equal(heroLevel, Game.characters[0].level);
		Assert.Equal(23, Game.tutorialController.tutorialState);
	}
}
