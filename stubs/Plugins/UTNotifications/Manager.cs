// Stand-in for the UTNotifications plugin's Manager: the device's local and push notifications. This
// stand-in takes the calls and records nothing: no notice is shown, and as there is no push service here,
// no registration id ever arrives.
namespace UTNotifications
{
	public class Manager
	{
		public static readonly Manager Instance = new Manager();

		public event System.Action<string, string> OnSendRegistrationId;

		public void Initialize(bool willHandleReceivedNotifications)
		{
		}

		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
		{
		}

		public void CancelNotification(int id)
		{
		}

		public void CancelAllNotifications()
		{
		}
	}
}
