/*
 * Runs the chat console window. Awake caches the input, restores the show-chat toggle and, for GM
 * levels, rebinds the nickname menu's buttons to mute and block actions. OnStartUI reads the
 * channel, mode and whisper nickname from NetChat, hides the clan tab when there is no clan, and
 * calls SetMode_Direct, which fills textList from the lists stored in GameManager. OnSubmit sends
 * the input by mode, or treats a leading '#' as a coupon code. Popups for channel entry, nickname
 * search and the nickname menu are closed together by AllPopUpOff.
 */
using UnityEngine;

using PrinoNia;
using GameAsset;
using TalvoLio;

[RequireComponent( typeof( UIInput ) )]
public partial class UI_ConsoleWindow : MonoBehaviour
{
	public UITextList textList;
	UIInput mInput;
	/// <summary>
	/// The switches in ClickSub and OnSubmit treat 0 as normal, 1 as whisper and 2 as clan chat.
	/// </summary>
	int mode = 0;
	/// <summary>
	/// Makes the first SetMode_Direct call rebuild the text list even when the mode is unchanged.
	/// </summary>
	bool isNew = true;
	string whisperNick = string.Empty;

	public Transform bt_sub;
	public Transform set_mode;
	public Transform set_channel;
	public Transform set_search;
	Transform set_otherMenu;

	int cur_channel = 0;
	/// <summary>
	/// The channel number being typed in the channel popup, built one digit at a time.
	/// </summary>
	int input_channel = 0;

	void Awake()
	{
		mInput = GetComponent<UIInput>();
		mInput.label.maxLineCount = 1;		

		set_otherMenu = transform.parent.Find( "set_otherMenu" );

		bool isShow = TNetPacket<NetChat>.Instance.GetShowChat();
		transform.parent.Find( "set_checkBox/showOn" ).GetComponent<UIToggle>().value = isShow;


		// GM명령어
		switch( DordeRex.Singleton<UserManager>.Instance.GetGMLevel() )
		{
		// For the Searcher and Master levels, the whisper and add-friend buttons of the nickname
		// menu are relabeled and rebound to Kick and Block; other levels keep the prefab's
		// bindings.
		case GM.GMLv.Searcher :
		case GM.GMLv.Master :
			{
				Transform btn_q1 = set_otherMenu.Find( "bt_Whisper" );
				Transform btn_q2 = set_otherMenu.Find( "bt_AddFriends" );
				btn_q1.GetChild(0).GetComponent<UILabel>().text = "Chat Block";
				btn_q2.GetChild(0).GetComponent<UILabel>().text = "Accout BLock";

				EventDelegate.Set( btn_q1.GetComponent<UIButton>().onClick, new EventDelegate.Callback(Kick) );
				EventDelegate.Set( btn_q2.GetComponent<UIButton>().onClick, new EventDelegate.Callback(Block) );
			}
				break;
		}
	}


	public void Kick()
	{
		// Each GM action checks the level again before showing its yes/no popup.
		if( DordeRex.Singleton<UserManager>.Instance.GetGMLevel() < GM.GMLv.Searcher )
			return;

		// Targets whisperNick, which ClickNickName sets when a nickname is clicked.
		string text = "[" + whisperNick + "]  [c][ff0000]Mute ![-][/c]";
		GameManager.Instance.CommonPopup( GameManager.eCommonPopupType.YESNO, text, KickConfirm );
	}

	public void KickConfirm()
	{
		DordeRex.Singleton<UserManager>.Instance.GMC_Chat_Block( whisperNick, Localization.Get( "blockMsg_Chat" ) );
	}

	public void Block()
	{
		if( DordeRex.Singleton<UserManager>.Instance.GetGMLevel() < GM.GMLv.Searcher )
			return;

		string text = "[" + whisperNick + "]  [c][ff0000]Block ![-][/c]";
		GameManager.Instance.CommonPopup( GameManager.eCommonPopupType.YESNO, text, BlockConfirm );
	}

	public void BlockConfirm()
	{
		DordeRex.Singleton<UserManager>.Instance.GMC_BlockUser( whisperNick, Localization.Get( "blockMsg_Chat" ) );
	}


