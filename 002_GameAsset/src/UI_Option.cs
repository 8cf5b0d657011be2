/*
 * Runs the options panel. Awake loads saved audio, control, damage-text, crosshair and bloom
 * settings into the sliders and toggles, and picks the house or stage section from the current
 * scene. Most handlers read the widget that raised the event through UIProgressBar.current,
 * UIToggle.current or UIButton.current, so they only work as widget callbacks. Each change is
 * saved to prefs and passed to the live object, often through SendMessage. The account, language,
 * coupon, sign-up and contact popups share the bt_back button, and CloseSubUI hides them all
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson; 

public class UI_Option : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake. Every Find in this class is relative to it, so handlers called before Awake
	/// would fail.
	/// </summary>
	private Transform myTransform;
    public GameObject bt_nation;
	
	void Awake()
	{
		myTransform = transform;
		
		// Only one of these two sections is turned on below. If the scene is neither house nor
		// game, both keep the state they had in the scene.
		Transform tempHouse = myTransform.Find("set_house");
		Transform tempGame = myTransform.Find("set_stage");
		
		//load sound
		float vBgm = Crypto.GetPrefsFloat("volume_bgm", 0.5f);
		float vSfx = Crypto.GetPrefsFloat("volume_sfx", 0.5f);
		float vVoice = Crypto.GetPrefsFloat("volume_voice", 0.5f);
		float controlSensitivity = Crypto.GetPrefsFloat("controlSensitivity", 0.5f);
		// Stored as an int; any value above zero counts as on. With nothing saved the default is
		// 1, so damage text shows.
		int showDamage = Crypto.GetPrefsInt("show_damage", 1);
		
		myTransform.Find("bgm/Slider").GetComponent<UISlider>().value = vBgm;
		myTransform.Find("sfx/Slider").GetComponent<UISlider>().value = vSfx;
		myTransform.Find("voice/Slider").GetComponent<UISlider>().value = vVoice;
		myTransform.Find("control/Slider").GetComponent<UISlider>().value = controlSensitivity;
		tempGame.Find("damage/Toggle").GetComponent<UIToggle>().value = showDamage > 0 ? true:false;
		
		// These two are read from plain PlayerPrefs rather than Crypto, because CrossHairToggle
		// and SetBloomShader write them there. With nothing saved, bloom falls back to the
		// GameManager shader define value.
		int crossHair = PlayerPrefs.GetInt("crossHair", 1);
		int bloom = PlayerPrefs.GetInt("bloom", GameManager.Instance.GetShaderDefine());
		
		if(TalvoLio.SceneManager.Instance.IsHouse())
		{
			tempHouse.gameObject.SetActive(true);
			tempGame.gameObject.SetActive(false);
			tempHouse.Find("pushAlarm").gameObject.SetActive(true);
			
			int pushInt = PlayerPrefs.GetInt("pushOn", 1);
			tempHouse.Find("pushAlarm/Toggle").GetComponent<UIToggle>().value = pushInt > 0 ? true:false;
			tempHouse.Find("bt_coupon").gameObject.SetActive(true);
			// In the house layout the user-info button moves to a fixed local position, (-125,
			// 120, 0).
			tempHouse.Find("bt_userInfo").localPosition = new Vector3(-125,120,0);
			
			tempHouse.Find("Shader/Toggle").GetComponent<UIToggle>().value = bloom > 0 ? true:false;
		}
		else if(TalvoLio.SceneManager.Instance.IsGame())
		{
			tempGame.gameObject.SetActive(true);
			tempHouse.gameObject.SetActive(false);
			
			tempGame.Find("crossHair/Toggle").GetComponent<UIToggle>().value = crossHair > 0 ? true:false;
			tempGame.Find("Shader/Toggle").GetComponent<UIToggle>().value = bloom > 0 ? true:false;
		}
		
		// RefreshLanguageIcon returns the sprite name of the current language. SelectLanguage uses
		// the same call to keep this icon in step.
		string curLang = GameManager.Instance.RefreshLanguageIcon();
		myTransform.Find("language/icon_language").GetComponent<UISprite>().spriteName = curLang;
	}

	public void StartUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.OptionInfo);
	}
	
	public void CloseUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.OptionInfo);
	}
	
	/// <summary>
	/// In game scenes this freezes time unless m_gameMode equals 20. It also hides any popup left
	/// open from the last visit, so the panel always opens on its main page.
	/// </summary>
	void OnStartOptionUI()
	{
		if(TalvoLio.SceneManager.Instance.IsGame())
		if(TalvoLio.StageManager.Instance.m_gameMode != 20)
			Time.timeScale = 0f;
		CloseSubUI();
	}
	
	/// <summary>
	/// Sets timeScale back to 1 in any game scene, whatever the game mode.
	/// </summary>
	void OnCloseOptionUI()
	{
		if(TalvoLio.SceneManager.Instance.IsGame())
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Each volume value is written twice under the same key, through Crypto and through plain
	/// PlayerPrefs. Awake reads only the Crypto copy.
	/// </summary>
	public void SetVolumeBGM()
	{
		float v = UIProgressBar.current.value;
		
		GameObject.Find("BGM").GetComponent<AudioSource>().volume = UIProgressBar.current.value;
		Crypto.SetPrefsFloat("volume_bgm", v);
		PlayerPrefs.SetFloat("volume_bgm", v);
	}
	
	public void SetVolumeSFX()
	{
		float v = UIProgressBar.current.value;
		
		GameObject.FindWithTag("sound").GetComponent<Sound_manager>().SetVolume( UIProgressBar.current.value );
		Crypto.SetPrefsFloat ("volume_sfx", v);
		PlayerPrefs.SetFloat("volume_sfx", v);
	}
	
	public void SetVolumeVoice()
	{
		float v = UIProgressBar.current.value;
		
		GameObject.FindWithTag("sound").GetComponent<Sound_manager>().SetVoiceVolume(UIProgressBar.current.value);
		Crypto.SetPrefsFloat("volume_voice", v);
		PlayerPrefs.SetFloat("volume_voice", v);
	}

	/// <summary>
	/// Saved only through Crypto. DontRequireReceiver lets a player object without a
	/// SetControlSensitivity handler ignore the message.
	/// </summary>
	public void ControlSensitivity()
	{
		float v = UIProgressBar.current.value;
		
		Crypto.SetPrefsFloat("controlSensitivity", v);
		GameObject.FindWithTag("Player").SendMessage("SetControlSensitivity", v, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The toggle state is stored as 1 or 0, matching the "&gt; 0" check in Awake.
	/// </summary>
	public void DamageOn()
	{
		bool on = UIToggle.current.value;
		int value = on?1:0;
		
		Crypto.SetPrefsInt("show_damage", value);
		GameObject.FindWithTag("ui").SendMessage("ShowDamageTxt", on, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Closes the panel first, then ends the Facebook session, clears isContinue and signs out of
	/// the social service. LogOut2 does the same steps without the Facebook logout.
	/// </summary>
	public void LogOut()
	{
		UIOff();
		FacebookMng.Logout();
		PlayerPrefs.SetInt("isContinue", 0);
		GameCenterManager.Instance.SocialSignOut();
		GameManager.Instance.LogOut();
	}

    public void LogOut2()
    {
        UIOff();
        PlayerPrefs.SetInt("isContinue", 0);
        GameCenterManager.Instance.SocialSignOut();
        GameManager.Instance.LogOut();
    }

	/// <summary>
	/// m_AccountLink is set to 1 before sign-in starts. The Facebook path below passes 2 through
	/// SetAccountLink instead.
	/// </summary>
	public void AccountLink_Google()
	{
		Debug.Log ("google link   !!!!!!!!!!!");
		TalvoLio.UserManager.Instance.m_AccountLink = 1;
		GameCenterManager.Instance.SocialSignIn(true);
	}

	public void AccountLink_FaceBook()
	{
		Debug.Log ("facebook   !!!!!!!!!!!");
		FacebookMng.SetAccountLink(2);
		FacebookMng.Login(false);
	}
	
	public void AccountLink_Evvafen()
	{
		myTransform.Find("set_popup_account").gameObject.SetActive(false);
		myTransform.Find("set_signUp").gameObject.SetActive(true);
	}

	/// <summary>
	/// Both fields must be non-empty. Otherwise nothing is sent and no message is shown.
	/// </summary>
	public void AccountLink_Evvafen_Confirm()
	{
		Transform tempTran = myTransform.Find ("set_signUp");
		
		string oid = tempTran.Find ("set_input_id/bg_input").GetComponent<UIInput>().value;
		string opwd = tempTran.Find ("set_input_pw/bg_input").GetComponent<UIInput>().value;
		
		if (! string.IsNullOrEmpty (oid) && ! string.IsNullOrEmpty (opwd))
		{
			TalvoLio.UserManager.Instance.SetAccountName(oid);
			TalvoLio.UserManager.Instance.SetPassword(opwd);
			
			TalvoLio.UserManager.Instance.m_AccountLink = 1;
			PrinoNia.TNetPacket<PrinoNia.NetLogin>.Instance.AccountRegistAuth(1, 1, oid, opwd);
		}
	}

	public void AccountLink_BBM()
	{
		Debug.Log ("BBM   !!!!!!!!!!!");
	}

	public void AccountLink_BBM_Confirm()
	{
	}

	/// <summary>
	/// The user id is stored as both account name and password and is also sent as both. The first
	/// registration argument is 0 here and 1 in the sign-up confirm path.
	/// </summary>
	public void AccountLink_BBM_Result( string inUserId, string inDisplayName, string inNickname, bool inIsGuest )
	{
		Debug.Log ("AccountLink_BBM_Result   -  inUserId  " + inUserId);

		TalvoLio.UserManager.Instance.SetAccountName(inUserId);
		TalvoLio.UserManager.Instance.SetPassword(inUserId);
		
		TalvoLio.UserManager.Instance.SetAccountType(ACCOUNT_TYPE.ACCOUNT_BBM);	
		TalvoLio.UserManager.Instance.m_AccountLink = 1;
		
		PrinoNia.TNetPacket<PrinoNia.NetLogin>.Instance.AccountRegistAuth(0, ACCOUNT_TYPE.ACCOUNT_BBM, inUserId, inUserId);		
	}
	
	/// <summary>
	/// Every link button is hidden first, then the account-type switch turns back on only the ones
	/// that apply. For an account type not listed, all link buttons stay hidden and set_logOut
	/// keeps its previous state.
	/// </summary>
	public void ShowAccountUI()
	{
		Transform tempTran = myTransform.Find ("set_popup_account");
		
		Transform linkTran = tempTran.Find ("set_link");
		linkTran.gameObject.SetActive(true);
		Transform curTran = tempTran.Find ("set_logOut");
		Transform userInfoTran = tempTran.Find ("user Info");
		
		for(int i = 0; i < linkTran.childCount; i++)
			linkTran.GetChild(i).gameObject.SetActive(false);
		

		string szTxtUser = Localization.Get("User Number");
		
		string szValueUser = string.Empty;
		szValueUser = TalvoLio.UserManager.Instance.UserId.ToString();
		
			tempTran.Find ("bt_contactCS2").gameObject.SetActive(false);
			tempTran.Find ("bt_LogOut").gameObject.SetActive(true);
		userInfoTran.Find ("bt_userNum/num").GetComponent<UILabel>().text = szValueUser;
		userInfoTran.Find ("title_userNum").GetComponent<UILabel>().text = szTxtUser;
		
		// The version label is the "Version" field of the GameSetup JSON resource.
		string txt = GameManager.Instance.GetResourceText("Script/GameSetup");
		JsonData jsonData = JsonMapper.ToObject(txt);
		string version = jsonData["Version"].ToString();
		userInfoTran.Find ("num_version").GetComponent<UILabel>().text = version;

		// The two terms buttons appear only on the Korea and Indonesia servers.
		switch( GameManager.Instance.GetServer() )
		{
		case Server.China:
		case Server.Taiwan:
			tempTran.Find ("bt_terms1").gameObject.SetActive(false);
			tempTran.Find ("bt_terms2").gameObject.SetActive(false);
			break;
		case Server.Korea:
		case Server.Indonesia:
			tempTran.Find ("bt_terms1").gameObject.SetActive(true);
			tempTran.Find ("bt_terms2").gameObject.SetActive(true);
			break;
		default:
			tempTran.Find ("bt_terms1").gameObject.SetActive(false);
			tempTran.Find ("bt_terms2").gameObject.SetActive(false);
			break;

		}
		
		myTransform.Find ("bt_back").gameObject.SetActive(true);
		tempTran.gameObject.SetActive(true);
		

		switch(TalvoLio.UserManager.Instance.AccountType)
		{
			case ACCOUNT_TYPE.ACCOUNT_ALVARA:
			{
				String sUserType;
				sUserType = ZSDKManager.AlvaRaSDK_IsVisitorOrUser();
				Debug.Log("ALVARA User Type : " + sUserType);
				// A "visitor" gets the link button and no current-account line. Any other answer
				// shows the user number as the current account.
				if(sUserType == "visitor"){
					curTran.gameObject.SetActive(false);	
					linkTran.Find("bt_alvara").gameObject.SetActive(true);
				}else{
					curTran.gameObject.SetActive(true);
					linkTran.Find("bt_alvara").gameObject.SetActive(false);
					curTran.Find("txt_currentInfo").GetComponent<UILabel>().text = szValueUser;
				}
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_GPGS:
			{
				curTran.gameObject.SetActive(true);
				curTran.Find("txt_currentInfo").GetComponent<UILabel>().text = "Google";
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_IOSGPGS:
			{
				curTran.gameObject.SetActive(true);
				curTran.Find("txt_currentInfo").GetComponent<UILabel>().text = "GameCenter";
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_FACEBOOK:
			{
				curTran.gameObject.SetActive(true);
				curTran.Find("txt_currentInfo").GetComponent<UILabel>().text = string.Format( Localization.Get("Current Account"), "Facebook");
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_IDPW:
			{
				curTran.gameObject.SetActive(true);
				curTran.Find("txt_currentInfo").GetComponent<UILabel>().text = string.Format( Localization.Get("Current Account"), TalvoLio.UserManager.Instance.AccountName);
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_MELLEMEX_NATHAN:
			{
				curTran.gameObject.SetActive(false);
				linkTran.Find("bt_BBM").gameObject.SetActive(true);
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_BBM:
			{
				curTran.gameObject.SetActive(true);
				linkTran.Find("bt_BBM").gameObject.SetActive(false);
				curTran.Find("txt_currentInfo").GetComponent<UILabel>().text = "BBM";
			}
			break;
			case ACCOUNT_TYPE.ACCOUNT_AUTH:
			{
				// Japan, Thai, Vietnam and Malaysia offer Facebook linking; every other server
				// offers Google. The Evvafen link is offered in all cases.
				switch(GameManager.Instance.GetServer())
				{
				case Server.Japan:
				case Server.Thai:
				case Server.Vietnam:
				case Server.Malaysia:
					linkTran.Find("bt_google").gameObject.SetActive(false);
					linkTran.Find("bt_gamecenter").gameObject.SetActive(false);
					linkTran.Find("bt_facebook").gameObject.SetActive(true);
					break;
				default:
					linkTran.Find("bt_facebook").gameObject.SetActive(false);
					linkTran.Find("bt_google").gameObject.SetActive(true);
					break;
				}

				linkTran.Find("bt_evvafen").gameObject.SetActive(true);
				curTran.gameObject.SetActive(false);
			}
			break;
		}
		
	}
	
	public void ShowLanguageUI()
	{
		myTransform.Find ("bt_back").gameObject.SetActive(true);
		
		Transform tempTran = myTransform.Find ("set_popup_language");
		
		tempTran.gameObject.SetActive(true);
		
		Transform tempT = tempTran.GetChild (0);
		
		// The language list is built only the first time, while the grid has no children. Later
		// openings reuse the buttons made here.
		if (tempT.childCount == 0) 
		{
			//팝업 처음쓰는거라면 한번은 목록을 채워줘야한다.
			List<string> langList = new List<string>();
			
			GameManager.Instance.LanguageTxtAdd (ref langList);

			for (int i = 0; i < langList.Count; ++i)
			{
                Transform tempChild = NGUITools.AddChild(tempT.gameObject, bt_nation).transform;
				
				EventDelegate.Add (tempChild.GetComponent<UIButton>().onClick, SelectLanguage);
				
				// SelectLanguage depends on the first child's sprite name starting with the
				// five-character "icon_" prefix, which it strips to get the language code back.
				tempChild.GetChild (0).GetComponent<UISprite> ().spriteName = "icon_" + langList [i];
				tempChild.GetChild (1).GetComponent<UISprite> ().spriteName = "txt_" + langList [i];
			}

            // Layout runs after all buttons are added, so every position is computed from the
            // final child count, with 4, the index and 140 for both spacing arguments.
            for (int i = 0; i < tempT.childCount; ++i)
			{
                tempT.GetChild(i).localPosition = GameManager.Instance.SetIconArrayPosXY(tempT.childCount, 4, i, 140, 140);
			}
		}
    }

	public void ShowCouponUI()
	{
		// Clears any earlier input before the popup is shown.
		myTransform.Find ("set_popup_coupon/inputBox").GetComponent<UIInput>().value = string.Empty;
		
		myTransform.Find ("bt_back").gameObject.SetActive(true);
		
		Transform tempTran = myTransform.Find ("set_popup_coupon");
		
		tempTran.gameObject.SetActive(true);
	}
	
	public void SendCouponKey()
	{
		string key = myTransform.Find ("set_popup_coupon/inputBox").GetComponent<UIInput>().value;
		// The key is sent exactly as typed, even when it is empty.
		PrinoNia.NetUser.ReqCouponUse( key );
	}
	
	/// <summary>
	/// Hides the back button and all six popups. Open, support, feedback and language handlers call
	/// this to return to the main panel.
	/// </summary>
	public void CloseSubUI()
	{
		myTransform.Find ("bt_back").gameObject.SetActive(false);
		myTransform.Find ("set_popup_language").gameObject.SetActive(false);
		myTransform.Find ("set_popup_account").gameObject.SetActive(false);
		myTransform.Find ("set_popup_coupon").gameObject.SetActive(false);
		myTransform.Find ("set_signUp").gameObject.SetActive(false);
		myTransform.Find ("set_popup_contact").gameObject.SetActive(false);
	}

	public void SupportChina()
	{
		ZSDKManager.AlvaRaSDK_Conversion();
		CloseSubUI();
	}
	
	public void SupportChina2()
	{
		ZSDKManager.AlvaRaSDK_UserCenterWDJ();
		CloseSubUI();
	}
	
	/// <summary>
	/// The mail body starts with the account name followed by an encoded space. Korea and the
	/// default case open a mail draft with that body. China and Taiwan open the in-game contact
	/// popup instead. Singapore and the Philippines open a web page with no body, and Indonesia
	/// does nothing.
	/// </summary>
	public void SupportMail()
	{
		string strUrl = string.Empty;
		
		string strUserId = "?body="+TalvoLio.UserManager.Instance.AccountName+"%20";
		
		switch(GameManager.Instance.GetServer())
		{
		case Server.Korea:
			strUrl = "mailto:support@studio.example" + strUserId;
			break;
		case Server.China:
		case Server.Taiwan:
			UserFeedBack();
			return;
		case Server.Singapore:
		case Server.Philippines:
			strUrl = "http://helpdesk.partner.example";
			break;
		case Server.Indonesia:
			return;
		default:
			strUrl = "mailto:support@publisher.example" + strUserId;
			break;
		}
		
		// Skips the open when no URL was chosen.
		if(strUrl != string.Empty)
			Application.OpenURL(strUrl);
	}
	
	/// <summary>
	/// Hides every popup first, then shows the back button and the contact popup with its txt_url
	/// child.
	/// </summary>
	void UserFeedBack()
	{
		CloseSubUI();
		
		myTransform.Find ("bt_back").gameObject.SetActive(true);
		
		Transform tempTran = myTransform.Find ("set_popup_contact");
		
		tempTran.gameObject.SetActive(true);
		
		Transform tempTran2 = myTransform.Find ("set_popup_contact");
		
		tempTran2.Find ("txt_url").gameObject.SetActive(true);
	}
	
	public void UserFeedBackFinish()
	{
		// The feedback text comes from the first child of the contact popup. An empty message is
		// ignored and the popup stays open.
		string msg = myTransform.Find ("set_popup_contact").GetChild(0).GetComponent<UIInput>().value;
		
		if(!(string.IsNullOrEmpty(msg)))
		{
			ZSDKManager.UserFeedBack(Localization.Get("ROGUELIFE "), msg);
			CloseSubUI();
		}
	}
	
	/// <summary>
	/// In the house scene, the name card and build icon names are refreshed after the change so
	/// they show text in the new language.
	/// </summary>
	public void SelectLanguage()
	{
		string temp = UIButton.current.transform.GetChild(0).GetComponent<UISprite>().spriteName;	//icon_Kor
		
		temp = temp.Substring(5);												//Kor
		
		GameManager.Instance.SetLanguage (temp);
		
		string curLang = GameManager.Instance.RefreshLanguageIcon();
		myTransform.Find ("language/icon_language").GetComponent<UISprite>().spriteName = curLang;
		
		CloseSubUI();
		
		if(TalvoLio.SceneManager.Instance.IsHouse())
		{
			GameObject.FindWithTag ("Player").GetComponent<Cha_Control_House>().RefreshNameCard();
			GameObject.FindWithTag ("ui").GetComponent<UI_House> ().RefreshBuildIconName ();
		}
	}
	
	/// <summary>
	/// If a stage was started, a failed result is recorded before leaving. The move to House
	/// happens only in Game_Normal mode; in other modes this just closes the panel.
	/// </summary>
	public void ToHouse()
	{
		UIOff();

		if(TalvoLio.StageManager.Instance.GetPlayData().isStartGame)
		{
			TalvoLio.StageManager.Instance.SetStageResult(false);	
		}
		
		if(TalvoLio.StageManager.Instance.m_gameMode == (int)eGameMode.Game_Normal)
		{
			GameManager.Instance.MoveScene("House");
		}
	}
	
	public void ToIntro()
	{
		UIOff();
		GameManager.Instance.MoveScene("LogIn");
	}
	
	public void Quit()
	{
		UIOff();
		GameManager.Instance.ApplicationQuit();
	}
	
	/// <summary>
	/// Asks UI_Control first so CloseUI is only sent when the option UI is actually open.
	/// </summary>
	public void UIOff()
	{
		if(DordeRex.Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.OptionInfo) == true)
		{
			CloseUI();
		}
	}
	
	/// <summary>
	/// The old value is read before it is overwritten, so the server is told only when the setting
	/// really changes. For example, stored 1 and toggled off gives 0 ≠ 1, which calls
	/// SendRemovePushInfo. Local notifications are cancelled every time it is switched off.
	/// </summary>
	public void PushToggle()
	{
		bool on = UIToggle.current.value;
		int value = on?1:0;
		
		int cur_value = PlayerPrefs.GetInt("pushOn", 1);
		PlayerPrefs.SetInt("pushOn", value);
		if(on == false)
		{
			Debug.Log("pushOff");
			UTNotifications.Manager.Instance.CancelAllNotifications ();
			if(value != cur_value)
				GameManager.Instance.SendRemovePushInfo();
		}
		else
		{
			if(value != cur_value)
				GameManager.Instance.SendPushInfo();
		}
	}
	
	/// <summary>
	/// Saved to plain PlayerPrefs, which Awake reads, and sent to the object tagged bulletManager
	/// as BulletShadowOn.
	/// </summary>
	public void CrossHairToggle()
	{
		bool on = UIToggle.current.value;
		int value = on?1:0;
		
		PlayerPrefs.SetInt("crossHair", value);
		
		GameObject bulletManager = GameObject.FindWithTag("bulletManager");
		bulletManager.SendMessage("BulletShadowOn", on, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Saved to plain PlayerPrefs and sent to the main camera as SetBloom. A camera without a
	/// receiver ignores the message.
	/// </summary>
	public void SetBloomShader()
	{
		bool on = UIToggle.current.value;
		int value = on?1:0;
		
		PlayerPrefs.SetInt("bloom", value);
		
		Camera camera = Camera.main;
		camera.transform.SendMessage("SetBloom", on, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Term1 and Term2 both open the same terms page, built from the account server URL.
	/// </summary>
	public void Term1()
	{
		string str = PrinoNia.TNetPacket<PrinoNia.NetLogin>.Instance.GetAccountServerUrl()+"/Html/evvafen/terms/terms.html";
		Application.OpenURL(str);
	}
	
	public void Term2()
	{
		string str = PrinoNia.TNetPacket<PrinoNia.NetLogin>.Instance.GetAccountServerUrl()+"/Html/evvafen/terms/terms.html";
		Application.OpenURL(str);
	}
	
}
