/*
 * Two-tab event panel. Opening requests the event user data, and Recv_EventUserData sets
 * enableShare from the reply status before drawing the tabs. ButtonTab switches tabIndex from the
 * pressed button's ButtonHelper index. SetTab restyles the headers, tints the share button on tab
 * 1, then ShowContents shows only the matching contents child.
 */
using UnityEngine;


public class UI_EventShare : MonoBehaviour {

	private	const int MAXTAB = 2;

	private	Transform contents;

	private int tabIndex;

	private	bool enableShare;

	void Awake()
	{
		contents = transform.Find("contents");
	}

	void Start()
	{
	}

	void OnStartUI()
	{
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Send_LoadEventUserData(1);
	}

	public void Recv_EventUserData(int _status)
	{
		// Status 0 enables sharing; any other value greys the share button.
		enableShare = _status == 0;

		SetTab();
	}

	public void ButtonTab()
	{
		tabIndex = UIButton.current.GetComponent< ButtonHelper >().index;

		SetTab();
	}

	void SetTab()
	{
		Transform tsk_tabs = transform.Find("tabs");

		// Header and contents children are matched by the same index, 0 to MAXTAB - 1.
		for(int i=0; i<MAXTAB; i++)
		{
			Transform	tab = tsk_tabs.GetChild(i);
            Transform child0 = tab.GetChild(0);

            if ( i == tabIndex )
			{
                child0.GetComponent< UISprite >().spriteName = "bg_tab2";

				(child0.GetComponent< UISprite >()).height = 60;

                child0.localPosition = Vector3.up * -24;
			}else
			{
                child0.GetComponent< UISprite >().spriteName = "bg_tab3";

				(child0.GetComponent< UISprite >()).height = 50;

                child0.localPosition = Vector3.up * -22;
			}
		}



		if(tabIndex == 1)
		{
			Debug.Log("zzz" + enableShare);

			if(enableShare == false)
			{
				(contents.GetChild(1).Find("bt_share/bg_button").GetComponent< UISprite >()).color = Color.gray;
			}else
			{
				(contents.GetChild(1).Find("bt_share/bg_button").GetComponent< UISprite >()).color = new Color(.00f, .40f, 1.0f);
			}
		}

		ShowContents();
	}

	void ShowContents()
	{
		for(int i=0; i<MAXTAB; i++)
		{
			if( i == tabIndex )
				contents.GetChild(i).gameObject.SetActive(true);
			else
				contents.GetChild(i).gameObject.SetActive(false);
		}
	}

	public void Button_Like()
	{
			
	}

	public void Button_Share()
	{
		
	}
}
