// Stand-in for GameServicesBase, the game-services plugin (Google Play Games: sign-in, leaderboards,
// achievements). Sign-in always succeeds; it keeps what it is told and prints it.
using System.Collections.Generic;
using UnityEngine;

public static class GameServicesBase
{
	static bool signedIn;

	// Best score sent to each leaderboard id.
	public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	// Achievement ids unlocked, in order.
	public static readonly List<string> achievements = new List<string>();
	// Screens asked for: "leaderboard <id>" or "achievements".
	public static readonly List<string> shown = new List<string>();

	public static void signInGames()
	{
		signedIn = true;
		Debug.Log("GameServices: signed in");
	}

	public static bool isLoggedGames()
	{
		return signedIn;
	}

	public static void showLeaderBoard(string id)
	{
		shown.Add("leaderboard " + id);
		Debug.Log("GameServices: show leaderboard " + id);
	}

	public static void showAchievements()
	{
		shown.Add("achievements");
		Debug.Log("GameServices: show achievements");
	}

	public static void setAchievement(string id)
	{
		if (!achievements.Contains(id)) {
			achievements.Add(id);
		}
		Debug.Log("GameServices: achievement " + id);
	}

	public static void sendScore(int score, string boardId)
	{
		int old;
		if (!scores.TryGetValue(boardId, out old) || score > old) {
			scores[boardId] = score;
		}
		Debug.Log("GameServices: score " + score + " to " + boardId);
	}

	// Signs out and forgets everything (for tests).
	public static void Reset()
	{
		signedIn = false;
		scores.Clear();
		achievements.Clear();
		shown.Clear();
	}
}
