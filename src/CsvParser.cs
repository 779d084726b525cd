using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Splits comma-separated text into rows of cells. Blank lines are skipped, and so is the first
/// row when the text has a header.
/// </summary>
public class CsvParser {

	public List<string[]> Rows;

	public CsvParser(string text, bool hasHeader) {
		Rows = new List<string[]>();
		bool header = hasHeader;
		foreach (string rawLine in text.Split('\n')) {
			string line = rawLine.Replace("\r", string.Empty);
			if (line.Trim().Length == 0) {
				continue;
			}
			if (header) {
				header = false;
				continue;
			}
			Rows.Add(line.Split(','));
		}
	}

	/// <summary>
	/// int cells are trimmed before parsing; string cells come back as they are.
	/// </summary>
	public static T parse<T>(string cell) {
		if (typeof(T) == typeof(int)) {
			return (T)(object)int.Parse(cell.Trim(), CultureInfo.InvariantCulture);
		}
		return (T)(object)cell;
	}
}
