using UnityEngine;
using Xunit;

// The perks shop spends diamonds once and the perk acts; too few diamonds buys nothing.
public class ShopTests : GameTest
{
	// Past the tutorial, holding these diamonds, with the perks panel open.
	void ShopWith(float diamonds)
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		God.diamonds.awardCash(diamonds, true);
		Run("press UIGame.ShowPanelPerks");
	}

	[Fact]
	public void EachPerkTakesItsPriceOnceAndActs()
	{
		ShopWith(2000);
		Run("wait 2");
		string screen = Commands.Screen();
		Assert.Contains("PanelPerks/currencyText: 2K", screen);
		string[] prices = { "150", "500", "200", "100", "300", "400" };
		for (int i = 0; i < 6; i++) {
			Assert.Contains("Perk" + i + "/precio: " + prices[i] + "\n", screen);
		}

		Run("press UIPerks.usePerk 0");
		Assert.Equal(1, Game.collectTimeLevel);
		Assert.Equal(1850, God.diamonds.Get());
		Assert.Contains("PanelPerks/currencyText: 1.8K", Commands.Screen());
		Assert.Contains("Perk0/precio: 300\n", Commands.Screen());

		// The uber chest takes the front; "kill monster" then opens it: one chest, many coins.
		Run("press UIPerks.usePerk 1");
		Enemy chest = Game.enemyPool.enemyPool[0].GetComponent<Enemy>();
		Assert.True(chest.amIUberChest);
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 3", "wait 2");
		Assert.DoesNotContain(chest.gameObject, Game.enemyPool.enemyPool);
		Assert.Equal(1, Game.statsController.chestsKilled);
		Assert.True(God.coins.Get() > 10000);
		Assert.Equal(1250, God.diamonds.Get());

		foreach (Ability a in Game.abilitiesControl.abilities) a.remainingCooldown = 100;
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 2");
		Assert.All(Game.abilitiesControl.abilities, a => Assert.Equal(0, a.remainingCooldown));
		Assert.Equal(1050, God.diamonds.Get());

		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 4");
		Assert.Equal(750, God.diamonds.Get());
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 5", "wait 1");
		Assert.Equal(350, God.diamonds.Get());
		Assert.True(Game.isTripleAtk && Game.isFairyRush);
		Assert.True(Game.effectsController.iconTripleAtk.activeSelf && Game.effectsController.iconFairyRush.activeSelf);
		Assert.EndsWith("Diamonds 350", Commands.Header());

		// Bought again while on, they cost nothing and give nothing.
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 4", "press UIPerks.usePerk 5");
		Assert.Equal(350, God.diamonds.Get());
	}

	[Fact]
	public void TooFewDiamondsBuysNothing()
	{
		ShopWith(99);
		for (int i = 0; i < 6; i++) {
			Run("press UIPerks.usePerk " + i);
		}
		Run("press UIChangeDiamondBox#0.ButtonBuyProduct", "wait 1");

		Assert.Equal(99, God.diamonds.Get());
		Assert.Equal(0, Game.collectTimeLevel);
		Assert.False(Game.isTripleAtk || Game.isFairyRush);
		Assert.DoesNotContain(Game.enemyPool.enemyPool, e => e.GetComponent<Enemy>().amIUberChest);
		Assert.Equal(0, Game.statsController.enemiesKilled);
		Assert.Contains(LocaleManager.getLiteral("_no_diamonds"), Commands.Screen());
	}

	[Fact]
	public void KillMonsterWaitsForTheNextEnemyInRange()
	{
		// At the start no enemy is in range yet: the kill waits for the first one.
		ShopWith(100);
		Assert.Null(Game.enemyPool.giveMeEnemy());
		Run("press UIPerks.usePerk 3");
		Assert.Equal(0, God.diamonds.Get());
		Assert.Equal(0, Game.statsController.enemiesKilled);
		Run("wait 2");
		Assert.Equal(1, Game.statsController.enemiesKilled);
	}
}
