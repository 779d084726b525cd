using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saved game values on PlayerPrefs. Ints are stored as ints; doubles and dates as invariant text
/// that reads back exactly. A key never saved loads as default(T).
/// </summary>
public class GameStates {

	public void SaveState(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public void SaveState(string key, double value) {
		PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public void SaveState(string key, DateTime value) {
		// ToBinary keeps the ticks and the kind, so DateTime.Now comes back as it went.
		PlayerPrefs.SetString(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
	}

	public T LoadState<T>(string key) {
		if (!PlayerPrefs.HasKey(key)) {
			return default(T);
		}
		if (typeof(T) == typeof(int)) {
			return (T)(object)PlayerPrefs.GetInt(key, 0);
		}
		string text = PlayerPrefs.GetString(key, string.Empty);
		if (typeof(T) == typeof(double)) {
			return (T)(object)double.Parse(text, CultureInfo.InvariantCulture);
		}
		return (T)(object)DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
	}
}
