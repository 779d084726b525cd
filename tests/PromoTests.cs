using UnityEngine;
using Xunit;

// At start the promo server's banner shows; OK opens its address, both buttons close it; it is not shown again.
public class PromoTests : GameTest
{
	public PromoTests()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
	}

	static bool BannerShown()
	{
		return RenmeTraCrosspromo.Instance.promoPanel.activeSelf;
	}

	[Fact]
	public void TheBannerShowsOnceAndOkOpensItsAddress()
	{
		Run("wait 1");
		Assert.True(BannerShown());
		Run("press RenmeTraCrosspromo.buttonOKClicked");
		Assert.False(BannerShown());
		Assert.Contains("accion=click&id_banner=7", Application.openedURLs[Application.openedURLs.Count - 1]);

		Restart();
		Run("wait 1");
		Assert.False(BannerShown());
	}

	[Fact]
	public void CancelClosesTheBannerAndKeepsItAwayForHours()
	{
		Run("wait 1", "press RenmeTraCrosspromo.buttonCancelClicked");
		Assert.False(BannerShown());
		Restart();
		Run("wait 1");
		Assert.False(BannerShown());
	}
}
