using UnityEngine;
using Xunit;

// Shared by HeroTests and SkillTests: restarts past the tutorial at a stage with a balance, as a save with coins would.
public abstract class SavedGameTest : GameTest
{
	protected void StartAt(int level, float coins)
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		PlayerPrefs.SetInt("level", level);
		God.coins.awardCash(coins, true);
		Restart();
	}
}

// Levelling heroes from the heroes panel spends coins and raises level and damage; heroes unlock at their levels.
public class HeroTests : SavedGameTest
{
	static UIHeroes Panel {
		get { return God.instance.ui.uiGlobal.uiGame.uiHeroes; }
	}

	[Fact]
	public void LevelUpSpendsCoinsAndRaisesLevelAndDamage()
	{
		StartAt(1, 1000);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0");

		Assert.Equal(800, God.coins.Get());
		Assert.Equal(2, Game.characters[0].level);
		Assert.Equal(40, Game.characters[0].damage);
		Assert.Equal("675", Panel.nextLevelCosts[0].text);
		Assert.Contains("40", Panel.heroDamage[0].text);
	}

	[Fact]
	public void TooFewCoinsChangesNothing()
	{
		StartAt(1, 199);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0");

		Assert.Equal(199, God.coins.Get());
		Assert.Equal(1, Game.characters[0].level);
		Assert.Equal(1, Game.characters[0].damage);
		Assert.Equal("200", Panel.nextLevelCosts[0].text);
		Assert.Equal((Color)new Color32(100, 0, 0, 255), Panel.nextLevelCosts[0].color);

		// Level 442 costs 442^3 * 25 = 2158772200, past an int's range.
		PlayerPrefs.SetInt("level_Player0", 441);
		Restart();
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0");
		Assert.Equal(199, God.coins.Get());
		Assert.Equal(441, Game.characters[0].level);
	}

	[Fact]
	public void HeroesUnlockAtTheirLevelsAndJoinWhenBought()
	{
		StartAt(2, 1000);
		Run("press UIGame.ShowPanelHeroes");
		Assert.False(Panel.heroGameobjects[1].activeSelf);
		Assert.False(Game.characters[1].gameObject.activeSelf);

		Game.levelIncrease();   // the boss of stage 2 falls
		Assert.True(Panel.heroGameobjects[1].activeSelf);
		Assert.False(Panel.heroGameobjects[2].activeSelf);

		Run("press UIHeroes.levelUp 1");
		Assert.Equal(975, God.coins.Get());
		Assert.Equal(1, Game.characters[1].level);
		Assert.Equal(10, Game.characters[1].damage);
		Assert.True(Game.characters[1].gameObject.activeSelf);
	}
}
