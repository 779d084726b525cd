using UnityEngine;
using Xunit;

// On a fresh save each step shows its text and moves on when the player does what it asks.
// Only the end is saved: a restart mid-tutorial starts over.
public class TutorialTests : GameTest
{
	// Taps until the step's wall is in front, checks the step's text, then does what it asks.
	static void Step(int wall, string text, params string[] commands)
	{
		for (int i = 0; i < 3000; i++) {
			Enemy e = Game.enemyPool.giveMeEnemy();
			if (e != null && e.amIWall && e.wallNum == wall) break;
			Run("tap");
		}
		Run("wait 0.5");
		Shows(text);
		Run(commands);
	}

	static void Shows(string text)
	{
		Assert.Contains(LocaleManager.getLiteral(text).Replace("\n", "\\n"), Commands.Screen());
	}

	[Fact]
	public void AFreshSaveWalksTheWholeTutorialAndARestartKeepsItsEnd()
	{
		Step(2, "tutorial_0_2", "press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0");
		Step(4, "tutorial_1_0", "press UIGame.ShowPanelHeroes", "press UIHeroes.levelUpAbility 0");
		Step(6, "tutorial_2_0", "press UIGame.ShowPanelMercenarios", "press UIMercenary.levelUp 0");
		Step(8, "tutorial_3_0", "press UIHeader.collectCoins");
		Step(10, "tutorial_3_1", "press UIGame.ShowPanelPerks");
		Shows("tutorial_3_2");
		Assert.Equal(150f, God.diamonds.Get());
		// Every enemy but wall 10 is set back out of reach: the kill perk takes the wall, and the step after it waits for the next.
		GameObject wall = Game.enemyPool.giveMeEnemy().gameObject;
		foreach (GameObject go in Game.enemyPool.enemyPool) {
			if (go != wall) go.transform.position += new Vector3(0, 0, 2 * Game.enemyPool.attackDistance);
		}
		Run("press UIPerks.usePerk 3");
		Assert.Equal(14, Game.tutorialController.tutorialState);
		Assert.Equal(50f, God.diamonds.Get());
		Step(13, "tutorial_5_0", "press Fairy.ThrowReward", "press UIVideo.HideVideo");
		Step(20, "tutorial_6_0", "tap 30");

		Assert.Equal(23, Game.tutorialController.tutorialState);
		Restart();
		Assert.Equal(23, Game.tutorialController.tutorialState);
		Assert.True(System.Array.TrueForAll(Game.tutorialController.panelButtons, b => b.activeSelf));
	}

	[Fact]
	public void ARestartMidTutorialStartsOverKeepingTheSoundOptions()
	{
		Step(2, "tutorial_0_2", "press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0", "press UIGame.ShowPause", "press UIOptions.toggleMusic");
		Assert.Equal(5, Game.tutorialController.tutorialState);

		Restart();
		Assert.Equal(0, Game.tutorialController.tutorialState);
		Assert.Equal(1, Game.characters[0].level);
		Assert.Equal(0f, God.coins.Get());
		Assert.True(God.instance.ui.uiPopups.uiOptions.musicCross.activeSelf);
	}

	[Fact]
	public void OutrunCoolingDownInTheTutorialIsLockedAndShowsItsCooldown()
	{
		Step(2, "tutorial_0_2", "press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 0");
		Step(4, "tutorial_1_0", "press UIGame.ShowPanelHeroes", "press UIHeroes.levelUpAbility 0", "wait 1.1", "press UISkills.goOutrun", "wait 12");
		UISkills bar = Game.abilitiesControl.skillsUi;
		Assert.False(Game.abilitiesControl.abilities[0].isActive);
		Assert.False(bar.buttonsSkills[0].interactable);
		Assert.Contains("infoButtons[0]: 04:5", Commands.Screen());
	}
}
