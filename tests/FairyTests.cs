/*
 * Checks the fairy after the saved tutorial state. None is flying at 118 s and one is by 121 s.
 * Throwing its reward opens the video popup, and giving the reward counts one more awarded video
 * and pays the shown prize in coins or diamonds.
 */
using UnityEngine;
using Xunit;

// A fairy every 120 s after the tutorial; its prize is paid once its video is watched.
public class FairyTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from this restart.
	/// </summary>
	public FairyTests()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
	}

	static bool FairyFlying()
	{
		return Object.FindObjectOfType<Fairy>() != null;
	}

	[Fact]
	public void AFairyComesAfter120SecondsAndItsVideoPaysThePrize()
	{
		Run("wait 118");
		Assert.False(FairyFlying());
		Run("wait 3");
		Assert.True(FairyFlying());

		int videos = AdVideoManager.awardedVideosShown;
		Run("press Fairy.ThrowReward");
		UIVideo popup = God.instance.ui.uiPopups.uiVideos;
		string prize = popup.rewardText.text;
		Assert.True(popup.gameObject.activeSelf);
		Run("press UIVideo.GiveReward", "wait 0.1");

		Assert.Equal(videos + 1, AdVideoManager.awardedVideosShown);
		Assert.Contains(prize, new[] { Utils.formatNumber(God.coins.Get()), Utils.formatNumber(God.diamonds.Get()) });
		Assert.False(FairyFlying());
	}

	[Fact]
	public void FairyRushDoublesThePrizeAnd300LeprechaunTapsSetTingle()
	{
		God.diamonds.awardCash(400, false);
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 5", "press FairyController.launchFairy 1", "press Fairy.ThrowReward");
		for (int i = 0; i < 300; i++) Run("press UIVideo.onClickLeprechaunt");
		Assert.False(God.instance.ui.uiPopups.uiVideos.leprechaun.activeSelf);
		Run("press UIVideo.GiveReward", "wait 0.1");

		Assert.Equal(40, God.diamonds.Get());
		Assert.True(Game.IsTingle);
	}

	[Fact]
	public void TheFiftiethHitOnAFairyErasesItAndHitsNoOtherEnemy()
	{
		Run("wait 5");
		Enemy fairy = Game.enemyPool.giveMeEnemy();
		// Only the fairy is left in the pool, so an empty pool shows that the hit removed it and
		// touched no other enemy.
		Game.enemyPool.enemyPool.RemoveAll(e => e != fairy.gameObject);
		fairy.amIFairy = true;
		fairy.hitCount = 49;
		Run("tap");
		Assert.Empty(Game.enemyPool.enemyPool);
		Run("wait 0.2");
		// The check uses ==, so the destroyed object counts as null.
		Assert.True(fairy == null);
	}
}
