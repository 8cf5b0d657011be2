// Stand-in for the OneStore IAP plugin's IapResponse: the payment answer that the native store adapter
// sends as JSON. It keeps every field it is given and writes them back in ToString. In this stand-in no
// native adapter runs, so no payment answer ever comes: purchases stay unpaid.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class IapResponse
{
	public class Response
	{
		public Result result;

		[JsonExtensionData]
		public IDictionary<string, JToken> other;

		public override string ToString()
		{
			return JsonConvert.SerializeObject(this);
		}
	}

	public class Result
	{
		public string txid;
		public string receipt;

		[JsonExtensionData]
		public IDictionary<string, JToken> other;
	}
}
