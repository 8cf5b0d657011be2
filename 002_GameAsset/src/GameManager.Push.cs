using UnityEngine;

/// <summary>
/// GameManager: local push notices and the push id sent to the server (needs PrinoNia.NetUser and UTNotifications.Manager's ScheduleNotification, CancelNotification, Initialize, OnSendRegistrationId).
/// </summary>
public partial class GameManager
{
	bool PushOn()
	{
		return PlayerPrefs.GetInt("pushOn", 1) == 1;
	}

	/// <summary>
	/// A local notice of kind id at the given time (one per kind: a new one replaces the old);
	/// an empty text takes the notice of that kind away. Nothing is set while push is off.
	/// </summary>
	public void SetPush(int id, System.DateTime time, string text)
	{
		if (!PushOn())
			return;
		if (string.IsNullOrEmpty(text))
		{
			UTNotifications.Manager.Instance.CancelNotification(id);
			return;
		}
		int seconds = (int)(time - System.DateTime.Now).TotalSeconds;
		UTNotifications.Manager.Instance.ScheduleNotification(seconds, Localization.Get("push_title"), text, id);
	}

	/// <summary> With push on, the device's push id goes to the server once it is known. </summary>
	public void SendPushInfo()
	{
		if (!PushOn())
			return;
		UTNotifications.Manager.Instance.OnSendRegistrationId -= OnPushRegistrationId;
		UTNotifications.Manager.Instance.OnSendRegistrationId += OnPushRegistrationId;
		UTNotifications.Manager.Instance.Initialize(false);
	}

	void OnPushRegistrationId(string providerName, string registrationId)
	{
		PrinoNia.NetUser.Send_PushId(providerName, registrationId);
	}

	/// <summary> Push turned off: the server drops the device's push id. </summary>
	public void SendRemovePushInfo()
	{
		PrinoNia.NetUser.Send_RemovePushId();
	}
}
