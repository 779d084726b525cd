/*
 * Checks the six skills through the heroes panel and the skill buttons, on games started by
 * StartAt. Use is the shared check. It reads a figure, presses a skill button and expects the
 * skill active, the _active title and the figure changed. After the skill's duration it expects
 * the figure restored (unless comesBack is false), the _cooldown title, and a second press that
 * does nothing. Other tests check that Wipes undoes only its own speed-up, that a skill needs a
 * level, the coins and a hired hero, and that the cooldown is kept across restarts through the
 * saved Ab_lasttime_0 time.
 */
using System;
using UnityEngine;
using Xunit;

// Skills are levelled from the heroes panel; each skill button starts its skill only when it is
// available; it acts for its duration, its bonus is then removed, and it cools down.
public class SkillTests : SavedGameTest
{
	static AbilitiesController Skills {
		get { return Game.abilitiesControl; }
	}

	/// <summary>
	/// The capitalised localized text matches the button titles.
	/// </summary>
	static string Literal(string key)
	{
		return LocaleTextReplacer.textFormater(LocaleManager.getLiteral(key), LocaleTextReplacer.TextFormat.Capitalize);
	}

	// Presses the skill's button, sees the figure change while it runs, and back (if it comes back) after its duration.
	static void Use(string button, int slot, Func<double> figure, bool comesBack = true)
	{
		Ability a = Skills.abilities[slot];
		UISkills bar = Skills.skillsUi;
		double before = figure();
		Assert.True(bar.buttonsSkills[slot].interactable);
		// The wait lets the press take effect before the checks.
		Run("press UISkills." + button, "wait 1.5");
		Assert.True(a.isActive);
		Assert.Equal(Literal("_active"), bar.titleButtons[slot].text);
		Assert.NotEqual(before, figure());

		Run("wait " + a.duration);
		Assert.False(a.isActive);
		if (comesBack) Assert.Equal(before, figure());
		Assert.Equal(Literal("_cooldown"), bar.titleButtons[slot].text);
		// A press during the cooldown must not start the skill again.
		Run("press UISkills." + button, "wait 1.1");
		Assert.False(a.isActive);
	}

	[Fact]
	public void EachSkillStartsActsEndsAndCoolsDown()
	{
		StartAt(80, 100000);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 1", "press UIHeroes.levelUp 2", "press UIMercenary.levelUp 0");
		// Levelling each of skills 0 to 5 once gives every skill level 1.
		for (int i = 0; i < 6; i++) Run("press UIHeroes.levelUpAbility " + i);
		Assert.All(Skills.abilities, a => Assert.Equal(1, a.level));
		Run("press UIGame.ShowPanelHeroes", "wait 1.1");
		PlayerController hero = Game.characters[0];
		Mercenary merc = Game.mercenaryControl.mercenaries[0].GetComponent<Mercenary>();

		Use("goOutrun", 0, () => Game.enemyPool.attackDistance);
		Assert.True(hero.gameObject.activeSelf);
		// The black hole's coins are kept, so the figure is not expected back.
		Use("goBlackHole", 1, () => God.coins.Get(), false);
		Use("goMercs", 2, () => merc.attackSpeedModifier);
		Use("goBighits", 3, () => hero.totalDamagePercentage);
		Use("goFlashback", 4, () => Game.worldGenerator.coinMultiplier);
		Use("goMetamorph", 5, () => hero.criticalChance);
	}

	[Fact]
	public void WipesSlowsBackOnlyTheMercsItSpedUpAndEachLevelAddsSpeed()
	{
		StartAt(80, 100000);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUp 1", "press UIMercenary.levelUp 0");
		Run("press UIHeroes.levelUpAbility 2", "press UIHeroes.levelUpAbility 2", "wait 1.1");
		Mercenary squire = Game.mercenaryControl.mercenaries[0].GetComponent<Mercenary>();
		Mercenary hiredDuring = Game.mercenaryControl.mercenaries[1].GetComponent<Mercenary>();
		// Both speeds are taken before the skill, so each can be compared after it ends.
		float speed = squire.attackSpeedModifier, own = hiredDuring.attackSpeedModifier;

		Run("press UISkills.goMercs", "wait 1.5");
		float atLevel2 = squire.attackSpeedModifier - speed;
		// Mercenary 1 is hired while Wipes runs, so when the skill ends its speed must stay its
		// own and not be lowered.
		Run("press UIMercenary.levelUp 1", "wait " + Skills.abilities[2].duration);
		Assert.Equal(speed, squire.attackSpeedModifier);
		Assert.Equal(own, hiredDuring.attackSpeedModifier);

		Run("press UIHeroes.levelUpAbility 2");
		// endCooldowns lets the skill, now a level higher, start at once.
		Skills.endCooldowns();
		Run("wait 1.1", "press UISkills.goMercs", "wait 1.5");
		Assert.True(squire.attackSpeedModifier - speed > atLevel2);
	}

	[Fact]
	public void SkillStartsOnlyWhenLevelledPaidAndItsHeroHired()
	{
		StartAt(80, 500);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUpAbility 5");
		Assert.Equal(0, Skills.abilities[5].level);   // Metamorph costs 1800
		Assert.Equal(500, God.coins.Get());
		Run("press UIHeroes.levelUpAbility 2", "wait 1.1");
		Assert.Equal(1, Skills.abilities[2].level);   // Wipes costs 450, but the archer is not hired
		// 500 - 450 = 50 coins left after levelling Wipes.
		Assert.Equal(50, God.coins.Get());

		float crit = Game.characters[0].criticalChance;
		// Metamorph has no level and Wipes' hero is not hired, so neither press starts a skill.
		Run("press UISkills.goMetamorph", "press UISkills.goMercs", "wait 1.1");
		Assert.False(Skills.isAbilityActive());
		Assert.Equal(crit, Game.characters[0].criticalChance);
		Assert.False(Skills.skillsUi.buttonsSkills[2].interactable);
	}

	[Fact]
	public void CooldownRunsOnTheClockAcrossRestarts()
	{
		StartAt(1, 100);
		Run("press UIGame.ShowPanelHeroes", "press UIHeroes.levelUpAbility 0", "wait 1.1", "press UISkills.goOutrun", "wait 12");
		Assert.False(Skills.abilities[0].isActive);

		Restart();
		Assert.False(Skills.abilities[0].isAvailable);
		// The info text shows the remaining cooldown, starting with 04:.
		Assert.StartsWith("04:", Skills.skillsUi.infoButtons[0].text);
		Run("press UISkills.goOutrun");
		Assert.False(Skills.abilities[0].isActive);

		// Saving the last use as one full cooldown ago makes the skill available after the next
		// restart.
		God.gameStates.SaveState("Ab_lasttime_0", DateTime.Now.AddSeconds(-Skills.abilities[0].cooldown));
		Restart();
		Assert.True(Skills.abilities[0].isAvailable);
		Run("press UISkills.goOutrun");
		Assert.True(Skills.abilities[0].isActive);
	}
}
