// Stand-in for the UTNotifications plugin's Manager: the device's local notifications. This stand-in
// schedules none, so there is nothing to cancel.
namespace UTNotifications
{
	public class Manager
	{
		public static readonly Manager Instance = new Manager();

		public void CancelAllNotifications()
		{
		}
	}
}
