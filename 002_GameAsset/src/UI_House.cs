using System;
using System.Collections;
using System.Collections.Generic;
using GameAsset;
using TalvoLio;
using DordeRex;
using UnityEngine;

/// <summary>
/// The home screen of the House scene (the scene's "ui" object): the top bar, the shortcut menus,
/// the knight list and team marks, the game-mode panel, the build icons over the buildings, the
/// speech bubble and the idle mode. Each UIOn_ call loads its screen's prefab once, registers it
/// with UI_Control and opens it through UI_Control.StartUI.
/// </summary>
public partial class UI_House : MonoBehaviour
{
	public Transform topBar;
	public Transform shortCut_main_c;	// 메인 메뉴(중앙)
	public Transform shortCut_main_c2;	// 길드 레벨, 이름, vip
	public Transform shortCut_main_r;	// 메인 메뉴(우측)
	public Transform shortCut_main_l;	// 메인 메뉴(좌측)
	public Transform shortCut_side;		// 사이드 메뉴
	public Transform bg_pattern;
	public Transform bt_close;
	public Transform cam_extra;			// 캐릭터 정보를 보여주는 카메라
	public Transform weaponParent;		// 무기 강화때 보여주는 무기
	public Transform set_character_info;
	public Transform set_gameMode;
	public Transform ui_nameCard;
	public Transform txt_speech;
	public GameObject txt_nickName;
	public GameObject set_buildIcon;
	public GameObject set_nextWork;
	public GameObject set_boostItem;
	public Transform icon_friendQuest;
	public Transform mark_tutorial;
	public Transform set_diamond;
	public Transform set_clover;
	public Transform goldEmitter;
	public GameObject uiRoot;
	// The components last: the screens below read the ones above when they wake.
	public UILabel txt_totalAtk;
	public TweenAlpha bg_black;
	public MenuCharacterList menu_character;
	public UI_SelectTeam script_selectTeam;

	Transform set_world;
	Transform set_gameMode_Explore;
	Transform set_gameMode_Pvp;
	Transform set_gameMode_Defense;
	Transform set_gameMode_Weekly;
	Transform set_gameMode_Undead;
	Transform set_gameMode_Arena;
	Transform set_friendQuest;
	Transform set_guildQuest;
	Transform set_dispatch;
	Transform set_roulette;
	Transform set_shopMaterial;
	Transform set_changeNick;
	Transform set_gachaShop;
	Transform set_shop;
	Transform set_shop_specialWing;
	Transform set_book;
	Transform set_chatting;
	Transform set_teamSet;
	Transform set_invenEquip;
	Transform set_pop_detail;
	Transform set_pop_transcend;
	Transform set_pop_compose;
	Transform set_pop_material;
	Transform set_pop_combine;
	Transform set_popup_short;
	Transform set_levelGrade;
	Transform set_polishing;
	Transform set_weaponUpgrade;
	Transform set_guide_pvp;
	Transform set_guide_arena;
	Transform set_guide_clanWar;
	Transform set_option;
	Transform set_present;
	Transform set_present3;
	Transform set_LvUpReward;
	Transform set_banner;
	Transform set_eventBanner;
	Transform set_eventShare;
	Transform set_recommend;
	Transform set_master;
	Transform set_cheat;
	Transform set_shop_bluepay;
	Transform set_deliveryQuest;
	Transform set_invenGuildItem;
	Transform set_linkShare;
	Transform set_screenShot;
	Transform set_clanWar;
	Transform set_gachaRewardInfo;
	Transform set_shop_levelup;

	Camera_Main_House script_cam;
	UILabel txt_cash;

	int cash = 0, diamond = 0;
	int guildLv = 1;
	int totalAtkPoint = 0;
	int curShopIndex = 0;
	int areaIndex = (int)HouseArea.Common;
	bool battleReady = false;
	bool uiOff = false;
	bool sleepMode = false;
	bool supportsImageEffects;
	float idleTime = 0;
	float speechDelay = 0;
	Vector3 npcOriginPos = Vector3.zero;
	Quaternion npcOriginRot = Quaternion.identity;

	void Awake()
	{
		uiRoot = GameObject.FindWithTag("pack_ui");
		script_cam = Camera.main.GetComponent<Camera_Main_House>();
		txt_cash = topBar.Find("box_cash/num_cash").GetComponent<UILabel>();
		UI_Control.Instance.RegistUI(eGUISetID.KnightInfo, eTwinUI_Type.Scale, eGUILayer.Main1, set_character_info, set_character_info, "OnStartUI", "OnCloseUI");
		EventDelegate.Add(shortCut_main_r.Find("bt_ads").GetComponent<UIButton>().onClick, UIOn_Ads);
		SceneManager.Instance.OnEnterScene(eSceneType.House);
		// With image effects available, blur handles dimming, so the black overlay only goes to
		// half alpha.
		if (SystemInfo.supportsImageEffects)
		{
			supportsImageEffects = true;
			bg_black.to = 0.5f;
		}
	}

	void Start()
	{
		GameManager.Instance.SetInit();
		Time.timeScale = 1;
		StageManager.Instance.SetRepeatMode(false);
		StageManager.Instance.SetDirectClearMode(false);

		RefreshCashUI(false);
		RefreshDiamond(false);
		RefreshGuildLevel();
		RefreshVipLevel();
		RefreshBuildIconName();
		RefreshBuildIconPoint();
		CheckStarOrb();
		RefreshTutorialMark();

		// The stage scores and this week's challenge, as the server holds them.
		if (PrinoNia.NetManager.Instance.IsNetworkPlay())
			GameAction.Send(defActionType.LoadStageScore, new ActionParam(), false, PrinoNia.NetStage.Recv_LoadStageScore);
	}

	void OnDestroy()
	{
		UI_Control.Instance.ClearData();
	}

	void Update()
	{
		// Time with no window open counts toward idle mode; after a minute the working interface
		// is hidden until WakeSleepMode.
		if (sleepMode || UI_Control.Instance.GetOpenUICount() > 0)
			return;

		idleTime += Time.deltaTime;
		if (idleTime > 60f)
		{
			sleepMode = true;
			UnuseUIOff(true);
		}
	}

