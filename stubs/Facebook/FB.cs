// Stand-in for the Facebook SDK for Unity 6.x (namespace Facebook: FB, FBResult, HttpMethod, FacebookDelegate).
// There is no Facebook here: login succeeds as one local player (FB.PlayerId / FB.PlayerName, from the env
// FB_USER_ID / FB_USER_NAME or "1000" / "Player"), whose friends come from the env FB_FRIENDS=id:name,id:name
// (none if unset) and those a test adds (FB.AddFriend).
// App requests are kept and come back: a request sent to friend X with data T is listed by /me/apprequests
// as a request from X with data T. Graph calls answer JSON in the Graph API's shapes, computed from what is held.
// Every callback is called at once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET, POST, DELETE }

	public class FBResult
	{
		public string Text;
		public string Error;

		public FBResult(string text, string error = null)
		{
			Text = text;
			Error = error;
		}
	}

	public static class FB
	{
		public static string PlayerId = Environment.GetEnvironmentVariable("FB_USER_ID") ?? "1000";
		public static string PlayerName = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "Player";

		public static bool IsLoggedIn { get; private set; }

		// The player's friends, id -> name, in the order they were added.
		internal static readonly Dictionary<string, string> friends = new Dictionary<string, string>();

		// A request waiting for the player: it comes "from" the friend it was sent to.
		class Request
		{
			public string id, fromId, data;
		}
		static readonly List<Request> requests = new List<Request>();
		static int lastId;

		static FB()
		{
			// Profile pictures (https://graph.facebook.com/<id>/picture...) load as blank textures.
			StandInServers.Register("graph.facebook.com", (url, form) => string.Empty);
			foreach (string friend in (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				string[] idName = friend.Split(':', 2);
				AddFriend(idName[0], idName[1]);
			}
		}

		public static void AddFriend(string id, string name)
		{
			friends[id] = name;
		}

		// Logs out and forgets friends and requests (for tests).
		public static void Reset()
		{
			IsLoggedIn = false;
			friends.Clear();
			requests.Clear();
		}

		// The name of a player known here: the local player or a friend; null for anyone else.
		public static string NameOf(string id)
		{
			if (id == PlayerId) {
				return PlayerName;
			}
			string name;
			return friends.TryGetValue(id, out name) ? name : null;
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			IsLoggedIn = true;
			Debug.Log("Facebook login as " + PlayerId + " (" + PlayerName + "), scope " + scope);
			Answer(callback, new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", PlayerId } });
		}

		public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
			string picture, string mediaSource, string actionName, string actionLink, string reference,
			Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			Debug.Log("Facebook feed: " + linkName + " - " + linkCaption + " " + link);
			Answer(callback, new Dictionary<string, object> { { "id", PlayerId + "_" + (++lastId) } });
		}

		// to == null stands for the friend picker: the first maxRecipients friends are picked; with nobody
		// to pick the dialog ends cancelled.
		public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate callback)
		{
			List<string> ids = to != null ? new List<string>(to) : new List<string>(friends.Keys);
			if (maxRecipients.HasValue && ids.Count > maxRecipients.Value) {
				ids.RemoveRange(maxRecipients.Value, ids.Count - maxRecipients.Value);
			}
			if (ids.Count == 0) {
				Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
				return;
			}
			string requestId = (++lastId).ToString();
			foreach (string id in ids) {
				requests.Add(new Request { id = requestId + "_" + id, fromId = id, data = data });
			}
			Debug.Log("Facebook app request \"" + title + "\" (" + data + ") to " + string.Join(",", ids));
			Answer(callback, new Dictionary<string, object> { { "request", requestId }, { "to", ids } });
		}

		// Graph API calls: GET /me, /me/friends, /me/apprequests; DELETE /<request id>.
		public static void API(string query, HttpMethod method, FacebookDelegate callback)
		{
			if (method == HttpMethod.DELETE) {
				int found = requests.FindIndex(r => "/" + r.id == query);
				if (found < 0) {
					callback(new FBResult(null, "(#100) Unknown object " + query));
					return;
				}
				requests.RemoveAt(found);
				Answer(callback, new Dictionary<string, object> { { "success", true } });
				return;
			}
			List<object> rows = new List<object>();
			switch (query) {
			case "/me":
				Answer(callback, User(PlayerId));
				return;
			case "/me/friends":
				foreach (string id in friends.Keys) {
					rows.Add(User(id));
				}
				Answer(callback, new Dictionary<string, object> { { "data", rows } });
				return;
			case "/me/apprequests":
				foreach (Request r in requests) {
					rows.Add(new Dictionary<string, object> { { "id", r.id }, { "from", User(r.fromId) }, { "data", r.data } });
				}
				Answer(callback, new Dictionary<string, object> { { "data", rows } });
				return;
			}
			callback(new FBResult(null, "(#803) Unknown path " + query));
		}

		static Dictionary<string, object> User(string id)
		{
			return new Dictionary<string, object> { { "id", id }, { "name", NameOf(id) ?? id } };
		}

		static void Answer(FacebookDelegate callback, Dictionary<string, object> body)
		{
			callback(new FBResult(JsonSerializer.Serialize(body)));
		}
	}
}
