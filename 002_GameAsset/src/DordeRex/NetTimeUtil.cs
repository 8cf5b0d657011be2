using System;

namespace DordeRex
{
	/// <summary>
	/// Converts the server's time stamps (milliseconds since 1970-01-01 UTC) to and from local
	/// DateTime values.
	/// </summary>
	public static class NetTimeUtil
	{
		static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime Now
		{
			get { return DateTime.Now; }
		}

		public static long NowTimeStamp
		{
			get { return TimestampFromDateTime(Now); }
		}

		public static DateTime TimeFromTimestamp(long timestamp)
		{
			return Epoch.AddMilliseconds(timestamp).ToLocalTime();
		}

		public static long TimestampFromDateTime(DateTime dateTime)
		{
			return (long)(dateTime.ToUniversalTime() - Epoch).TotalMilliseconds;
		}
	}
}