	//==============================================================
	// Tutorial
	//==============================================================

	/// <summary> The tutorial's pointing mark on target (hidden when not visible). </summary>
	public void Mark_Tutorial(bool isVisible, Transform target, Vector3 offset = default(Vector3))
	{
		if (!isVisible || target == null)
		{
			mark_tutorial.gameObject.SetActive(false);
			return;
		}
		mark_tutorial.parent = target;
		mark_tutorial.localPosition = offset;
		mark_tutorial.localScale = Vector3.one;
		mark_tutorial.gameObject.SetActive(true);
	}

	/// <summary>
	/// Step 1 of the tutorial leads the knight list to its knight _con_chaCount (counted from 0, as
	/// the list's slots are): the mark points at the new-knight button past the last knight until
	/// that knight has joined, which completes the step. Step 2 is the first exploration: the mark
	/// points at the explore button of the game-mode panel (the explore screen marks its own start
	/// button). Other steps are marked by the screens they happen on.
	/// </summary>
	public void RefreshTutorialMark()
	{
		int index = GameManager.Instance.GetTutorialIndex();
		int chaCount = index < 0 ? 0 : AssetManager.Instance.Tutorial[index]._con_chaCount;
		if (chaCount > 0 && KnightManager.Instance.GetCount() > chaCount)
		{
			GameManager.Instance.CompleteTutorialIndex();
			index = GameManager.Instance.GetTutorialIndex();
			chaCount = 0;
		}
		if (chaCount > 0)
		{
			// The house's control may ask before the knight list is made (GameManager.CheckTutorial
			// in its Awake); Start asks again.
			if (menu_character != null)
				menu_character.ShowTutorialMark(true);
		}
		else if (index == 2 && IsShowGameMode() && !UI_Control.Instance.IsOpenUI(eGUISetID.GameMode_Explore))
		{
			Mark_Tutorial(true, set_gameMode.GetComponent<UI_GameMode>().GetButton_Explore(), Vector3.zero);
		}
		else
		{
			Mark_Tutorial(false, null, Vector3.zero);
		}
	}

	//==============================================================
	// Screen state
	//==============================================================

	public void SetBg_pattern(bool _on, int _colorIndex)
	{
		// The flat-colour pattern is the fallback when image effects are unsupported. Any index
		// outside 1 to 4 gets the same colour as index 1.
		if (!supportsImageEffects)
		{
			Color _targetColor = new Color(0.13f, 0.12f, 0.27f);
			switch (_colorIndex)
			{
				case 2: _targetColor = new Color(0.3f, 0.09f, 0.15f); break;
				case 3: _targetColor = new Color(0.1f, 0.3f, 0.11f); break;
				case 4: _targetColor = new Color(0.19f, 0.07f, 0.19f); break;
			}
			bg_pattern.renderer.material.color = _targetColor;
			bg_pattern.gameObject.SetActive(_on);
		}
		else
		{
			BlurOn(_on);
		}
	}

	public void BlurOn(bool _on)
	{
		if (supportsImageEffects)
		{
			Camera.main.GetComponent<BlurSimple>().enabled = _on;
		}
		if (_on)
		{
			// The black overlay is skipped while the pattern background already covers the screen.
			if (bg_pattern.gameObject.activeInHierarchy)
				return;
			bg_black.gameObject.SetActive(true);
			bg_black.PlayForward();
		}
		else
		{
			bg_black.PlayReverse();
		}
	}

	public void ShowCloseButton(bool _bool)
	{
		bt_close.gameObject.SetActive(_bool);
	}

	public void HideTopBar(bool _on)
	{
		topBar.gameObject.SetActive(!_on);
	}

	/// <summary>
	/// true hides the working interface (while a screen is open, or in idle mode); false brings
	/// the menus back. Both reset the idle count.
	/// </summary>
	public void UnuseUIOff(bool _on)
	{
		uiOff = _on;
		shortCut_main_c.gameObject.SetActive(!_on);
		shortCut_main_r.gameObject.SetActive(!_on);
		shortCut_main_l.gameObject.SetActive(!_on);
		set_gameMode.gameObject.SetActive(!_on && battleReady);
		set_buildIcon.SetActive(!_on && KnightManager.Instance.GetRideKnightCode() == 0);
		if (_on)
		{
			StartCoroutine(DisplaySpeechOff(0));
			ui_nameCard.gameObject.SetActive(false);
		}
		else
		{
			HideTopBar(false);
			ResetSideMenu();
		}
		txt_nickName.SetActive(_on);
		idleTime = 0;
	}

	public bool IsUiOff()
	{
		return uiOff;
	}

	/// <summary>
	/// Any user activity calls this. The hidden interface comes back only from idle mode and when
	/// no window is open.
	/// </summary>
	public void WakeSleepMode()
	{
		idleTime = 0;
		if (sleepMode)
		{
			sleepMode = false;
			if (UI_Control.Instance.GetOpenUICount() == 0)
			{
				UnuseUIOff(false);
			}
		}
	}

	public void ResetSideMenu()
	{
		shortCut_side.gameObject.SetActive(false);
	}

	public void HideRecommend()
	{
		shortCut_side.Find("bt_recommend").gameObject.SetActive(false);
	}

	public void HideAdsButton()
	{
		shortCut_main_r.Find("bt_ads").gameObject.SetActive(false);
	}

	public void SetNight()
	{
		shortCut_main_c2.Find("icon_day").GetComponent<UISprite>().spriteName = "icon_night2";
	}

	public void SetArea(int _index)
	{
		areaIndex = _index;
	}

	public void ShowNextWork(bool _on)
	{
		set_nextWork.SetActive(_on);
	}

	/// <summary> While a knight rides, the build icons are hidden. </summary>
	public void RideOn(bool _on)
	{
		set_buildIcon.SetActive(!_on);
	}

	public void ShowBoostItem(bool _on)
	{
		set_boostItem.SetActive(_on);
	}

	//==============================================================
	// Top bar
	//==============================================================

