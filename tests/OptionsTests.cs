/*
 * Checks the pause options. Opening them sets timeScale to 0 until they are hidden, and the music
 * and sound crosses survive a restart. The rate and more-from-us buttons each open one address,
 * and shop opens the perks panel. The second test walks the Escape and Menu keys.
 */
using UnityEngine;
using Xunit;

// Options pause, switch music and sound (kept), open addresses, shop and credits; Escape and Menu.
public class OptionsTests : GameTest
{
	static UIPopups Popups { get { return God.instance.ui.uiPopups; } }

	[Fact]
	public void OptionsPauseSwitchSoundOpenAddressesAndAreKept()
	{
		// The count is taken first so that only the two addresses opened here are compared.
		int urls = Application.openedURLs.Count;
		Run("press UIGame.ShowPause");
		Assert.True(Popups.uiOptions.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("press UIOptions.toggleMusic", "press UIOptions.toggleSound", "press UIOptions.rateUsButton",
			"press UIOptions.moreFromUsButton", "press UICredits.ShowCredits", "press UICredits.HideCredits");
		Assert.Equal(urls + 2, Application.openedURLs.Count);
		// Opening and closing the credits leaves the game paused.
		Assert.Equal(0f, Time.timeScale);
		Run("press UIOptions.HideOptions");
		Assert.Equal(1f, Time.timeScale);

		Restart();
		Assert.True(Popups.uiOptions.musicCross.activeSelf && Popups.uiOptions.soundCross.activeSelf);
		Run("press UIGame.ShowPause", "press UIOptions.shop");
		Assert.True(God.instance.ui.uiGlobal.uiGame.panelPerks.activeSelf);
		Assert.False(Popups.uiOptions.gameObject.activeSelf);
	}

	[Fact]
	public void EscapeClosesWhatIsOpenElseAsksToLeaveAndMenuOpensTheOptions()
	{
		Run("key Escape");
		Assert.True(Popups.uiExit.gameObject.activeSelf);
		// The second Escape closes the exit popup; with the heroes panel open, Menu opens no
		// popup.
		Run("key Escape", "press UIGame.ShowPanelHeroes", "key Menu");
		Assert.False(Popups.isPopupActive());
		Run("key Escape");
		Assert.False(God.instance.ui.uiGlobal.uiGame.isPanelOpen() || Popups.isPopupActive());
		Run("key Menu");
		Assert.True(Popups.uiOptions.gameObject.activeSelf);
	}
}
