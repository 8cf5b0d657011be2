using Newtonsoft.Json;

namespace DordeRex
{
	/// <summary>
	/// JSON helpers for the server's asset tables (lists of rows) and single rows.
	/// </summary>
	public static class JsonUtils
	{
		public static T Deserialize<T>(string json, params JsonConverter[] converters)
		{
			return JsonConvert.DeserializeObject<T>(json, converters);
		}
	}
}