	public void RefreshCashUI(bool _animation)
	{
		int cash_check = GuildManager.Instance.GetCash();
		if (_animation)
		{
			StartCoroutine(GameManager.Instance.PointAnimation(txt_cash, 0, 1, cash, cash_check));
		}
		else
		{
			txt_cash.text = cash_check.ToString();
		}
		cash = cash_check;
	}

	public void RefreshDiamond(bool _animation)
	{
		UILabel _text = set_diamond.GetChild(0).GetComponent<UILabel>();
		int diamond_check = GuildManager.Instance.GetDiamond();
		if (_animation)
		{
			StartCoroutine(GameManager.Instance.PointAnimation(_text, 0, 1, diamond, diamond_check));
		}
		else
		{
			_text.text = diamond_check.ToString();
		}
		diamond = diamond_check;
	}

	public void RefreshClover()
	{
		set_clover.GetChild(0).GetComponent<UILabel>().text = GuildManager.Instance.GetClover().ToString();
	}

	public void RefreshGuildLevel()
	{
		guildLv = GuildManager.Instance.GetLevel();
		shortCut_main_c2.Find("num_LV").GetComponent<UILabel>().text = guildLv.ToString();
		shortCut_main_c2.Find("txt_name").GetComponent<UILabel>().text = UserManager.Instance.NickName;
		txt_nickName.GetComponent<UILabel>().text = UserManager.Instance.NickName;
	}

	public void RefreshVipLevel()
	{
		int _vipLevel = GuildManager.Instance.GetVIPLevel();
		Transform btnVip = shortCut_main_c2.Find("bt_vip");
		// VIP level 0 hides the button.
		btnVip.gameObject.SetActive(_vipLevel > 0);
		btnVip.GetChild(0).GetComponent<UILabel>().text = _vipLevel.ToString();
	}

	public void EmitOn_Stone(int _type, int _amount)
	{
		goldEmitter.localPosition = ItemPopupManager.Instance.GetLastPosY() * Vector3.up;
		// Caps the particle count at 10, whatever the amount.
		goldEmitter.GetComponent<Emitter_mesh>().EmitOn_Stone(_type, Mathf.Min(_amount, 10));
	}

	//==============================================================
	// Knights and the team
	//==============================================================

	/// <summary> Battle ready: the team marks and the game-mode panel are shown. </summary>
	public void BattleReady(bool _on, bool _force)
	{
		if (battleReady == _on && !_force)
			return;

		battleReady = _on;
		menu_character.BattleReady(_on);
		for (int i = 0; i < 3; i++)
		{
			AddTeamMark(i, KnightManager.Instance.GetGameTeamPlayer(i));
		}
		script_selectTeam.gameObject.SetActive(_on);
		set_gameMode.gameObject.SetActive(_on && !uiOff);
		RefreshTutorialMark();
	}

	public bool IsBattleReady()
	{
		return battleReady;
	}

	/// <summary> A knight picked in battle ready joins the team, or leaves it when already in. </summary>
	public void BattleReady_Add(KnightPlayer _knightPlayer, bool _refresh)
	{
		int teamIndex = _knightPlayer.IsGameTeam();
		if (teamIndex >= 0)
		{
			KnightManager.Instance.SetGameTeamId(teamIndex, 0);
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				if (KnightManager.Instance.GetGameTeamPlayer(i) == null)
				{
					KnightManager.Instance.SetGameTeamId(i, _knightPlayer.id);
					break;
				}
			}
		}

