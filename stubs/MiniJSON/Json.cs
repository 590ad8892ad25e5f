// Stand-in for MiniJSON: Deserialize reads JSON into Dictionary<string,object>, List<object>,
// string, long, double, bool and null (the same reader as Prime31.Json); null for invalid text.
namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) {
			return Prime31.Json.jsonDecode(json);
		}
	}
}
