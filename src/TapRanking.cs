using System.Collections.Generic;

/// <summary>
/// The race against the Facebook friends' scores: the next friend to overtake and the player's
/// place among them. Friend scores come from CloudScore.m_FriendScores (highest first).
/// </summary>
public class TapRanking {

	public static readonly TapRanking instance = new TapRanking();

	// The rival whose face enemy was beaten is passed only when its level ends and adds the points;
	// until the points change, NextRival looks past its score.
	private int overtakenScore;
	private float pointsWhenOvertaken = -1;

	/// <summary>
	/// The player's position among the friends: friends with as many points or more are above.
	/// </summary>
	public int myPosition {
		get {
			int points = (int)GameController.instance.RankingPoints;
			int position = 1;
			foreach (FBprofile f in CloudScore.m_FriendScores) {
				if (int.Parse(f.scores[0]) >= points) {
					position++;
				}
			}
			return position;
		}
	}

	/// <summary>
	/// The friend with the lowest score above the player's ranking points, or null.
	/// </summary>
	public FBprofile NextRival() {
		float above = GameController.instance.RankingPoints;
		if (above == pointsWhenOvertaken && overtakenScore > above) {
			above = overtakenScore;
		}
		FBprofile rival = null;
		foreach (FBprofile f in CloudScore.m_FriendScores) {
			if (int.Parse(f.score) > above) {
				rival = f;
			}
		}
		return rival;
	}

	/// <summary>
	/// The rival's face enemy died: the social bar moves on to the next rival.
	/// </summary>
	public void OvertakeRival() {
		FBprofile rival = NextRival();
		if (rival != null) {
			overtakenScore = int.Parse(rival.score);
			pointsWhenOvertaken = GameController.instance.RankingPoints;
		}
		GameController.instance.uiBarraSocial.overtaken();
	}
}