		for (int i = 0; i < 3; i++)
		{
			AddTeamMark(i, KnightManager.Instance.GetGameTeamPlayer(i));
		}
		if (_refresh)
		{
			script_selectTeam.DrawSelectKnightIcon();
		}
	}

	/// <summary> Fills the empty team slots with the strongest knights that are free. </summary>
	public void AutoDeck()
	{
		for (int i = 0; i < 3; i++)
		{
			if (KnightManager.Instance.GetGameTeamPlayer(i) != null)
				continue;

			KnightPlayer best = null;
			int bestPoint = -1;
			for (int k = 0; k < KnightManager.Instance.GetCount(); k++)
			{
				KnightPlayer player = KnightManager.Instance.ltKnightPlayer[k];
				if (player.IsGameTeam() >= 0 || player.GetEnterRaid())
					continue;
				int point = KnightManager.Instance.AttackPointUI(player);
				if (point > bestPoint)
				{
					best = player;
					bestPoint = point;
				}
			}
			if (best == null)
				break;
			KnightManager.Instance.SetGameTeamId(i, best.id);
		}

		for (int i = 0; i < 3; i++)
		{
			AddTeamMark(i, KnightManager.Instance.GetGameTeamPlayer(i));
		}
		script_selectTeam.DrawSelectKnightIcon();
	}

	/// <summary> The team mark of a team slot goes on the knight's slot in the list, or away. </summary>
	public void AddTeamMark(int _teamIndex, KnightPlayer _knightPlayer)
	{
		if (_knightPlayer == null)
		{
			menu_character.RemoveTeamMark(_teamIndex);
			return;
		}
		menu_character.AddTeamMark(_teamIndex, KnightManager.Instance.FindIndex(_knightPlayer.id));
	}

	public bool IsShowKnightList()
	{
		return menu_character.gameObject.activeInHierarchy;
	}

	public void ShowKnightList(bool _on)
	{
		menu_character.gameObject.SetActive(_on);
	}

	public void SetTotalAtkPoint(int _point)
	{
		totalAtkPoint = _point;
		txt_totalAtk.text = _point.ToString();
	}

	public int GetTotalAtkPoint()
	{
		return totalAtkPoint;
	}

	public void RefreshCharacterSlot(long _knightId)
	{
		menu_character.DrawKnightSlot_ID(_knightId);
	}

	public void RefreshCharacterSlotAll()
	{
		for (int i = 0; i < KnightManager.Instance.GetCount(); i++)
		{
			menu_character.DrawKnightSlot(i);
		}
	}

	/// <summary> The knight list's new mark shows while any knight can be upgraded. </summary>
	public void KnightUnlockCheck()
	{
		bool upgrade = false;
		for (int i = 0; i < KnightManager.Instance.GetCount(); i++)
		{
			if (KnightManager.Instance.ltKnightPlayer[i].CheckUpgradeKnight())
			{
				upgrade = true;
				break;
			}
		}
		menu_character.NewMark(upgrade);
	}

	public void DispatchStart(KnightPlayer _knightPlayer)
	{
		menu_character.DispatchStart(_knightPlayer);
	}

	public void DispatchFinish(KnightPlayer _knightPlayer)
	{
		menu_character.DispatchFinish(_knightPlayer);
	}

	public void RefreshNameCard(KnightPlayer _knightPlayer)
	{
		if (_knightPlayer == null)
			return;

		Transform setBar = ui_nameCard.Find("gauge_energy");
		int _energy = _knightPlayer.GetActionEnergy();
		GameManager.Instance.SetEnergyGauge(_energy, setBar);
		setBar.Find("num_count").GetComponent<UILabel>().text = _energy.ToString();
		ui_nameCard.Find("num_level").GetComponent<UILabel>().text = _knightPlayer.level.ToString();
		Transform setName = ui_nameCard.Find("txt_name");
		setName.GetComponent<UILabel>().text = _knightPlayer.GetCharName();
		setName.GetChild(0).gameObject.SetActive(_knightPlayer.CheckUpgradeKnight());
	}

	public int GetWeaponEquipGrade(KnightPlayer _knightPlayer, int _plusLevel)
	{
		int _equipLevel = (int)_knightPlayer.weaponLevel + _plusLevel;
		AssetKnightWeapon _asset = AssetManager.Instance.KnightWeapon.Find(_equipLevel);
		// A level past the weapon table yields grade 0.
		if (_asset == null)
			return 0;
		return _asset._equipGrade;
	}

	public string GetWeaponSprName(KnightPlayer _knightPlayer, int _plusLevel)
	{
		int _equipGrade = (int)_knightPlayer.weaponLevel + _plusLevel;
		// The sprite tier is the level divided by 10, plus 1.
		return "weapon_" + _knightPlayer.assetData._resName + (_equipGrade / 10 + 1).ToString();
	}

	//==============================================================
	// Game mode panel
	//==============================================================

	public bool IsShowGameMode()
	{
		return set_gameMode.gameObject.activeInHierarchy;
	}

	public void ShowGameModeMain()
	{
		set_gameMode.GetComponent<UI_GameMode>().ShowMainMenu();
	}

	/// <summary> The camera goes back to the start of the house. </summary>
	public void GotoHome()
	{
		script_cam.SetPosX_Direct(0, false);
	}

	//==============================================================
	// House objects
	//==============================================================

	public void ShowNPC(bool _on, int _type)
	{
		// Showing saves the NPC's pose and hiding restores it, so calls alternate.
		HiBuildData pBuild = BuildManager.Instance.FindNpcByBuildType(_type);
		Transform houseBase = GameObject.FindWithTag("houseBase").transform;
		Transform target = houseBase.Find(pBuild.m_Assset._objName);

		if (_on)
		{
			npcOriginPos = target.position;
			npcOriginRot = target.rotation;
			target.position = new Vector3(-4, 45, 0);
			target.rotation = Quaternion.Euler(0, 30, 0);
		}
		else
		{
			target.position = npcOriginPos;
			target.rotation = npcOriginRot;
		}

		Transform _camTrans = Camera.main.transform;
		Vector3 _camPos = _camTrans.position;
		// The extra camera is centred on x 0 and raised 50 units above the main camera.
		_camPos.x = 0;
		_camPos.y += 50;
		GameManager.Instance.SetExtraCam(_on, _camPos, _camTrans.rotation, (int)Camera.main.fieldOfView, true, 30);
	}

	public void MoveCam_chaInfo(float _value)
	{
		MoveTargetPos move = cam_extra.GetComponent<MoveTargetPos>();
		// Stops any running extra-camera move before starting a new slide along x.
		script_cam.StopExtraCamPos();
		move.SetTargetPosAxis(0, _value);
		move.MoveOn(true);
	}

	public void MoveCam_chaInfoDirect(float _value)
	{
		cam_extra.localPosition = new Vector3(_value, cam_extra.localPosition.y, cam_extra.localPosition.z);
	}

	// The build icon over each building is the child of set_buildIcon named by the building's
	// index (AssetBuildData._index); its points are those of the building with id index + 1.
	Transform BuildIcon(int _index)
	{
		return set_buildIcon.transform.Find(_index.ToString());
	}

	public void BuildIconAlarm(bool _on, int _buildType)
	{
		AssetBuildData asset = AssetManager.Instance.BuildList.Find(x => x._buildType == _buildType);
		if (asset == null)
			return;
		BuildIcon(asset._index).Find("icon_alarm").gameObject.SetActive(_on);
	}

	public void RefreshBuildIconPoint_Index(int _index)
	{
		HiBuildData pBuildData = BuildManager.Instance.FindID(_index + 1);
		if (pBuildData == null)
			return;
		BuildIcon(_index).Find("num_point").GetComponent<UILabel>().text = pBuildData.GetPoint().ToString();
	}

	public void RefreshBuildIconPoint()
	{
		List<AssetBuildData> list = AssetManager.Instance.BuildList.m_assetDataList;
		for (int i = 0; i < list.Count; i++)
		{
			RefreshBuildIconPoint_Index(list[i]._index);
		}
	}

	public void RefreshBuildIconName()
	{
		List<AssetBuildData> list = AssetManager.Instance.BuildList.m_assetDataList;
		for (int i = 0; i < list.Count; i++)
		{
			BuildIcon(list[i]._index).Find("txt_name").GetComponent<UILabel>().text = Localization.Get(list[i]._objName);
		}
	}

	/// <summary> The roulette (build type 15) shows its alarm while star orbs are held. </summary>
	public void CheckStarOrb()
	{
		int needItemCode = AssetManager.Instance.ItemList.FindTypeAndIndex((int)eItemType.ITEM_TYPE_MATERIAL, 1)._code;
		BuildIconAlarm(GuildItemManager.Instance.GetItemCodeCount(needItemCode) > 0, 15);
	}

	/// <summary> The material shop (build type 12) shows its alarm while a good is left to buy. </summary>
	public void CheckMaterialShopItem()
	{
		bool left = false;
		for (int i = 0; i < MaterialShopMng.Instance.m_ltGoodsData.Count; i++)
		{
			if (!MaterialShopMng.Instance.m_ltGoodsData[i].m_Data.m_Buying)
			{
				left = true;
				break;
			}
		}
		BuildIconAlarm(left, 12);
	}

	/// <summary> The relay event's mark shows once a day has passed since its last reward. </summary>
	public void RelayEventCheck_CB(int _relayIndex, long _lastRewardTime)
	{
		bool ready = _relayIndex >= 0 && GameManager.Instance.GetDiffDay(UserManager.Instance.GetServerTime(), NetTimeUtil.TimeFromTimestamp(_lastRewardTime)) > 0;
		shortCut_main_l.Find("bt_relay/icon_new").gameObject.SetActive(ready);
	}

	/// <summary> A plus button in the house opens the screen its index names. </summary>
	public void OnClick_PlusButton(int _eventType)
	{
		UI_Control.Instance.StartUI((eGUISetID)_eventType);
	}

	public Transform IconFollow_friend()
	{
		return icon_friendQuest;
	}

	public void ShowFriendQuestIcon()
	{
		icon_friendQuest.gameObject.SetActive(true);
	}

	//==============================================================
	// Speech
	//==============================================================

	public IEnumerator DisplaySpeechOff(float _delay)
	{
		// A countdown already running only gets its time reset.
		if (speechDelay > 0)
		{
			speechDelay = _delay;
			yield break;
		}

		speechDelay = _delay;
		while (speechDelay > 0)
		{
			speechDelay -= Time.deltaTime;
			yield return null;
		}
		txt_speech.gameObject.SetActive(false);
	}

	public bool DisplaySpeechOn(string strMsg, float _duration, bool _force)
	{
		// While idle, speech is dropped unless forced.
		if (uiOff && !_force)
			return false;

		txt_speech.GetComponent<UILabel>().text = strMsg;
		txt_speech.gameObject.SetActive(true);
		StartCoroutine(DisplaySpeechOff(Mathf.Max(_duration, 1f)));
		return true;
	}

	//==============================================================
	// Screens
	//==============================================================

	public void UIOn_World()
	{
		if (set_world == null)
		{
			set_world = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_world");
			UI_Control.Instance.RegistUI(eGUISetID.World, eTwinUI_Type.Scale, eGUILayer.Main1, set_world, set_world, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.World);
	}

	public void UIOn_StageExplore()
	{
		if (set_gameMode_Explore == null)
		{
			set_gameMode_Explore = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gameMode_Explore");
			UI_Control.Instance.RegistUI(eGUISetID.GameMode_Explore, eTwinUI_Type.Scale, eGUILayer.Main1, set_gameMode_Explore, set_gameMode_Explore, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.GameMode_Explore);
	}

	public void UIOn_StagePvp()
	{
		if (set_gameMode_Pvp == null)
		{
			set_gameMode_Pvp = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gameMode_Pvp");
			UI_Control.Instance.RegistUI(eGUISetID.GameMode_Pvp, eTwinUI_Type.Scale, eGUILayer.Main1, set_gameMode_Pvp, set_gameMode_Pvp, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.GameMode_Pvp);
	}

	public void UIOn_StageDefense()
	{
		if (set_gameMode_Defense == null)
		{
			set_gameMode_Defense = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gameMode_Defense");
			UI_Control.Instance.RegistUI(eGUISetID.GameMode_Defense, eTwinUI_Type.Scale, eGUILayer.Main1, set_gameMode_Defense, set_gameMode_Defense, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.GameMode_Defense);
	}

	public void UIOn_Weekly()
	{
		if (set_gameMode_Weekly == null)
		{
			set_gameMode_Weekly = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gameMode_Weekly");
			UI_Control.Instance.RegistUI(eGUISetID.Weekly, eTwinUI_Type.Scale, eGUILayer.Main1, set_gameMode_Weekly, set_gameMode_Weekly, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Weekly);
	}

	public void UIOn_StageUndead()
	{
		if (set_gameMode_Undead == null)
		{
			set_gameMode_Undead = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gameMode_Undead");
			UI_Control.Instance.RegistUI(eGUISetID.GameMode_Undead, eTwinUI_Type.Scale, eGUILayer.Main1, set_gameMode_Undead, set_gameMode_Undead, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.GameMode_Undead);
	}

	public void UIOn_StageArena()
	{
		if (set_gameMode_Arena == null)
		{
			set_gameMode_Arena = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gameMode_Arena");
			UI_Control.Instance.RegistUI(eGUISetID.GameMode_Arena, eTwinUI_Type.Scale, eGUILayer.Main1, set_gameMode_Arena, set_gameMode_Arena, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.GameMode_Arena);
	}

	public void UIOn_StageFriend()
	{
		if (set_friendQuest == null)
		{
			set_friendQuest = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_friendQuest");
			UI_Control.Instance.RegistUI(eGUISetID.FriendQuest, eTwinUI_Type.Scale, eGUILayer.Main1, set_friendQuest, set_friendQuest, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.FriendQuest);
	}

	/// <summary> The guild quest (the game-mode panel's quest button, from guild level 5). </summary>
	public void UIOn_Quest()
	{
		if (set_guildQuest == null)
		{
			set_guildQuest = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_guildQuest");
			UI_Control.Instance.RegistUI(eGUISetID.GuildQuest, eTwinUI_Type.Scale, eGUILayer.Main1, set_guildQuest, set_guildQuest, "OnStartQuestUI", "OnCloseQuestUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.GuildQuest);
	}

	/// <summary> Repeat play asks first: yes starts the stage, no only refreshes the caller. </summary>
	public void UIOn_RepeatPlay(Action _start, Action _close)
	{
		GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("confirm_repeatPlay"), _start, _close);
	}

	public void UIOn_Guide_PVP()
	{
		if (set_guide_pvp == null)
		{
			set_guide_pvp = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_leagueGuide");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Guide_Pvp, eTwinUI_Type.Scale, eGUILayer.Sub1, set_guide_pvp, set_guide_pvp, "", "");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Guide_Pvp);
	}

	public void UIOn_Guide_Arena()
	{
		if (set_guide_arena == null)
		{
			set_guide_arena = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_arenaGuide");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Guide_Arena, eTwinUI_Type.Scale, eGUILayer.Sub1, set_guide_arena, set_guide_arena, "", "");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Guide_Arena);
	}

	public void UIOn_Guide_ClanWar(int _type)
	{
		if (set_guide_clanWar == null)
		{
			set_guide_clanWar = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_leagueGuide4");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Guide_ClanWar, eTwinUI_Type.Scale, eGUILayer.Sub1, set_guide_clanWar, set_guide_clanWar, "", "");
		}
		Transform setUI = UI_Control.Instance.StartUI(eGUISetID.Popup_Guide_ClanWar);
		setUI.GetComponent<UI_Guide>().SetType(_type);
	}

	public void UIOn_Dispatch()
	{
		if (set_dispatch == null)
		{
			set_dispatch = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_dispatch");
			UI_Control.Instance.RegistUI(eGUISetID.Dispatch, eTwinUI_Type.Scale, eGUILayer.Main1, set_dispatch, set_dispatch, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Dispatch);
	}

	public void UIOn_Roulette()
	{
		if (set_roulette == null)
		{
			set_roulette = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_roulette");
			UI_Control.Instance.RegistUI(eGUISetID.Roulette, eTwinUI_Type.Scale, eGUILayer.Main1, set_roulette, set_roulette, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Roulette);
	}

	public void UIOn_ShopMaterial()
	{
		if (set_shopMaterial == null)
		{
			set_shopMaterial = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_shopMaterial");
			UI_Control.Instance.RegistUI(eGUISetID.ShopMaterial, eTwinUI_Type.Scale, eGUILayer.Main1, set_shopMaterial, set_shopMaterial, "OnOpenShopUI", "OnCloseShopUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.ShopMaterial);
	}

	/// <summary> The nickname change over the material shop, which sends the change. </summary>
	public void UIOn_ChangeNick()
	{
		if (set_changeNick == null)
		{
			set_changeNick = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_changeNick");
			UI_Control.Instance.RegistUI(eGUISetID.ChangeNick, eTwinUI_Type.Scale, eGUILayer.Sub1, set_changeNick, set_shopMaterial, "OnStartChangeUI", "");
		}
		UI_Control.Instance.StartUI(eGUISetID.ChangeNick);
	}

	public void UIOn_GachaShop()
	{
		if (set_gachaShop == null)
		{
			set_gachaShop = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gachaShop");
			UI_Control.Instance.RegistUI(eGUISetID.GachaShop, eTwinUI_Type.Position, eGUILayer.Main1, set_gachaShop, set_gachaShop, "OnStartUI", "OnCloseUI");
			UI_Control.Instance.SetBlur(eGUISetID.GachaShop, false);
		}
		UI_Control.Instance.StartUI(eGUISetID.GachaShop);
	}

	public void UIOn_Shop_Gacha()
	{
		UIOn_GachaShop();
	}

	public void UIOn_GachaShop_Delay()
	{
		StartCoroutine(UIOn_GachaShop_Loop());
	}

	/// <summary> Waits one frame before opening the gacha shop. </summary>
	IEnumerator UIOn_GachaShop_Loop()
	{
		yield return null;
		UIOn_GachaShop();
	}

	/// <summary> The gacha shop's reward list; its handlers are on the gacha shop. </summary>
	public void UIOn_GachaRewardInfo()
	{
		if (set_gachaRewardInfo == null)
		{
			set_gachaRewardInfo = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_gachaRewardInfo");
			UI_Control.Instance.RegistUI(eGUISetID.GachaRewardInfo, eTwinUI_Type.Scale, eGUILayer.Sub1, set_gachaRewardInfo, set_gachaShop, "OnStartGachaRewardInfo", "OnCloseGachaRewardInfo");
		}
		UI_Control.Instance.StartUI(eGUISetID.GachaRewardInfo);
	}

	/// <summary>
	/// A new knight joins the list: the first knight of the table that the player lacks and that
	/// nothing locks (UNLOCK.None) is bought for its gold price and comes into the house.
	/// </summary>
	public void UIOn_BuyCha()
	{
		AssetKnightData asset = null;
		for (int i = 0; i < AssetManager.Instance.KnightList.GetCount() && asset == null; i++)
		{
			AssetKnightData data = AssetManager.Instance.KnightList[i];
			if (data._unLockType == UNLOCK.None && KnightManager.Instance.FindCode(data._code) == null)
				asset = data;
		}
		if (asset == null)
			return;
		if (!GuildManager.Instance.ChargeMoney((int)eMoneyType.GOLD, -asset._buyGoldCost, true, (int)GuildManager.SaveData.GUILD_DATA))
		{
			GameManager.Instance.ShortGold();
			return;
		}
		KnightPlayer knightPlayer = KnightManager.Instance.GetCreatePlayer(0, asset._code);
		knightPlayer.SetDefaultKnight(1, 0);
		KnightManager.Instance.CreateKnight(knightPlayer);
		KnightManager.Instance.Save_KnightData(0, (int)knightPlayer.code);
		GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>().LoadKnight(-1, knightPlayer, false, true, Vector3.zero, 0);
		RefreshCharacterSlotAll();
		RefreshTutorialMark();
	}

	public void UIOn_Shop_Event()
	{
		curShopIndex = (int)ShopTabIndex.Event;
		ShowShop();
	}

	public void UIOn_Shop_Gold()
	{
		curShopIndex = (int)ShopTabIndex.Gold;
		ShowShop();
	}

	public void UIOn_Shop_Cash()
	{
		curShopIndex = (int)ShopTabIndex.Cash;
		ShowShop();
	}

	/// <summary> The shop on its last tab (it opens again when the present screen closes). </summary>
	public void ShowShop()
	{
		if (set_shop == null)
		{
			set_shop = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_shop");
			UI_Control.Instance.RegistUI(eGUISetID.Shop, eTwinUI_Type.Position, eGUILayer.Main1, set_shop, set_shop, "OnStartUI", "OnCloseUI");
		}
		// The tab is chosen before opening; an open shop reruns its start for the new tab.
		set_shop.GetComponent<UI_Shop>().SelectTab_Init(curShopIndex);
		if (!UI_Control.Instance.IsOpenUI(eGUISetID.Shop))
		{
			UI_Control.Instance.StartUI(eGUISetID.Shop);
		}
		else
		{
			set_shop.GetComponent<UI_Shop>().OnStartUI();
		}
	}

	public void UIOn_ShopLevelUp()
	{
		if (set_shop_levelup == null)
		{
			set_shop_levelup = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_shop_levelup");
			UI_Control.Instance.RegistUI(eGUISetID.Shop_LevelUp, eTwinUI_Type.Scale, eGUILayer.Main1, set_shop_levelup, set_shop_levelup, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Shop_LevelUp);
	}

	public void ShowWingPackage()
	{
		if (set_shop_specialWing == null)
		{
			set_shop_specialWing = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_shop_specialWing");
			UI_Control.Instance.RegistUI(eGUISetID.Shop_SpecialWing, eTwinUI_Type.Scale, eGUILayer.Main1, set_shop_specialWing, set_shop_specialWing, "OnStartUI", "");
		}
		UI_Control.Instance.StartUI(eGUISetID.Shop_SpecialWing);
	}

	/// <summary> A screen of the house: its prefab loaded once and registered under its id, then opened. </summary>
	void UIOn_Screen(ref Transform _set, string _prefab, eGUISetID _id, string _onFunc, string _offFunc)
	{
		if (_set == null)
		{
			_set = GameManager.Instance.ResourcesLoadGUI(uiRoot, _prefab);
			UI_Control.Instance.RegistUI(_id, eTwinUI_Type.Scale, eGUILayer.Main1, _set, _set, _onFunc, _offFunc);
		}
		UI_Control.Instance.StartUI(_id);
	}

	/// <summary> The options, with the house's part (push, coupon, user info). </summary>
	public void UIOn_Option()
	{
		if (set_option == null)
		{
			set_option = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_option");
			UI_Control.Instance.RegistUI(eGUISetID.OptionInfo, eTwinUI_Type.Active, eGUILayer.Main1, set_option, set_option, "OnStartOptionUI", "OnCloseOptionUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.OptionInfo);
	}

	/// <summary> The day's present (the login calendar); its close opens the shop again. </summary>
	public void UIOn_Present()
	{
		UIOn_Screen(ref set_present, "UI/set_present", eGUISetID.Present, "OnStartUI", "OnCloseUI");
	}

	/// <summary> The relay rewards. </summary>
	public void UIOn_Present3()
	{
		UIOn_Screen(ref set_present3, "UI/set_present3", eGUISetID.Present3, "OnStartUI", "OnCloseUI");
	}

	public void UIOn_LvUpReward()
	{
		UIOn_Screen(ref set_LvUpReward, "UI/set_LvUpReward", eGUISetID.LevelUpReward, "OnStartUI", "");
	}

	public void UIOn_Banner()
	{
		UIOn_Screen(ref set_banner, "UI/set_banner", eGUISetID.Banner, "OnStartUI", "OnCloseUI");
	}

	public void UIOn_EventBanner()
	{
		UIOn_Screen(ref set_eventBanner, "UI/set_eventBanner", eGUISetID.EventBanner, "OnStartUI", "");
	}

	/// <summary> The event share; RewardManager hands it the share state (2027). </summary>
	public void UIOn_EventShare()
	{
		UIOn_Screen(ref set_eventShare, "UI/set_eventShare", eGUISetID.EventShare, "OnStartUI", "");
	}

	/// <summary> The side menu's recommender (bt_recommend, hidden once rewarded). </summary>
	public void UIOn_Recommend()
	{
		UIOn_Screen(ref set_recommend, "UI/set_recommend", eGUISetID.Supporter, "OnStartUI", "");
	}

	/// <summary> The GM's user info; it closes itself for a user without a GM level. </summary>
	public void UIOn_Master()
	{
		UIOn_Screen(ref set_master, "UI/set_master", eGUISetID.Master, "OnOpenMaster", "OnCloseMaster");
	}

	/// <summary> The cheat console; the GM command's reply (NetUser.Recv_GMCommand) goes to it. </summary>
	public void UIOn_Cheat()
	{
		if (!UserManager.Instance.IsDevelopType()) return;
		UIOn_Screen(ref set_cheat, "UI/set_cheat", eGUISetID.Cheat, "OnOpenCheat", "OnCloseCheat");
	}

	/// <summary> The BluePay packages; Pay3rd reads the chosen one. </summary>
	public void UIOn_Shop_Bluepay()
	{
		UIOn_Screen(ref set_shop_bluepay, "UI/set_shop_bluepay", eGUISetID.Shop_Bluepay, "OnStartUI", "OnCloseUI");
	}

	/// <summary> The delivery quest, which levels up the house's buildings. </summary>
	public void UIOn_DeliveryQuest()
	{
		UIOn_Screen(ref set_deliveryQuest, "UI/set_deliveryQuest", eGUISetID.DeliveryQuest, "OnStartUI", "OnCloseUI");
	}

	/// <summary> The guild items; an item's details open over it (UIOn_PopDetail). </summary>
	public void UIOn_InvenGuildItem()
	{
		UIOn_Screen(ref set_invenGuildItem, "UI/set_invenGuildItem", eGUISetID.InvenGuildItem, "OnStartUI", "OnCloseUI");
	}

	public void UIOn_LinkShare()
	{
		UIOn_Screen(ref set_linkShare, "UI/set_linkShare", eGUISetID.LinkShare, "", "");
	}

	public void UIOn_ScreenShot()
	{
		UIOn_Screen(ref set_screenShot, "UI/set_screenShot", eGUISetID.ScreenShot, "OnStartUI", "OnCloseUI");
	}

	/// <summary> The clan war; its battle opens the pvp screen (UIOn_StagePvp). </summary>
	public void UIOn_ClanWar()
	{
		UIOn_Screen(ref set_clanWar, "UI/set_clanWar", eGUISetID.ClanWar, "OnStartUI", "OnCloseUI");
	}

	/// <summary> The ad button (shortCut_main_r/bt_ads): a rewarded ad for gems (type 1). </summary>
	public void UIOn_Ads()
	{
		UnityAdsManager.Instance.ShowRewardAds(1);
	}

	/// <summary> The clan: the reply to the clan members' request (2015) moves to the clan scene. </summary>
	public void UIOn_Clan()
	{
		ClanManager.Instance.Send_RequestClanMemberData();
	}

	public void UIOn_Book()
	{
		if (set_book == null)
		{
			set_book = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_book");
			UI_Control.Instance.RegistUI(eGUISetID.Book, eTwinUI_Type.Scale, eGUILayer.Main1, set_book, set_book, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Book);
	}

	public void UIOn_Chatting()
	{
		// Chat opens only from guild level 5.
		if (guildLv < 5)
		{
			GameManager.Instance.SimpleError_Direct(string.Format(Localization.Get("errorMsg_100"), 5.ToString()));
			return;
		}
		if (set_chatting == null)
		{
			set_chatting = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_chatting");
			UI_Control.Instance.RegistUI(eGUISetID.Chatting, eTwinUI_Type.Scale, eGUILayer.Main1, set_chatting, set_chatting.GetChild(0), "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Chatting);
	}

	public void UIOn_TeamSet()
	{
		if (set_teamSet == null)
		{
			set_teamSet = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_teamSet");
			UI_Control.Instance.RegistUI(eGUISetID.TeamSet, eTwinUI_Type.Scale, eGUILayer.Sub1, set_teamSet, set_teamSet, "OnStartUI", "OnCloseUI");
			UI_Control.Instance.SetBlur(eGUISetID.TeamSet, false);
		}
		UI_Control.Instance.StartUI(eGUISetID.TeamSet);
	}

	public void UIOn_PopDetail()
	{
		if (set_pop_detail == null)
		{
			set_pop_detail = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_pop_detail");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Detail, eTwinUI_Type.Scale, eGUILayer.Sub1, set_pop_detail, set_pop_detail, "", "OnClosePopupUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Detail);
	}

	/// <summary> The short popup (a name and a cost) over the house; false closes it. </summary>
	public void UIOn_PopUpShort(bool _on, string _name, int _value)
	{
		if (!_on)
		{
			UI_Control.Instance.CloseUI(eGUISetID.Popup_Short);
			return;
		}
		if (set_popup_short == null)
		{
			set_popup_short = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_popup_short");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Short, eTwinUI_Type.Scale, eGUILayer.Sub1, set_popup_short, set_popup_short, "", "");
		}
		set_popup_short.Find("txt_name").GetComponent<UILabel>().text = _name;
		set_popup_short.Find("num_cost").GetComponent<UILabel>().text = _value.ToString();
		UI_Control.Instance.StartUI(eGUISetID.Popup_Short);
	}

	// The knight info screen's own panels: their handlers are on the knight info screen.

	public void UIOn_Equip()
	{
		if (set_invenEquip == null)
		{
			set_invenEquip = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_invenEquip");
			UI_Control.Instance.RegistUI(eGUISetID.InvenEquip, eTwinUI_Type.Scale, eGUILayer.Main2, set_invenEquip, set_invenEquip, "OnStartUI", "OnCloseUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.InvenEquip);
	}

	public void UIOn_LevelGrade()
	{
		if (set_levelGrade == null)
		{
			set_levelGrade = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_levelGrade");
			UI_Control.Instance.RegistUI(eGUISetID.LevelGradeUp, eTwinUI_Type.Scale, eGUILayer.Main2, set_levelGrade, set_character_info, "OnOpenLevelGradeUpUI", "OnCloseLevelGradeUpUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.LevelGradeUp);
	}

	public void UIOn_Polishing()
	{
		if (set_polishing == null)
		{
			set_polishing = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_polishing");
			UI_Control.Instance.RegistUI(eGUISetID.Polishing, eTwinUI_Type.Scale, eGUILayer.Sub1, set_polishing, set_character_info, "OnStartPolishingUI", "OnClosePolishingUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.Polishing);
	}

	public void UIOn_WeaponUpgrade()
	{
		if (set_weaponUpgrade == null)
		{
			set_weaponUpgrade = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_weaponUpgrade");
			UI_Control.Instance.RegistUI(eGUISetID.UpgradeWeapon, eTwinUI_Type.Scale, eGUILayer.Main2, set_weaponUpgrade, set_character_info, "OnOpenWeaponUI", "OnCloseWeaponUI");
		}
		UI_Control.Instance.StartUI(eGUISetID.UpgradeWeapon);
	}

	public void UIOn_PopMaterial()
	{
		if (set_pop_material == null)
		{
			set_pop_material = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_pop_material");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Material, eTwinUI_Type.Scale, eGUILayer.Sub1, set_pop_material, set_character_info, "OnStartMaterial", "OnCloseMaterial");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Material);
	}

	public void UIOn_PopCombine()
	{
		if (set_pop_combine == null)
		{
			set_pop_combine = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_pop_combine");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Combine, eTwinUI_Type.Scale, eGUILayer.Sub1, set_pop_combine, set_character_info, "", "OnClosePopCombine");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Combine);
	}

	// The equipment inventory's own popups: their handlers are on the inventory.

	public void UIOn_PopTranscend()
	{
		if (set_pop_transcend == null)
		{
			set_pop_transcend = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_pop_transcend");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Transcend, eTwinUI_Type.Scale, eGUILayer.Sub1, set_pop_transcend, set_invenEquip, "OnStartTranscend", "OnCloseTranscend");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Transcend);
	}

	public void UIOn_PopCompose()
	{
		if (set_pop_compose == null)
		{
			set_pop_compose = GameManager.Instance.ResourcesLoadGUI(uiRoot, "UI/set_pop_compose");
			UI_Control.Instance.RegistUI(eGUISetID.Popup_Compose, eTwinUI_Type.Scale, eGUILayer.Sub1, set_pop_compose, set_invenEquip, "OnStartCompose", "OnCloseCompose");
		}
		UI_Control.Instance.StartUI(eGUISetID.Popup_Compose);
	}
}
