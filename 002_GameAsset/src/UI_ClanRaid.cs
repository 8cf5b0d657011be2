/*
 * Drives a clan raid screen. OnStartUI reads the per-member attack limit and requests raid data,
 * and the public LoadDataComplete reads that data from ClanManager to show the boss panel for the
 * raid state and fill the member list. ShowBossInfo shows one stage panel (create, cooldown wait
 * or active) chosen from the clear type. Update counts the cooldown down once per second and
 * re-requests raid data every eleventh tick. StageStart, RefillRaidCount, RefillRaidCountConfirm
 * and RefreshRefillCount handle starting an attack, buying an extra attack and showing the attacks
 * left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TalvoLio;
using DordeRex;
using GameAsset;

public class UI_ClanRaid : MonoBehaviour 
{
	public InfiniteListPopulator populator;

	private Transform set_stage;
	private Transform set_wait;
	private UI_ClanScene script_UI_Clan;

	/// <summary>
	/// Starts at -2, which matches no case in ShowBossInfo and is not -1, so Update shows no
	/// countdown until LoadDataComplete sets the real value.
	/// </summary>
	private int clearType = -2;

	private int raidMaxCount;
	/// <summary>
	/// Time the cooldown ends. ShowBossInfo sets it to the clear date plus RaidBossTimeSpanMinute,
	/// and Update counts down to it.
	/// </summary>
	private DateTime refreshTime = DateTime.Now;

	/// <summary>
	/// Local time of the last handled second, so Update does its work only once per change of
	/// second; timeCount counts those ticks.
	/// </summary>
	private DateTime saveDateTime;
	private int timeCount;

	void Awake()
	{
		set_stage = transform.Find ("set_stage");
		// set_wait sits under set_stage, so the loop in ShowBossInfo hides it with the other
		// panels.
		set_wait = set_stage.Find("set_wait");

		script_UI_Clan = GameObject.FindWithTag ("ui").GetComponent<UI_ClanScene>();
	}

	void Start () 
	{

	}

	void OnStartUI() 
	{
		// Falls back to 2 when the server table has no value.
		raidMaxCount = ServerAsset.Instance.GetInt ("RaidMaxAttackCount", 2);
		ClanManager.Instance.Send_RequestClanRaidData ();
	}

	public void LoadDataComplete()
	{
		clearType = ClanManager.Instance.m_raidData.ClearType;
		ShowBossInfo (clearType);
		ShowMember ();
	}

	void OnCloseUI() 
	{
		
	}
	
	//! 보이기
	void ShowUI() 
	{
		

	}

	//! 보스 정보 표시
	void ShowBossInfo(int _state)
	{
		// Hides every stage panel so only the one chosen below stays visible.
		for (int i = 0; i < set_stage.childCount; i++) 
		{
			set_stage.GetChild (i).gameObject.SetActive (false);
		}

		// State -1 is the cooldown. If the cooldown has already passed in server time, the create
		// panel shows instead; e.g. cleared at 10:00 with a 30-minute span gives 10:30, so at
		// 10:31 the state becomes 0.
		if(_state == -1)
		{
			DateTime cleatDateTime = ClanManager.Instance.m_clanData.RaidClearDate;
			int timeSpan = ServerAsset.Instance.GetInt("RaidBossTimeSpanMinute", 30);
			refreshTime = cleatDateTime.AddMinutes(timeSpan);

			if(refreshTime < UserManager.Instance.GetServerTime())
			{
				_state = 0;
			}
		}

		// Cases 0 and -1 return before the boss section. Case 1 falls through to fill the boss
		// panel, and any other value hides all panels but still fills the hidden boss panel.
		switch(_state)
		{
		case 0: // 생성 가능
			set_stage.Find("set_creat").gameObject.SetActive(true);
			return;
			
		case -1: // 쿨타임 대기
			set_wait.gameObject.SetActive(true);
			return;
			
		case 1: // 생성 완료 ( 현재 공격 중 )
			Transform set_active = set_stage.Find("set_active");
			Transform txt_msg = set_active.Find("txt_msg");
			Transform bt_stageStart = set_active.Find("bt_stageStart");
			set_active.gameObject.SetActive(true);
			
			long attackUserID = ClanManager.Instance.m_clanData.RaidAttackID;
			// An ID of 0 means no member is attacking now, so the start button with the attacks
			// left shows; otherwise the attacker's nickname shows in the message. If that member
			// is not found, the label keeps its old text.
			if(attackUserID == 0)
			{
				int timeCount = ServerAsset.Instance.GetInt("RaidAttackPlayTime", 120);
				bt_stageStart.gameObject.SetActive(true);
				txt_msg.gameObject.SetActive(false);
				
				RefreshRefillCount();
			}
			else
			{
				bt_stageStart.gameObject.SetActive(false);
				txt_msg.gameObject.SetActive(true);
				
				ClanMemberData mem = ClanManager.Instance.FindMemberData(attackUserID);
				if(mem != null)
				{
					txt_msg.GetComponent<UILabel>().text = 
						string.Format(Localization.Get("Join MSG"), "[c][00ffff]" + mem.NickName + "[-][/c]");
				}
			}	

			// 보상
			int rewardType = ClanManager.Instance.m_clanData.RewardType;
			int rewardCode = ClanManager.Instance.m_clanData.RewardCode;
			int rewardValue = ClanManager.Instance.m_clanData.RewardValue;
			
			Transform set_rewardIcon = set_active.Find("set_reward/bt_item");
			set_rewardIcon.GetChild(0).GetComponent<UISprite>().spriteName  
				= RewardManager.Instance.GetIconName(rewardType, rewardCode);
			set_rewardIcon.GetChild(1).GetComponent<UILabel>().text = rewardValue.ToString();
			break;	
		}

		// BOSS
		Transform set_boss = set_stage.Find("set_active");
		
		AssetMonData monData = AssetManager.Instance.MonList.FindCode(ClanManager.Instance.m_raidData.MonCode);
		
		// Full HP is base HP times level; e.g. base 1000 at level 5 gives 5000, and MonHP 2500
		// puts the gauge at 0.5.
		int hpMax = monData._hp * ClanManager.Instance.m_raidData.MonLV;
		int hpValue = ClanManager.Instance.m_raidData.MonHP;
		
		set_boss.Find("img").GetComponent<UISprite>().spriteName = monData._resName;
		
		set_boss.Find("txt_bossName").GetComponent<UILabel>().text 
			= Localization.Get(monData._resName);
		set_boss.Find("txt_bossLv").GetComponent<UILabel>().text 
			= ClanManager.Instance.m_raidData.MonLV.ToString();
		
		Transform gauge_hp = set_boss.Find("gauge_hp");
		gauge_hp.GetComponent<UIProgressBar>().value = (float)(hpValue) / (float)hpMax;
		gauge_hp.GetChild(0).GetComponent<UILabel>().text =  hpValue.ToString();
	}

	//! 멤버 목록 표시
	void ShowMember()
	{
		int memberCount = ClanManager.Instance.m_memberList.Count;
		// Sorts by raid points before the indices are built, so row i in the list shows the i-th
		// member in sorted order.
		ClanManager.Instance.ShortMemberByRaidPoint();
		// 전적순으로 소팅

		List<int> indexList = new List<int>();
		for ( int i = 0; i < memberCount; i ++ ) 
		{
			indexList.Add(i);
		}
		
		// Passes only indices 0 to count-1; RefreshItem maps each index back into m_memberList.
		populator.InitNew( indexList, gameObject );
	}

	public void RefreshItem(ActionParam _param)
	{
		// Reads the row transform and its data index from the parameter bag, then fills that row
		// from the member at that index.
		Transform item = (Transform)_param["item"];
		int dataIndex = (int)_param["dataIndex"];

		Transform num_guildLV = item.Find("num_guildLV");
		Transform txt_title = item.Find("txt_title");
	
		Transform bg = item.Find("bg");
		bg.GetComponent<UISprite>().color = new Color(1.0f, 0.93f, 0.82f);

		Transform set_state = item.Find("icon_guild");	
		Transform lv_char = set_state.GetChild(0);
		Transform btn_chatt = item.Find("bt_chat");	

		UIProgressBar gauge_stat = item.Find("gauge_atkCount").GetComponent<UIProgressBar>();		
		
		Transform set_point = item.Find("set_point");
		
		Transform icon_master = item.Find("icon_master");
		icon_master.gameObject.SetActive(false);
		
		ClanMemberData targetMem = ClanManager.Instance.m_memberList[dataIndex];
		
		txt_title.GetComponent<UILabel>().text = targetMem.NickName;
		set_state.GetComponent<UISprite>().spriteName = "cha_thumbnail" 
			+ targetMem.knightJobType;
		lv_char.gameObject.SetActive(true);
		lv_char.GetComponent<UILabel>().text = targetMem.knightLevel.ToString();
		
		num_guildLV.gameObject.SetActive(true);
		num_guildLV.GetComponent<UILabel>().text = targetMem.guildLevel.ToString();
		
		int killCount = targetMem.RaidAttackCount;
		// Fraction of attacks used; e.g. 1 of 2 gives 0.5. Both bars are 27 units wide per allowed
		// attack, so 2 attacks gives 54.
		gauge_stat.value = (float)killCount / (float)raidMaxCount;
		
		gauge_stat.foregroundWidget.width = 27 * raidMaxCount;
		gauge_stat.backgroundWidget.width = 27 * raidMaxCount;
		
		// Hides the chat button on the player's own row.
		if(targetMem.UserID != UserManager.Instance.UserId)
		{
			btn_chatt.gameObject.SetActive(true);
		}
		else
		{
			btn_chatt.gameObject.SetActive(false);
		}
		
		// Integer division by 1000, so 12345 points shows as 12.
		set_point.GetChild(0).GetComponent<UILabel>().text = (targetMem.RaidPoint / 1000).ToString();

		// activeInHierarchy also depends on the row's parents, so the title goes to x -80 when the
		// row is active and -170 otherwise.
		if(!num_guildLV.gameObject.activeInHierarchy)
		{
			txt_title.localPosition = new Vector3(-170.0f, 21.0f, 0);
		}
		else
		{
			txt_title.localPosition = new Vector3(-80.0f, 21.0f, 0);
		}
	}

	//! 멤버의 대화요청
	void ButtonClickObject_2(int _dataIndex)
	{
		// Opens the chat screen and sets the whisper target to this row's member.
		string nickname = ClanManager.Instance.m_memberList[_dataIndex].NickName;
		// 채팅창으로 가자
		GameObject.FindWithTag("ui").GetComponent<UI_ClanScene>().UIOn_Chatting();
		
		// 해당 유저의 닉네임으로 설정
		DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.Chatting).GetComponent<UI_ConsoleWindow>().SetWhisperNick(nickname);
	}


	//! 스테이지 시작
	public void StageStart()
	{
		long userId = UserManager.Instance.UserId;
		ClanMemberData memberData = ClanManager.Instance.FindMemberData(userId);
		// Once the limit is reached, the refill purchase opens instead of sending command 31.
		if(memberData.RaidAttackCount >= raidMaxCount)
		{
			RefillRaidCount();
			return;
		}

 		ClanManager.Instance.Send_ClanCommand(31, 0, string.Empty, string.Empty, true);
	}

	//! 팀 편성
	public void TeamSet()
	{
		script_UI_Clan.UIOn_TeamSet();
	}

	//! 입장권 충전
	public void RefillRaidCount()
	{
		// Next purchase number is the recharges so far plus one, clamped to 1..5. The error shows
		// only when MaxRaidRecharge is lower; e.g. a limit of 3 after 3 recharges gives 4 > 3.
		int refillCount = GuildManager.Instance.GetRaidRechargeCount();
		refillCount += 1;
		refillCount = Mathf.Clamp(refillCount, 1, 5);

		int maxRecharge = ServerAsset.Instance.GetInt ("MaxRaidRecharge", 20);
		if(refillCount > maxRecharge)
		{
			GameManager.Instance.SimpleError("errorMsg_018");
			return;
		}

		int moneyFactor = 100;
		// Fallback cost doubles with each purchase (5, 10, 20, 40, 80) and is used only when the
		// server has no RaidRechargeCostN key.
		switch(refillCount)
		{
		case 1:
			moneyFactor = 5;
			break;	
			
		case 2:
			moneyFactor = 10;
			break;
			
		case 3:
			moneyFactor = 20;
			break;
			
		case 4:
			moneyFactor = 40;
			break;
			
		case 5:
			moneyFactor = 80;
			break;
			
		default:
			moneyFactor = 80;
			break;
		}

		string costKey = "RaidRechargeCost" + refillCount.ToString();
		int costValue = ServerAsset.Instance.GetInt (costKey, moneyFactor);

		ActionParam chargeParam = new ActionParam();
		chargeParam["int"] = costValue;
		chargeParam["string"] = "icon_soul"; // 재료

		// The message shows the cost and a quantity of 1. RefillRaidCountConfirm is passed as the
		// popup's confirm action.
		string targetName = string.Format(Localization.Get("confirm_buy_RaidTicket"), costValue, 1);
		GameManager.Instance.CommonPopup(
			GameManager.eCommonPopupType.YESNO, 
			targetName, 
			RefillRaidCountConfirm, 
			null, 
			chargeParam, 
			null);
	}

	public void RefillRaidCountConfirm()
	{
		// Recomputes the cost from the current recharge count instead of receiving it, so this
		// table must stay the same as in RefillRaidCount.
		int refillCount = GuildManager.Instance.GetRaidRechargeCount();
		refillCount += 1;
		refillCount = Mathf.Clamp(refillCount, 1, 5);

		int moneyFactor = 100;
		switch(refillCount)
		{
		case 1:
			moneyFactor = 5;
			break;	
			
		case 2:
			moneyFactor = 10;
			break;
			
		case 3:
			moneyFactor = 20;
			break;
			
		case 4:
			moneyFactor = 40;
			break;
			
		case 5:
			moneyFactor = 80;
			break;
			
		default:
			moneyFactor = 80;
			break;
		}

		string costKey = "RaidRechargeCost" + refillCount.ToString();
		int costValue = ServerAsset.Instance.GetInt (costKey, moneyFactor);

		// Stops without a request if IsCheckMoney with currency type 2 and the negated cost
		// returns false.
		if(!GuildManager.Instance.IsCheckMoney(2, -costValue))
		{
			return;
		}

		PacketModel.CUserRewardPacket cacket = new PacketModel.CUserRewardPacket();
		cacket.reqType = (int)GameManager.eServerRecvHeader.RAID_BOSS_RECHARGE;
		cacket.isSave = true;
		cacket.showUI = true;
		// RefreshRefillCount is registered so the attacks-left label updates after the recharge
		// reward is handled.
		RewardManager.Instance.SetCallbackAction(RefreshRefillCount);
		RewardManager.Instance.Create(cacket, RefreshRefillCount, null);

	}

	public void RefreshRefillCount()
	{
		Transform bt_stageStart = set_stage.Find("set_active/bt_stageStart");
		long userId = UserManager.Instance.UserId;
		ClanMemberData memberData = ClanManager.Instance.FindMemberData(userId);

		if(memberData == null)
		{
			return;
		}

		// Attacks left, never below zero; e.g. max 2 with 3 used still shows "0/2".
		int chargeCount = Mathf.Max(raidMaxCount - memberData.RaidAttackCount, 0);
		bt_stageStart.GetChild(0).GetComponent<UILabel>().text  = chargeCount + "/" + raidMaxCount;
	}

	//! 레이드 생성
	public void CreatRaid()
	{
		ClanManager.Instance.Send_ClanCommand(30, 0, string.Empty, string.Empty, true);
	}

	void Update () 
	{
		// The local clock only detects a new second; the countdown itself uses server time.
		DateTime nowDateTime = DateTime.Now;

		if(nowDateTime.Second != saveDateTime.Second)
		{
			saveDateTime = nowDateTime;

			if(clearType == -1)
			{
				TimeSpan time = refreshTime - UserManager.Instance.GetServerTime();
				
				long result = (long)time.TotalSeconds;
				set_wait.GetChild(0).GetComponent<UILabel>().text = HiStdUtil.TimeFormatedPastString(result);
				// Once the countdown is negative, the create panel shows. clearType stays -1 until
				// new data loads, so this repeats each second.
				if(result < 0)
				{
					ShowBossInfo(0);
				}
			}

			timeCount++;
			// A count above 10 means raid data is requested every 11th tick, about every 11
			// seconds.
			if(timeCount > 10)
			{
				// 시간별로 동기화
				Debug.Log("send");
				ClanManager.Instance.Send_RequestClanRaidData();
				timeCount = 0;
			}
		}

	
	}
}
