namespace PrinoNiawork
{
	/// <summary> Protocol numbers shared with the server. </summary>
	public class GameProtocol
	{
		/// <summary> Heart kinds whose limit the server keeps (TalvoLio.eHeartType numbering). </summary>
		public class HEART_LIMIT_INFO
		{
			public static class TYPE
			{
				public const int SMALL = 0;
				public const int EVENT = 1;
				public const int PVP = 2;
			}
		}
	}
}
