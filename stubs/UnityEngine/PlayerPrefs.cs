// Stand-in for Unity's PlayerPrefs: a typed key/value store kept in a text file (FilePath),
// one entry a line: type, key and value separated by tabs (escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store = new Dictionary<string, object>();
		static string filePath;

		// Setting it loads that file (an empty store if it is missing); null keeps the store in memory only.
		public static string FilePath {
			get { return filePath; }
			set {
				filePath = value;
				// Setting the path throws away any values not yet saved; Unity's PlayerPrefs has
				// no such property.
				store = new Dictionary<string, object>();
				if (value == null || !File.Exists(value)) return;
				foreach (string line in File.ReadAllLines(value, Encoding.UTF8)) {
					string[] p = line.Split('\t');
					string key = Unescape(p[1]), v = Unescape(p[2]);
					if (p[0] == "i") store[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[0] == "f") store[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else store[key] = v;
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value ?? ""; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteAll() { store.Clear(); }

		/// <summary>
		/// With a null FilePath nothing is written and values live only in memory, unlike Unity,
		/// which always has a platform store to save to.
		/// </summary>
		public static void Save()
		{
			if (filePath == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in store) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
					: Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
		}

		// Backslash and control characters (tab, newline) are written as \\ and \uXXXX.
		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in s) {
				if (c == '\\') sb.Append("\\\\");
				else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length && s[i + 1] == 'u' && i + 5 < s.Length) {
					sb.Append((char)int.Parse(s.Substring(i + 2, 4), NumberStyles.HexNumber));
					i += 5;
				} else if (s[i] == '\\' && i + 1 < s.Length) {
					sb.Append(s[++i]);
				} else {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
	}
}
