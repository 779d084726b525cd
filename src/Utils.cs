using System.Globalization;
using System.Text.Json;

/// <summary>
/// Small helpers: JSON reading, number and time text.
/// </summary>
public static class Utils {

	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

	/// <summary>
	/// Reads JSON into T: a number string such as "42" for int, or an object into a class's
	/// public fields.
	/// </summary>
	public static T GetFromJson<T>(string s) {
		return JsonSerializer.Deserialize<T>(s, jsonOptions);
	}

	public static string formatNumber(float v) {
		return NumberConvertor.formatNumber(v);
	}

	/// <summary>
	/// Seconds as "mm:ss" (minutes keep counting past 59).
	/// </summary>
	public static string formatLongTime(int seconds) {
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	/// <summary>
	/// Turns text data into the named type; "float" gives a boxed float. Other types keep the text.
	/// </summary>
	public static object parseShitData(string data, string type) {
		if (type == "float") {
			return float.Parse(data, CultureInfo.InvariantCulture);
		}
		return data;
	}
}
