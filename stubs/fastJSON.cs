// Stand-in for the fastJSON library's JsonParser: parsing is handed to System.Text.Json and the result
// converted to fastJSON's shapes (objects Dictionary<string,object>, arrays ArrayList).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace fastJSON
{
	public static class JsonParser
	{
		public static object JsonDecode(string json, ref bool ok)
		{
			ok = false;
			if (json == null)
				return null;
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					object result = Convert(doc.RootElement);
					ok = true;
					return result;
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dic[p.Name] = Convert(p.Value);
				return dic;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				if (e.TryGetInt64(out l))
					return l;
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
