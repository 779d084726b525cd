/*
 * Checks the social features with the FB, CloudScore and GameServicesBase classes. They are reset
 * before and after each test and seeded with the friend Ann at 12 points. Find returns the first
 * active component of a type that passes a test, searching EngineLoop.AllGameObjects. The tests
 * cover logging in, asking for, sending and collecting diamonds, the global ranking, adopting a
 * higher server score, the game services shown, and the rival on the social bar changing from Ann
 * to Bob.
 */
using Facebook;
using UnityEngine;
using Xunit;

// Facebook friends and their diamond requests, the global ranking, the game services, the rival.
public class SocialTests : GameTest
{
	public SocialTests()
	{
		FB.Reset();
		CloudScore.Reset();
		GameServicesBase.Reset();
		FB.AddFriend("2001", "Ann");
		CloudScore.instance.PostScore("2001", 12);
	}

	/// <summary>
	/// These classes keep static state, so it is cleared again for the tests that follow.
	/// </summary>
	public override void Dispose()
	{
		FB.Reset();
		CloudScore.Reset();
		base.Dispose();
	}

	static T Find<T>(System.Predicate<T> match) where T : Component
	{
		foreach (GameObject go in EngineLoop.AllGameObjects) {
			T c = go.GetComponent<T>();
			// Inactive objects are skipped, so boxes in closed lists are never matched.
			if (c != null && go.activeInHierarchy && match(c)) return c;
		}
		return null;
	}

	[Fact]
	public void LoginListsFriendsAndTheirDiamondRequestsComeBackAsButtons()
	{
		Run("press UIGame.ShowFriends", "press UIFriends.ButtonLoginFacebok");
		UIBoxFriend ann = Find<UIBoxFriend>(b => b.nombre.text == "Ann");
		Assert.Equal("12", ann.points.text);
		// The player is listed second, below Ann's 12.
		Assert.Equal("2", Find<UIBoxFriend>(b => b.nombre.text == FB.PlayerName).position.text);

		// asking opens Facebook's dialog; back in the game, Ann's ask is listed
		Run("press UIFriends.ButtonFacebookAskForDiamonds", "pause", "resume");
		Assert.False(God.instance.ui.uiPopups.uiFriends.askForDiamondsButton.interactable);
		Assert.True(ann.giveDiamond.gameObject.activeSelf);
		Run("press UIBoxFriend#0.ButtonRequestSendDiamonds");
		Assert.True(ann.collectDiamond.gameObject.activeSelf);
		Run("press UIBoxFriend#0.ButtonRequestReceiveDiamonds");
		// Collecting Ann's gift brings diamonds to 50.
		Assert.Equal(50, God.diamonds.Get());
		Assert.False(ann.collectDiamond.gameObject.activeSelf || ann.giveDiamond.gameObject.activeSelf);
	}

	[Fact]
	public void GlobalRankingAndGameServices()
	{
		CloudScore.instance.PostScore("3001", 120);
		CloudScore.instance.PostScore(FB.PlayerId, 40);
		Run("press UIRankingGlobal.ShowFriends", "press UIRankingGlobal.ButtonLoginFacebok");
		Assert.Equal("1", Find<UIBoxRanking>(b => b.nombre.text == "3001").position.text);
		Assert.Equal("3", Find<UIBoxRanking>(b => b.nombre.text == "Ann").position.text);
		// With scores of 120, 40 and 12 the player is second of three, shown as 67%.
		Assert.Equal("67%", God.instance.ui.uiPopups.uiRanking.myposText.text);

		// closed before its first pause, the ranking leaves the game running
		Run("press UIRankingGlobal.HideFriends", "wait 1");
		Assert.Equal(1f, Time.timeScale);

		// the player's higher score on the server is adopted
		Run("press UIGame.ShowFriends");
		// The player's score of 40 on the server replaces the local one.
		Assert.Equal(40, Game.RankingPoints);

		// The leaderboard is pressed twice but appears once in the expected list.
		Run("press UIHeader.rankingGoogle", "press UIHeader.rankingGoogle", "press UIHeader.achivementsGoogle");
		Assert.Equal(new[] { "leaderboard YOUR_LEADERBOARD_ID", "achievements" }, GameServicesBase.shown);
	}

	[Fact]
	public void AFriendAheadComesAsTheRivalAndTheBarMovesOnWhenItIsBeaten()
	{
		FB.AddFriend("2002", "Bob");
		CloudScore.instance.PostScore("2002", 30);
		Run("press UIGame.ShowFriends", "press UIFriends.ButtonLoginFacebok", "press UIFriends.HideFriends");
		PlayerPrefs.SetInt("tutorialState", 23);
		PlayerPrefs.SetInt("level", 5);
		// 10 points is below Ann's 12 and Bob's 30, so Ann is the first rival.
		PlayerPrefs.SetFloat("RankingPoints", 10);
		Restart();
		God.coins.awardCash(1e15f, false);
		Run("press UIGame.ShowPanelHeroes");
		// The coins and 100 levels for hero 0 make the taps strong enough; both tap loops stop
		// after 300 taps.
		for (int i = 0; i < 100; i++) Run("press UIHeroes.levelUp 0");
		Run("press UIGame.HidePanel");

		Enemy face = null;
		for (int i = 0; i < 300 && face == null; i++) {
			Run("tap");
			face = Find<Enemy>(e => e.faceProfile != null);
		}
		Assert.Equal("Ann", face.faceProfile.name);
		Assert.Equal("Ann" + LocaleManager.getLiteral("_in"), Game.uiBarraSocial.nameSliders.text);
		// Tapping goes on until Ann's face enemy loses its profile, after which the bar names Bob.
		for (int i = 0; i < 300 && face.faceProfile != null; i++) Run("tap");
		Assert.Equal("Bob" + LocaleManager.getLiteral("_in"), Game.uiBarraSocial.nameSliders.text);
	}
}
