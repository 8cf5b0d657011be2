using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Solvevel.MiniJSON
{
	/// <summary>
	/// Reads JSON into plain values: an object becomes Dictionary&lt;string, object&gt;, an array
	/// List&lt;object&gt;, a whole number long, another number double, and strings, booleans and null
	/// stay as they are. Text that is not JSON gives null.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}

			try
			{
				// Dates stay strings, as the text has them.
				return ToPlain(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None }));
			}
			catch (JsonReaderException)
			{
				return null;
			}
		}

		private static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						dict[property.Name] = ToPlain(property.Value);
					}
					return dict;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken item in (JArray)token)
					{
						list.Add(ToPlain(item));
					}
					return list;
				case JTokenType.Integer:
					return token.Value<long>();
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Null:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
