// Stand-in for Prime31's JSON helper, handing on to System.Text.Json.
// jsonDecode gives mutable Dictionary<string,object> / List<object>, strings, long (whole numbers),
// double (other numbers), bool and null; it returns null when the text is not valid JSON.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		// Escapes only what JSON needs (quotes, backslashes, control characters): the text stays readable.
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static object jsonDecode(string json) {
			if(json == null) {
				return null;
			}
			try {
				using(JsonDocument doc = JsonDocument.Parse(json)) {
					return Read(doc.RootElement);
				}
			}
			catch(JsonException) {
				return null;
			}
		}

		public static string jsonEncode(object json) {
			return JsonSerializer.Serialize(json, options);
		}

		static object Read(JsonElement element) {
			switch(element.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach(JsonProperty property in element.EnumerateObject()) {
					dict[property.Name] = Read(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in element.EnumerateArray()) {
					list.Add(Read(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long l;
				if(element.TryGetInt64(out l)) {
					return l;
				}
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
