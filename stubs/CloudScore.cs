// Stand-in for CloudScore, the client of the game's score server: the "server" is this process's memory,
// kept in the file the env CLOUDSCORE_FILE names (one "id<TAB>score" a line, read at start, written on each
// post), so the ranking outlives a restart and players run one after another share it; unset: memory only.
// It keeps the best score of every player id and answers the rankings computed from them.
// Scores sent by the game are the local player's (FB.PlayerId); a friend's come from the friend's own run
// through the file, or a test posts them with PostScore.
// Names come from the Facebook stand-in. Callbacks are called at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;

public class CloudScore
{
	public static readonly CloudScore instance = new CloudScore();

	// Best score per player id, in the order the ids first scored.
	static readonly Dictionary<string, int> best = new Dictionary<string, int>();
	static string file = Environment.GetEnvironmentVariable("CLOUDSCORE_FILE");

	static CloudScore()
	{
		if (file != null && File.Exists(file)) {
			foreach (string line in File.ReadAllLines(file)) {
				string[] idScore = line.Split('\t');
				best[idScore[0]] = int.Parse(idScore[1]);
			}
		}
	}

	// The player's Facebook friends that have scores, highest first, each with scores[0] and rank (1 = top).
	// Built anew on every read.
	// Friends are known only while logged in to Facebook.
	public static List<FBprofile> m_FriendScores {
		get {
			List<FBprofile> list = new List<FBprofile>();
			if (!FB.IsLoggedIn) {
				return list;
			}
			foreach (KeyValuePair<string, int> entry in Ranked()) {
				if (entry.Key != FB.PlayerId && FB.friends.ContainsKey(entry.Key)) {
					FBprofile friend = FBprofile.FBfriend(entry.Key, FB.friends[entry.Key], entry.Value.ToString());
					friend.scores[0] = friend.score;
					friend.rank = list.Count + 1;
					list.Add(friend);
				}
			}
			return list;
		}
	}

	// fbId names the friend whose face enemy was just beaten; nothing here uses it. The game passes no callback.
	public void SendScore(int score, string fbId, int unused, Action<bool, Dictionary<string, object>> callback)
	{
		PostScore(FB.PlayerId, score);
		UnityEngine.Debug.Log("CloudScore: score " + score + " from " + FB.PlayerId);
	}

	public void PostScore(string playerId, int score)
	{
		int old;
		if (!best.TryGetValue(playerId, out old) || score > old) {
			best[playerId] = score;
		}
		if (file != null) {
			File.WriteAllLines(file, best.Select(e => e.Key + "\t" + e.Value));
		}
	}

	public bool TryGetScore(string playerId, out int score)
	{
		return best.TryGetValue(playerId, out score);
	}

	// Forgets every score and the file (for tests).
	public static void Reset()
	{
		best.Clear();
		file = null;
	}

	// count rows of the global ranking from position offset; userPercent is the local player's position
	// as a share of all players (the top "x%" the player is in).
	public void LoadCenterGlobalScores(int count, int offset, Action<bool, Dictionary<string, object>> callback)
	{
		List<KeyValuePair<string, int>> ranked = Ranked();
		ArrayList rows = new ArrayList();
		for (int i = offset; i < ranked.Count && i < offset + count; i++) {
			Dictionary<string, object> user = new Dictionary<string, object>();
			user["id"] = ranked[i].Key;
			user["name"] = FB.NameOf(ranked[i].Key) ?? ranked[i].Key;
			Dictionary<string, object> row = new Dictionary<string, object>();
			row["user"] = user;
			row["score"] = ranked[i].Value.ToString();
			row["rank"] = (i + 1).ToString();
			rows.Add(row);
		}
		int mine;
		best.TryGetValue(FB.PlayerId, out mine);
		int others = ranked.Count(e => e.Key != FB.PlayerId);
		int above = ranked.Count(e => e.Key != FB.PlayerId && e.Value > mine);
		int percent = (int)Math.Ceiling(100.0 * (above + 1) / (others + 1));

		Dictionary<string, object> result = new Dictionary<string, object>();
		result["data"] = rows;
		result["userPercent"] = percent.ToString();
		callback(true, result);
	}

	// Every score, highest first; equal scores keep the order their players first scored.
	static List<KeyValuePair<string, int>> Ranked()
	{
		return best.OrderByDescending(e => e.Value).ToList();
	}
}
