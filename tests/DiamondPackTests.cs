using Xunit;

// Each diamond pack reaches the billing stand-in, which answers unpaid; only a paid purchase awards diamonds.
public class DiamondPackTests : GameTest
{
	[Fact]
	public void EveryPackEndsUnpaidAndGivesNothing()
	{
		Run("wait 1", "press UIGame.ShowPanelPerks");
		Assert.Contains("DiamondPack5/precio: 99.99 €", Commands.Screen());
		float diamonds = God.diamonds.Get();

		for (int i = 0; i < 6; i++) {
			Run("press UIBuyDiamondBox#" + i + ".ButtonBuyProduct");
		}
		Assert.Equal(diamonds, God.diamonds.Get());
	}

	[Fact]
	public void APaidPackAwardsItsDiamondsOnlyOnce()
	{
		Run("press UIGame.ShowPanelPerks");
		InAppAndroid.SucceedNextPurchase();
		Run("press UIBuyDiamondBox#5.ButtonBuyProduct");
		Assert.Equal(InAppsCity.value_tier_6, God.diamonds.Get());
		Assert.Contains("PanelPerks/currencyText: 100K", Commands.Screen());

		// The switch pays one purchase; the next one is unpaid again.
		Run("press UIBuyDiamondBox#0.ButtonBuyProduct");
		Assert.Equal(InAppsCity.value_tier_6, God.diamonds.Get());
	}
}
