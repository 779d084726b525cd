using System;
using System.Globalization;

/// <summary>
/// Short number text: whole numbers below 1000, then one decimal with K, M, B, T and, past
/// those, aa, ab, ac... Values are cut down, not rounded up (1999 is 1.9K). Negatives keep the sign.
/// </summary>
public static class NumberConvertor {

	static readonly string[] suffixes = { "", "K", "M", "B", "T", "aa", "ab", "ac", "ad", "ae", "af", "ag", "ah" };

	public static string formatNumber(float v) {
		// The float's shortest text, so 7.8e12f counts as 7.8T and not as its binary 7.799...e12.
		double value = Math.Abs(double.Parse(v.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
		int group = 0;
		while (value >= Math.Pow(1000, group + 1) && group < suffixes.Length - 1) {
			group++;
		}
		string text;
		if (group == 0) {
			text = Math.Floor(value).ToString(CultureInfo.InvariantCulture);
		} else {
			// Tenths of the unit in one division: 4100 / 100 = 41 gives 4.1K.
			double tenths = Math.Floor(value / Math.Pow(10, 3 * group - 1));
			text = (tenths / 10).ToString("0.#", CultureInfo.InvariantCulture) + suffixes[group];
		}
		if (v < 0 && text != "0") {
			text = "-" + text;
		}
		return text;
	}
}
