namespace TalvoLio
{
	/// <summary> The platforms an account signs in from. </summary>
	public class ServiceManager : DordeRex.Singleton<ServiceManager>
	{
		public enum eAccountType
		{
			NONE = 0,
			Android = 1,
			IOS = 2,
			China_android = 3,
			China_Apple = 4,
		}
	}
}
