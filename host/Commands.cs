using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Turns typed commands into what the player's taps, the scene's buttons and the phone would do.
public static class Commands
{
	const string Usage = "commands: tap [n] | press Type[#i].method [args] | wait seconds | key Escape|Menu | pause | resume | show | quit";

	public static void Execute(string line) {
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		int n = 1;
		float seconds;
		KeyCode key;
		if (words[0] == "tap" && (words.Length == 1 || (words.Length == 2 && int.TryParse(words[1], out n)))) {
			Tap(n);
		} else if (words[0] == "press" && words.Length >= 2) {
			Press(words[1], words.AsSpan(2).ToArray());
		} else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			EngineLoop.RunSeconds(seconds);
		} else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out key)) {
			Input.QueueKey(key);
			EngineLoop.Frame();
		} else if ((words[0] == "pause" || words[0] == "quit") && words.Length == 1) {
			// Quitting is the player leaving: the phone sends what it sends on a pause, then the game is saved.
			EngineLoop.SendApplicationPause(true);
			EngineLoop.SendApplicationFocus(false);
			if (words[0] == "quit") PlayerPrefs.Save();
		} else if (words[0] == "resume" && words.Length == 1) {
			EngineLoop.SendApplicationPause(false);
			EngineLoop.SendApplicationFocus(true);
		} else if (words[0] == "show" && words.Length == 1) {
			Console.Write(Screen());
		} else {
			Console.WriteLine(Usage);
		}
	}

	// The header's texts: level, coins, diamonds.
	public static string Header() {
		UIHeader h = God.instance.ui.uiGlobal.uiGame.uiHeader;
		return "Level " + h.numberBiomes[0].text + " | Coins " + h.numberCoins.text + " | Diamonds " + h.numberDiamonds.text;
	}

	// Every active text on screen, one a line, with its object's path.
	public static string Screen() {
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in EngineLoop.AllGameObjects) {
			if (!go.activeInHierarchy) continue;
			Text t = go.GetComponent<Text>();
			if (t == null || !t.enabled || string.IsNullOrEmpty(t.text)) continue;
			sb.Append(PathOf(go.transform)).Append(": ").Append(t.text.Replace("\n", "\\n")).Append('\n');
		}
		return sb.ToString();
	}

	// n taps on the play area, one per frame.
	static void Tap(int n) {
		PlaneEvents plane = UnityEngine.Object.FindObjectOfType<PlaneEvents>();
		BaseEventData tap = new BaseEventData(UnityEngine.Object.FindObjectOfType<EventSystem>());
		for (int i = 0; i < n; i++) {
			EngineLoop.Press(() => plane.ClickPlane(tap));
			EngineLoop.Frame();
		}
	}

	// Calls a public method on the i-th active component of a type, as a wired button does.
	static void Press(string target, string[] args) {
		int dot = target.LastIndexOf('.');
		if (dot <= 0 || dot == target.Length - 1) {
			Console.WriteLine(Usage);
			return;
		}
		string typeName = target.Substring(0, dot);
		string methodName = target.Substring(dot + 1);
		int index = 0;
		int hash = typeName.IndexOf('#');
		if (hash >= 0) {
			if (!int.TryParse(typeName.Substring(hash + 1), out index)) {
				Console.WriteLine(Usage);
				return;
			}
			typeName = typeName.Substring(0, hash);
		}
		List<MonoBehaviour> found = Components(typeName);
		if (index < 0 || index >= found.Count) {
			Console.WriteLine("no " + typeName + "#" + index + " in the scene (" + found.Count + " found)");
			return;
		}
		MonoBehaviour receiver = found[index];
		MethodInfo method = null;
		foreach (MethodInfo m in receiver.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
			if (m.Name == methodName && m.GetParameters().Length == args.Length) {
				method = m;
				break;
			}
		}
		if (method == null) {
			Console.WriteLine("no public " + typeName + "." + methodName + " taking " + args.Length + " argument(s)");
			return;
		}
		ParameterInfo[] pars = method.GetParameters();
		object[] values = new object[pars.Length];
		for (int i = 0; i < pars.Length; i++) {
			try {
				values[i] = Parse(args[i], pars[i].ParameterType);
			} catch (Exception) {
				Console.WriteLine("cannot read '" + args[i] + "' as " + pars[i].ParameterType.Name);
				return;
			}
		}
		// The method's own exception reaches the engine's log, not a TargetInvocationException.
		EngineLoop.Press(() => method.Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, values, null));
		EngineLoop.Frame();
	}

	// Scene components whose type (or a base type) has this name: the active ones, or all if none is active.
	static List<MonoBehaviour> Components(string typeName) {
		List<MonoBehaviour> active = new List<MonoBehaviour>();
		List<MonoBehaviour> all = new List<MonoBehaviour>();
		foreach (GameObject go in EngineLoop.AllGameObjects) {
			foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>()) {
				for (Type t = c.GetType(); t != null; t = t.BaseType) {
					if (t.Name != typeName) continue;
					all.Add(c);
					if (go.activeInHierarchy) active.Add(c);
					break;
				}
			}
		}
		return active.Count > 0 ? active : all;
	}

	static object Parse(string s, Type t) {
		if (t == typeof(string)) return s;
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	static string PathOf(Transform t) {
		string path = t.gameObject.name;
		for (Transform p = t.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
		return path;
	}
}
