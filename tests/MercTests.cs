using UnityEngine;
using Xunit;

// Mercenaries are hired and levelled with coins, attack on their own, and their unlocks
// (Data/MercUnlocks) apply at their levels; a restart keeps them, a prestige hides them.
public class MercTests : GameTest
{
	public MercTests()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
	}

	static Mercenary Merc(int i)
	{
		return Game.mercenaryControl.mercenaries[i].GetComponent<Mercenary>();
	}

	// Levels merc i (0-based) up to level through the panel's button, paying each level's cost.
	static void LevelTo(int i, int level)
	{
		while (Merc(i).levelMerc < level) {
			God.coins.awardCash((float)Game.playerProgression.getNextLevelMercCost(Merc(i).levelMerc + 1, i + 1), false);
			Run("press UIMercenary.levelUp " + i);
		}
	}

	[Fact]
	public void HiredMercsAttackOnTheirOwnAndShowTheirInfo()
	{
		God.coins.awardCash(4 + 16 + 16, false);
		Run("press UIGame.ShowPanelMercenarios", "press UIMercenary.levelUp 0", "press UIMercenary.levelUp 0", "press UIMercenary.levelUp 1");
		Assert.Equal(0f, God.coins.Get());
		Assert.Equal(2, Merc(0).levelMerc);
		Assert.Equal(1, Merc(1).levelMerc);
		Assert.True(Merc(0).gameObject.activeSelf && Merc(1).gameObject.activeSelf);
		Assert.Contains("mercLevels[0]: " + LocaleManager.getLiteral("_lvl") + " 2", Commands.Screen());

		Run("wait 3");
		Enemy enemy = Game.enemyPool.giveMeEnemy();
		double hp = enemy.Hp;
		Run("wait 3");
		Assert.True(enemy.Hp < hp);

		Run("press UIMercenary.openPopupInfoMerc 1");
		Assert.Contains("PopupMercInfo/titleMerc: Slinger", Commands.Screen());
	}

	[Fact]
	public void TooFewCoinsHiresNobody()
	{
		God.coins.awardCash(3, false);
		Run("press UIGame.ShowPanelMercenarios", "press UIMercenary.levelUp 0");
		Assert.Equal(3f, God.coins.Get());
		Assert.Equal(0, Merc(0).levelMerc);
		Assert.False(Merc(0).gameObject.activeSelf);
	}

	[Fact]
	public void UnlocksApplyToTheirOwnMercAtTheirLevels()
	{
		Run("press UIGame.ShowPanelMercenarios");
		LevelTo(0, 9);
		LevelTo(1, 1);
		Assert.Equal(100f, Merc(0).totalDamageModifier);

		// Merc 1's rows: +50% damage at 10, +10% attack speed at 25.
		LevelTo(0, 25);
		Assert.Equal(150f, Merc(0).totalDamageModifier);
		Assert.Equal(110f, Merc(0).attackSpeedModifier);
		Assert.Equal(100f, Merc(1).totalDamageModifier);
		UIMercenary panel = Object.FindObjectOfType<UIMercenary>();
		Assert.True(panel.animsUnlocks1[1].gameObject.activeSelf);
		Assert.False(panel.animsUnlocks1[2].gameObject.activeSelf);
		Assert.False(panel.animsUnlocks2[0].gameObject.activeSelf);

		// The last merc reads its own slot too.
		LevelTo(9, 10);
		Assert.Equal(150f, Merc(9).totalDamageModifier);
	}

	[Fact]
	public void RestartKeepsEachMercsLevelDamageAndUnlocks()
	{
		Run("press UIGame.ShowPanelMercenarios");
		LevelTo(0, 10);
		LevelTo(1, 2);

		Restart();
		Assert.Equal(10, Merc(0).levelMerc);
		Assert.Equal(2, Merc(1).levelMerc);
		Assert.Equal(500d, Merc(0).damage);
		Assert.Equal(80d, Merc(1).damage);
		Assert.Equal(150f, Merc(0).totalDamageModifier);
		Assert.Equal(100f, Merc(1).totalDamageModifier);
		Assert.True(Merc(1).gameObject.activeSelf);
		Assert.False(Merc(2).gameObject.activeSelf);
	}

	[Fact]
	public void AfterAPrestigeNoHiddenMercAttacks()
	{
		// Merc 4 gets its double hit at level 200; the next level starts it.
		Run("press UIGame.ShowPanelMercenarios");
		LevelTo(0, 1);
		LevelTo(3, 201);
		Assert.True(Merc(3).hasDoubleHit);

		Run("press UIPrestige.ShowPrestige", "press UIPrestige.doPrestige");
		Assert.Equal(0, Merc(3).levelMerc);
		Merc(0).animMercenary.Play("idle");
		Merc(3).animMercenary.Play("idle");
		Run("wait 5");
		Assert.False(Merc(0).animMercenary.GetCurrentAnimatorStateInfo(0).IsName("strike"));
		Assert.False(Merc(3).animMercenary.GetCurrentAnimatorStateInfo(0).IsName("strike"));
		Assert.False(Merc(3).gameObject.activeSelf);
	}
}
