// Stand-in for the OneStore IAP plugin's IapError: the error answer that the native store adapter sends
// as JSON. It keeps every field it is given and writes them back in ToString.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class IapError
{
	public class Error
	{
		[JsonExtensionData]
		public IDictionary<string, JToken> fields;

		public override string ToString()
		{
			return JsonConvert.SerializeObject(this);
		}
	}
}
