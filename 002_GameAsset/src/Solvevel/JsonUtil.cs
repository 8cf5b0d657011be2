using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Solvevel
{
	/// <summary>
	/// Reads the plugin's JSON into the SDK's classes: keys are the property names in snake case
	/// (RequestKey is "request_key"), properties with internal setters are filled too, and enums are
	/// read from their EnumDescription strings.
	/// </summary>
	public class JsonUtil
	{
		private static JsonUtil _instance = null;

		private JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new PluginContractResolver(),
			Converters = { new EnumDescriptionConverter() }
		};

		public static JsonUtil SharedInstance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new JsonUtil();
				}

				return _instance;
			}
		}

		public T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, settings);
		}

		private class PluginContractResolver : DefaultContractResolver
		{
			public PluginContractResolver()
			{
				NamingStrategy = new SnakeCaseNamingStrategy();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				PropertyInfo info = member as PropertyInfo;

				if (info != null && info.GetSetMethod(true) != null)
				{
					property.Writable = true;
				}

				return property;
			}
		}

		private class EnumDescriptionConverter : JsonConverter
		{
			public override bool CanConvert(System.Type objectType)
			{
				return objectType.IsEnum;
			}

			public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
			{
				return Utils.DescriptionToEnum(objectType, (string)reader.Value);
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				writer.WriteValue(Utils.EnumToDescription((Enum)value));
			}
		}
	}
}
