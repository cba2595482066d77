// Stand-in for LitJson.JsonMapper (LitJson plug-in): parsing handed on to Newtonsoft.Json; text that looks like a date
// stays text, as in LitJson.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonMapper
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		public static JsonData ToObject(string json)
		{
			return new JsonData(JsonConvert.DeserializeObject<JToken>(json, settings));
		}

		// Onto public properties and fields of T; JSON members that T lacks are skipped. Empty text gives null, as in LitJson.
		public static T ToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, settings);
		}
	}
}