	void OnStartUI()
	{
		// Without network play nothing is refreshed and the window keeps what it last showed.
		if( DordeRex.Singleton<NetManager>.Instance.IsNetworkPlay() == false )
		{
			return;
		}

		BetterList<string> textList = GameManager.Instance.ConsoleTextList;
		
		cur_channel = TNetPacket<NetChat>.Instance._chat.UseChannel;
		RefreshChannelUI();

		AllPopUpOff();

		if( DordeRex.Singleton<SceneManager>.Instance.IsHouse() )
		{
			transform.parent.Find("bt_close").gameObject.SetActive(false);
		}
		else
		{
			transform.parent.Find("bt_close").gameObject.SetActive(true);
		}

		mode = TNetPacket<NetChat>.Instance.GetMode();
		if( mode == (int)UI_ConsoleWindow.eCHAT_MODE.MODE_WHISPER )
		{
			whisperNick = TNetPacket<NetChat>.Instance.GetWhisperNick();
		}

		// With a clan id of 0, the clan tab is hidden and a stored clan-chat mode falls back to
		// normal.
		if( DordeRex.Singleton<ClanManager>.Instance.GetID() == 0 )
		{
			set_mode.Find( "bt_clan").gameObject.SetActive(false);

			if( mode == (int)UI_ConsoleWindow.eCHAT_MODE.MODE_CLANCHAT )
			{
				mode = (int)UI_ConsoleWindow.eCHAT_MODE.MODE_NORMAL;
			}
		}
		else
		{
			set_mode.Find( "bt_clan").gameObject.SetActive(true);
		}

		// The field already holds this mode, so a rebuild of the list here depends on isNew.
		SetMode_Direct(mode);
		mInput.label.text = Localization.Get("chatGuide");
	}

	void OnCloseUI()
	{
	}

