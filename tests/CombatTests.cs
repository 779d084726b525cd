using Xunit;

// Taps hit the closest enemy, damage numbers (crits too) show; a kill drops coins that reach the
// header; taps and kills are counted.
public class CombatTests : GameTest
{
	[Fact]
	public void TapsKillTheFirstEnemyAndItsCoinsReachTheHeader()
	{
		Run("tap 40");
		Assert.Contains("NumberEnemy/numberText: ", Commands.Screen());
		Run("wait 5");

		Assert.Equal(40, Game.statsController.tapCount);
		Assert.True(Game.statsController.enemiesKilled > 0);
		Assert.True(Game.statsController.damageDone > 0);
		Assert.True(God.coins.Get() > 0);
		Assert.Contains("Coins " + NumberConvertor.formatNumber(God.coins.Get()) + " ", Commands.Header());
	}

	[Fact]
	public void ATapWithNoEnemyInReachIsCountedButHitsNothing()
	{
		Assert.Null(Game.enemyPool.giveMeEnemy());
		Run("tap");
		Assert.Equal(1, Game.statsController.tapCount);
		Assert.Equal(0, Game.statsController.damageDone);
	}

	[Fact]
	public void ACriticalHitShowsTheCritNumber()
	{
		Game.characters[0].criticalChance = 100;
		Run("tap 40");
		Assert.True(Game.statsController.criticalHits > 0);
		Assert.Contains("NumberCrit/numberText: ", Commands.Screen());
	}
}
