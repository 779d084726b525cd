// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject, answered by a plain Android device
// (AndroidDevice): the UnityPlayer activity that keeps reminders, and java.util.Locale from the
// process culture.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class AndroidDevice
	{
		public class Notification
		{
			public string title, text, id;
			public int seconds;
		}

		// Reminders set through the activity; a new one with the same id replaces the old one.
		public static readonly List<Notification> notifications = new List<Notification>();
		public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
	}

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

		/// <summary>
		/// Only createNotification on the activity, and getLanguage or getCountry on a Locale, are
		/// answered here. Any other method throws here, while Unity passes every call through to
		/// the real Java object.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "com.unity3d.player.UnityPlayerActivity" && methodName == "createNotification") {
				AndroidDevice.Notification n = new AndroidDevice.Notification {
					title = (string)args[0], text = (string)args[1], seconds = Convert.ToInt32(args[2]), id = (string)args[3]
				};
				AndroidDevice.notifications.RemoveAll(x => x.id == n.id);
				AndroidDevice.notifications.Add(n);
				Console.WriteLine("Notification " + n.id + " in " + n.seconds + " s: " + n.title + " - " + n.text);
				return default(T);
			}
			if (className == "java.util.Locale") {
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (methodName == "getLanguage") return (T)(object)c.TwoLetterISOLanguageName;
				if (methodName == "getCountry") {
					int dash = c.Name.LastIndexOf('-');
					return (T)(object)(dash < 0 ? "" : c.Name.Substring(dash + 1).ToUpperInvariant());
				}
			}
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)AndroidDevice.currentActivity;
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java.util.Locale" && methodName == "getDefault")
				return (T)(object)new AndroidJavaObject("java.util.Locale");
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		// Unity accepts both "java/util/Locale" and "java.util.Locale".
		public AndroidJavaClass(string className) : base(className.Replace('/', '.')) { }
	}
}
