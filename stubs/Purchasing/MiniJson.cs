// Stand-in for Unity IAP's MiniJson: decodes JSON (System.Text.Json) into Dictionary<string, object>,
// List<object>, string, double, bool and null; null for input that is not JSON.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public static class MiniJson
	{
		public static object JsonDecode(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Decode(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Decode(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = Decode(property.Value);
					return table;
				case JsonValueKind.Array:
					return element.EnumerateArray().Select(Decode).ToList();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.GetDouble();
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
