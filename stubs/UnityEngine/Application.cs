// Stand-in for Unity's Application, SystemLanguage, NetworkReachability, Resources/TextAsset and
// the inspector attributes. OpenURL opens no browser: it prints the address and keeps it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		/// <summary>
		/// Only twelve languages and Unknown are listed, with Unity's numbers. FromCulture maps
		/// every other culture to Unknown, while Unity names about forty languages.
		/// </summary>
		Arabic = 1, Catalan = 5, Chinese = 6, English = 10, French = 14, German = 15, Italian = 21,
		Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, Unknown = 42
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static SystemLanguage systemLanguage { get; set; } = FromCulture(CultureInfo.CurrentUICulture);
		/// <summary>
		/// Always ReachableViaLocalAreaNetwork, while Unity reports the device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
			openedURLs.Add(url);
		}

		/// <summary>
		/// Only prints a line, while Unity closes the running player.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }

		static SystemLanguage FromCulture(CultureInfo c)
		{
			switch (c.TwoLetterISOLanguageName) {
			case "ar": return SystemLanguage.Arabic;
			case "ca": return SystemLanguage.Catalan;
			case "zh": return SystemLanguage.Chinese;
			case "en": return SystemLanguage.English;
			case "fr": return SystemLanguage.French;
			case "de": return SystemLanguage.German;
			case "it": return SystemLanguage.Italian;
			case "ja": return SystemLanguage.Japanese;
			case "ko": return SystemLanguage.Korean;
			case "pt": return SystemLanguage.Portuguese;
			case "ru": return SystemLanguage.Russian;
			case "es": return SystemLanguage.Spanish;
			default: return SystemLanguage.Unknown;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		// Resources/<path>.* beside the Game assembly, as a TextAsset; null if missing.
		public static Object Load(string path)
		{
			string baseDir = Path.GetDirectoryName(typeof(EngineLoop).Assembly.Location);
			string dir = Path.Combine(baseDir, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
			if (files.Length == 0) return null;
			TextAsset asset = new TextAsset(File.ReadAllText(files[0]));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
