/*
 * StopToday stores an eventBanner value of 1 in PlayerPrefs and closes the banner; the other
 * handlers are empty.
 */
using UnityEngine;

using TalvoLio;


public class UI_EventBanner : MonoBehaviour {

	void OnStartUI()
	{
		;
	}


	public void EventPage()
	{
	}


	public void StopToday()
	{
		PlayerPrefs.SetInt("eventBanner",1);


		DordeRex.Singleton<UI_Control>.Instance.CloseUI(  eGUISetID.EventBanner );
	}
}
