// Stand-in for MiniJSON's Json.Deserialize, handing the parse to System.Text.Json: objects to
// Dictionary<string, object>, arrays to List<object>, numbers to long or double; null if invalid.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try { using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement); }
			catch (System.Exception) { return null; }
		}

		static object Convert(JsonElement e)
		{
			long n;
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out n) ? n : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
