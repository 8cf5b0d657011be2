using System;
using System.Text;
using Solvevel.Exceptions;

namespace Solvevel
{
	//This class is a custom json {request_key, result, value}
	//With custom de/serializer when we call Deserialize, we get class of this.
	internal class PluginResult<T>
	{
		/// <summary>
		/// Reply envelope from the plugin, deserialized by JsonUtil. On success Value is set; on
		/// failure Exception is set.
		/// </summary>
		public PluginResult()
		{}

		/// <summary>
		/// Gets the request key.
		/// </summary>
		/// <value>The request key.</value>
		public String RequestKey
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the exception type.
		/// </summary>
		public GcsExceptionTypeTraits Exception
		{
			get;
			internal set;
		}

		public T Value
		{
			get;
			internal set;
		}
	
		/// <summary>
		/// Used for logging, so a Value's ToString output appears in the log.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("PluginResult \n{");
			sb.Append("RequestKey='").Append(RequestKey).Append("'");
			sb.Append(", Exception='").Append(Exception).Append("'");
			sb.Append(", Value='").Append(Value).Append("'");
			sb.Append("}");

			return sb.ToString();
		}
	}
}
