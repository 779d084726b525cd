// Stand-in for Unity's WWW and WWWForm. There is no network: a request is answered when the next
// frame runs, by the stand-in server registered in StandInServers for the url's host name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class StandInServers
	{
		static readonly Dictionary<string, Func<string, Dictionary<string, string>, string>> servers =
			new Dictionary<string, Func<string, Dictionary<string, string>, string>>(StringComparer.OrdinalIgnoreCase);

		// answer(url, form fields or null) gives the body, or null for a 404.
		public static void Register(string host, Func<string, Dictionary<string, string>, string> answer)
		{
			servers[host] = answer;
		}

		internal static Func<string, Dictionary<string, string>, string> Find(string host)
		{
			Func<string, Dictionary<string, string>, string> f;
			return servers.TryGetValue(host, out f) ? f : null;
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	public class WWW : IDisposable
	{
		readonly Dictionary<string, string> form;
		readonly string url;
		public string error { get; private set; }
		public string text { get; private set; }
		public Texture2D texture { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			this.form = form == null ? null : new Dictionary<string, string>(form.fields);
			EngineLoop.pendingRequests.Add(this);
		}

		internal void Answer()
		{
			string host = null;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri)) host = uri.Host;
			Func<string, Dictionary<string, string>, string> server = host == null ? null : StandInServers.Find(host);
			string body = null;
			if (server == null) {
				error = "Could not resolve host: " + host;
			} else {
				try {
					body = server(url, form);
					if (body == null) error = "404 Not Found";
				} catch (Exception e) {
					EngineLoop.LogException(e);
					error = "500 Internal Server Error";
				}
			}
			text = body ?? "";
			if (body != null) texture = new Texture2D(1, 1);
			isDone = true;
		}

		public void Dispose() { }
	}
}