	public void OnClose()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI( eGUISetID.Chatting );
	}

	public void InputDirect( string _txt )
	{
		mInput.value = _txt;
	}

	public void ClickSub()
	{
		switch( mode )
		{
		case 0:
			// Channel 0 is treated as not connected: instead of opening the channel popup, the
			// window closes and a reconnect is requested with the clan id.
			if(cur_channel==0)
			{
				GameManager.Instance.SimpleError("Reconnecting");
				DordeRex.Singleton<UI_Control>.Instance.CloseUI( eGUISetID.Chatting );
				TNetPacket<NetChat>.Instance.CheckConnectProc( DordeRex.Singleton<ClanManager>.Instance.GetID() );
				return;
			}
			OpenChannelUI();
			break;
		case 1:
			OpenSearchUI();
			break;
		case 2:
			break;
		}
	}


	void OpenSearchUI()
	{
		AllPopUpOff();
		set_search.gameObject.SetActive( true );
	}

	public void CloseSearchUI()
	{
		set_search.gameObject.SetActive( false );
	}
	
	public void SearchUser( string _key )
	{
		string nickName = set_search.GetChild(0).GetComponent<UIInput>().value;
		if( string.IsNullOrEmpty( nickName ) )
		{
			return;
		}

		// Uses the same protocol and parameters as ButtonRequestFriend, but here the response only
		// supplies the nickname to whisper.
		const ushort PROTOCOL_VISIT = 2101;

		ActionParam actParam = new ActionParam();
		actParam["friendUserId"] = 0;
		actParam["friendNickName"] = nickName;
		actParam["RequestType"] = 2;
		actParam["KnightDataType"] = 0;
		GameAction.Send( PROTOCOL_VISIT, actParam, false, Search_CB );
	}

	public void Search_CB( eNetReceiveType type, GameAction gameAction )
	{
		ActionResult action = gameAction.GetResponseData();

		// Any nonzero result code ends the callback without a message.
		int resultCode = (int) action["resultCode"];
		if( resultCode != 0 )
		{
			return;
		}

		string nickName = action["NickName"].ToString();

		SetWhisperNick( nickName );
		CloseSearchUI();
	}

	public void SetShowChat()
	{
		bool status = UIToggle.current.value;
		TNetPacket<NetChat>.Instance.SetShowChat( status );
	}

	void AllPopUpOff()
	{
		set_channel.gameObject.SetActive( false );
		set_search.gameObject.SetActive( false );
		set_otherMenu.gameObject.SetActive( false );
	}

	
	void OpenChannelUI()
	{
		input_channel = 0;
		set_channel.Find( "txt_newNumber" ).GetComponent<UILabel>().text = input_channel.ToString();

		AllPopUpOff();
		set_channel.gameObject.SetActive( true );
	}

	public void CloseChannelUI()
	{		
		set_channel.gameObject.SetActive( false );
	}

	public void AddChannelNumber()
	{
		// Digits are added only while the value is at most 999, which caps it at four digits; for
		// example, 123 then 4 gives 1234, and later digits are ignored.
		if( input_channel > 999 )
		{
			return;
		}

		int num = UIButton.current.GetComponent<ButtonHelper>().index;
		input_channel *= 10;
		input_channel += num;
		set_channel.Find( "txt_newNumber" ).GetComponent<UILabel>().text = input_channel.ToString();
	}

	public void DeleteChannelNumber()
	{
		// Integer division drops the last digit; 1234 becomes 123, and 0 stays 0.
		input_channel /= 10;
		set_channel.Find( "txt_newNumber" ).GetComponent<UILabel>().text = input_channel.ToString();
	}

	public void MoveChannel()
	{
		if( DordeRex.Singleton<NetManager>.Instance.IsNetworkPlay() == false )
		{
			return;
		}

		TNetPacket<NetChat>.Instance._chat.moveChannel( input_channel );

		CloseChannelUI();
	}

	public void SetMode()
	{
		// This local shadows the field; SetMode_Direct updates the field, and then the choice is
		// stored in NetChat.
		int mode = UIButton.current.GetComponent<ButtonHelper>().index;
		SetMode_Direct( mode );
		TNetPacket<NetChat>.Instance.SetMode( mode );
	}

	public void SetMode_Direct( int _mode )
	{
		// set_mode's children at indices 0 to 2 must be the mode buttons in mode order.
		set_mode.Find( "mark_selection" ).localPosition = set_mode.GetChild( _mode ).localPosition;

		string title = string.Empty;
		BetterList<string> stl = new BetterList<string>();

		switch( (eCHAT_MODE)(_mode) )
		{
		case eCHAT_MODE.MODE_NORMAL :
			if(cur_channel>0 )
				title = Localization.Get("Channel") + " " + cur_channel.ToString();
			else
				title = Localization.Get("Connecting");

			// Normal and whisper modes both show ConsoleTextList; only clan chat uses its own
			// list.
			stl = GameManager.Instance.ConsoleTextList;
			break;
		case eCHAT_MODE.MODE_WHISPER :
			title = whisperNick;
			if( string.IsNullOrEmpty( title ) )
			{
				title = Localization.Get( "Search" );
			}
			title = "[c][ff00ff]" + title + "[-][/c]";
			stl = GameManager.Instance.ConsoleTextList;
			break;
		case eCHAT_MODE.MODE_CLANCHAT:
			title = "[c][00ffff]" + Localization.Get( "Guild Ch" ) + "[-][/c]";
			stl = GameManager.Instance.ConsoleTextClanChatList;
			break;
		}

		// The list is rebuilt only on a mode change or the first call; otherwise only the title
		// changes.
		if( mode != _mode || isNew == true ) 
		{
			textList.Clear();
			if( stl != null )
			{
				int size = stl.size;
				for( int i = 0; i < size; ++i )
				{
					textList.Add( stl[i] );
				}
			}

			mode = _mode;
			isNew = false;
		}

		bt_sub.GetChild( 0 ).GetComponent<UILabel>().text = title;
	}

	public void RefreshChannelUI()
	{
		cur_channel = TNetPacket<NetChat>.Instance._chat.UseChannel;

		if( mode == (int)eCHAT_MODE.MODE_NORMAL )
		{
			if(cur_channel>0)
				bt_sub.GetChild( 0 ).GetComponent<UILabel>().text = Localization.Get("Channel") + " " + cur_channel.ToString();
			else
				bt_sub.GetChild( 0 ).GetComponent<UILabel>().text = Localization.Get("Connecting");
				
		}
		// Each refresh also posts the current channel as a chat line, which AddChat drops in
		// clan-chat mode.
		string text = string.Format( Localization.Get( "move_channel" ), cur_channel );
		AddChat( "[c][ff00ff]" + text + "[-][/c]" );
	}

	public void MoveFailChannel()
	{
		string text = Localization.Get( "max_channel" );
		AddChat( "[c][ff00ff]" + text + "[-][/c]" );
	}

	public void AddChat( string _txt )
	{
		// In clan-chat mode, general lines are not shown; AddClanChat has no such check.
		if( mode == (int)eCHAT_MODE.MODE_CLANCHAT )
		{
			return;
		}

		textList.Add( _txt );
	}

	public void AddClanChat( string _txt )
	{
		textList.Add( _txt );
	}

	public void ClickNickName(string _nick)
	{
		whisperNick = _nick;

		set_otherMenu.gameObject.SetActive( true );
		// The menu is placed at the last UI camera hit point.
		set_otherMenu.position = UICamera.lastHit.point;
	}

	public void CloseMiniPopUp()
	{
		set_otherMenu.gameObject.SetActive( false );
	}

	public void SetWhisperNick( string _nick )
	{
		whisperNick = _nick;
		TNetPacket<NetChat>.Instance.SetWhisperNick( whisperNick );
		// Switches to whisper mode 1. NetChat keeps the nickname, and OnStartUI reads it back when
		// the stored mode is whisper.
		SetMode_Direct( 1 );
	}

	public void ButtonWhisperNick()
	{
		SetWhisperNick( whisperNick );
		set_otherMenu.gameObject.SetActive( false );
	}

	public void ButtonRequestFriend()
	{
		const ushort PROTOCOL_VISIT = 2101;

		ActionParam actParam = new ActionParam();
		actParam["friendUserId"] = 0;
		actParam["friendNickName"] = whisperNick;
		actParam["RequestType"] = 2;
		actParam["KnightDataType"] = 0;
		GameAction.Send( PROTOCOL_VISIT, actParam, false, RequestFriend );

		set_otherMenu.gameObject.SetActive( false );
	}

	public void RequestFriend( eNetReceiveType type, GameAction gameAction )
	{
		ActionResult action = gameAction.GetResponseData();

		int resultCode = (int) action["resultCode"];
		if( resultCode != 0 )
		{
			return;
		}

		int friendUserId = (int)action["UserId"];
		FriendManager.Instance.Send_RequestFriend((int)FriendManager.RequestType.REQUEST, friendUserId, 0);
	}

	public void OnSubmit()
	{
		if( textList != null )
		{
			string text = NGUIText.StripSymbols( mInput.value );
			string text_color = "[c][009900]" + text + "[-][/c]";

			if( string.IsNullOrEmpty( text ) == false )
			{
				// A leading '#' followed by at least one character is sent as a coupon code, so
				// "#ABC" uses "ABC"; it never goes out as chat.
				if(text[0]=='#' && text.Length>1)
				{
					string code = text.Substring(1);
					NetUser.ReqCouponUse(code);

					mInput.value = string.Empty;
					mInput.isSelected = false;
					return;
				}

				// When NetChat is not valid the text is dropped, but the input is still cleared.
				if( TNetPacket<NetChat>.Instance.IsValid() )
				{
					switch( mode )
					{
					case 0 :
						TNetPacket<NetChat>.Instance.SendNormalMessage( text );
						break;
					case 1 :
						// Whisper needs a nickname; without one the text is discarded.
						if( whisperNick != string.Empty )
						{
							TNetPacket<NetChat>.Instance.SecretMessage( text, whisperNick );
						}
						break;
					case 2 :
						TNetPacket<NetChat>.Instance.SendGuildMessage( text );
						break;
					}
				}

				mInput.value = string.Empty;
				mInput.isSelected = false;
			}
		}
	}
}
