using Xunit;

// Job 2: taps hit the closest enemy; a kill drops coins that reach the balance; taps and kills are counted.
public class CombatTests : GameTest
{
	[Fact]
	public void TapsKillTheFirstEnemyAndItsCoinsReachTheBalance()
	{
		Run("tap 40", "wait 5");

		Assert.Equal(40, Game.statsController.tapCount);
		Assert.True(Game.statsController.enemiesKilled > 0);
		Assert.True(Game.statsController.damageDone > 0);
		Assert.True(God.coins.Get() > 0);
	}
}
