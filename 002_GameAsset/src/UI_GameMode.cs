/*
 * Drives the house screen's game-mode menu, which is split into two button groups, set1 and set2,
 * and shows only one of them at a time. Awake finds the buttons, and Start uses UnlockMode to grey
 * out or unlock each button by guild level and fill in its counters. SetMode reads the index of
 * the pressed button, checks that mode's level gate, and then either asks UI_House to open the
 * mode or shows a level error. For explore, the menu may offer a one-time auto level-up, which a
 * coroutine runs by sending one reward request per knight. The coroutine waits for AutoLevelUp_CB
 * to clear the shared busy flag and delay before it sends the next request.
 */
using UnityEngine;
using System.Collections;

public class UI_GameMode : MonoBehaviour
{
	/// <summary>
	/// Tint for the bg sprite of an unlocked button; UnlockMode paints locked buttons Color.gray
	/// instead.
	/// </summary>
	private Color buttonColor = new Color(1.0f, 0.9f, 0.8f, 1.0f);
	
	private Transform bt_explore;
	private Transform bt_quest;
	private Transform bt_pvp;
	private Transform bt_weekly;
	private Transform bt_defense;
	private Transform bt_arena;
	private Transform bt_mission;
	private Transform bt_undead;
	
	private UI_House script_ui;
	private Cha_Control_House script_cha;

	/// <summary>
	/// set1 holds explore, pvp and mission, and set2 holds quest, weekly, defense, arena and
	/// undead; ShowMainMenu and ShowSubMenu switch between them.
	/// </summary>
	private Transform set1;
	private Transform set2;

	// for pvp
	private UILabel num_pvp;
	private UILabel num_pvpTime;
	
	// for undead mode
	private int jadeCount;
	
	// for auto level up
	private bool autoLevelUpOn = false;
	/// <summary>
	/// While a level-up request is waiting for its callback, autoLevelUp_ing is true and the
	/// coroutine spins; autoLevelUpOn stops SetMode from offering the level-up again.
	/// </summary>
	private bool autoLevelUp_ing = false;
	/// <summary>
	/// The knight whose level-up request is pending; AutoLevelUp_CB applies the level to it and
	/// then sets it back to null.
	/// </summary>
	private TalvoLio.KnightPlayer targetKnightPlayer = null;
	/// <summary>
	/// Seconds left before the coroutine may send its next request; the callback sets it to 0.3 and
	/// the coroutine counts it down with Time.deltaTime.
	/// </summary>
	private float delay_autoLevelUp;

	void Awake() {
		this.set1 = this.transform.Find("set1");
		this.set2 = this.transform.Find("set2");

		this.bt_explore = this.set1.Find( "bt_explore" );
		this.bt_pvp = this.set1.Find ( "bt_pvp" );
		// bt_mission may be missing from set1; the code null-checks it in GetButton_Quest and
		// UnlockMode.
		this.bt_mission = this.set1.Find ( "bt_mission" );
		this.bt_quest = this.set2.Find( "bt_quest" );
		this.bt_weekly = this.set2.Find( "bt_weekly" );
		this.bt_defense = this.set2.Find ( "bt_defense" );
		this.bt_arena = this.set2.Find ( "bt_arena" );
		this.bt_undead = this.set2.Find( "bt_undead" );

		this.num_pvp = this.set1.Find( "bt_pvp/gauge_pvp/num_amount" ).GetComponent<UILabel>();
		this.num_pvpTime = this.set1.Find( "bt_pvp/gauge_pvp/num_amount/num_time" ).GetComponent<UILabel>();
		
		// These must be found before ShowMainMenu runs below, because it calls
		// script_ui.RefreshTutorialMark.
		this.script_ui = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		this.script_cha = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();

		this.ShowMainMenu();
	}

	void Start() 
	{
		this.UnlockMode();
		
		// 클랜보스 오픈여부
		int UndeadModeOn = DordeRex.Singleton<TalvoLio.ServerAsset>.Instance.GetInt( "UndeadModeOn", 1 );
		// The server value defaults to 1, so the undead button is hidden only when the value is
		// explicitly 0. The loop then lays out set2's children 0 to 3 in a row of four, 160 apart
		// at y -94, which expects the undead button to sit after them.
		if( UndeadModeOn == 0 ) {
			this.bt_undead.gameObject.SetActive( false );
			for( int i = 0; i < 4; i++ ) {
				Vector3 icon_pos = GameManager.Instance.SetIconArrayPosX( 4, i, 160 );
				icon_pos.y = -94;
				this.set2.GetChild(i).localPosition = icon_pos;
			}
		}
	}

	void OnEnable() 
	{
		// Re-read each time the panel is enabled; UnlockMode also re-reads it and writes it onto
		// the undead gauge.
		jadeCount = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCount( 10012004 );
	}

#region action
	public void ShowMainMenu() {
		set1.gameObject.SetActive( true );
		set2.gameObject.SetActive( false );
		this.script_ui.RefreshTutorialMark();
	}
	
	public void ShowSubMenu() {
		// Level 5 is the same gate quest uses in SetMode and UnlockMode; errorMsg_100 takes the
		// required level as its format argument.
		if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() < 5 ) {
			string popMsg = string.Format( Localization.Get("errorMsg_100"), 5.ToString() );
			GameManager.Instance.SimpleError_Direct( popMsg );
			return;
		}

		set1.gameObject.SetActive( false );
		set2.gameObject.SetActive( true );
		this.script_ui.RefreshTutorialMark();
	}

	public Transform GetButton_Pvp() {
		return bt_pvp;
	}

	public Transform GetButton_Quest() {
		// Returns bt_quest when the sub menu is showing or there is no mission button, and
		// bt_mission when the main menu is showing.
		if( set2.gameObject.activeInHierarchy || this.bt_mission == null ) {
			return this.bt_quest;
		} else {
			return this.bt_mission;
		}
	}

	public Transform GetButton_Explore() {
		return bt_explore;
	}

	public void GotoHome() 
	{
		script_ui.GotoHome();
	}

	public void AutoDeck() 
	{
		script_ui.AutoDeck();
	}

	public void AutoLevelUp()
	{
		StartCoroutine( AutoLevelUp_loop() );
	}
	
	/// <summary>
	/// Levels the three team knights in passes for baseLevel 1 to 9, where each pass raises every
	/// knight at or below baseLevel by one level. For example, knights at 3, 1 and 2: pass 1 raises
	/// the second knight to 2, pass 2 raises knights two and three to 3, and from pass 3 all three
	/// rise together until they reach 10.
	/// </summary>
	IEnumerator AutoLevelUp_loop() 
	{
		int baseLevel = 1;
		while( baseLevel < 10 ) 
		{
			int shortGold = 0;
			
			for( int i = 0; i < 3; i++ ) 
			{
				// Waits before each knight, for the previous callback and its 0.3 s delay, so
				// player.level below already includes the last level-up.
				while( autoLevelUp_ing || delay_autoLevelUp > 0 ) {
					yield return null;
					delay_autoLevelUp -= Time.deltaTime;
				}
			
				TalvoLio.KnightPlayer player = DordeRex.Singleton<KnightManager>.Instance.GetGameTeamPlayer(i);
				// 이 레벨만 업해
				if( (short)player.level <= baseLevel ) 
				{
					int levelup_goldCost = BALANCE.CostLevelUp( (short)player.level );
					
					// Knights whose cost is zero or less are skipped without counting as short on
					// gold.
					if( levelup_goldCost <= 0 ) continue;
					// shortGold restarts at 0 every pass. Once three knights in one pass cannot be
					// afforded, baseLevel 10 plus the break end both loops.
					if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetGold() < levelup_goldCost ) {
						shortGold++;
						if( shortGold >= 3 ) {
							baseLevel = 10;
							break;
						}
						continue;
					}
					
					// reward packet
					this.targetKnightPlayer = player;
					this.autoLevelUp_ing = true;
					
					DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction( AutoLevelUp_CB );

					PacketModel.CUserRewardPacket rp = new PacketModel.CUserRewardPacket();
					rp.reqType = 24;
					rp.paramStr = targetKnightPlayer.code.ToString();
					// The level-up cost goes into the reward entry as a negative gold amount.
					rp.AddReward( 1, 0L, -levelup_goldCost, 0L, string.Empty );
					DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create( rp, AutoLevelUp_CB );
				}
			}

			baseLevel ++;
		}

		// Yields a frame before refreshing the knight views and another before opening the explore
		// stage.
		yield return null;

		this.RefreshLevel();
		yield return null;
		script_ui.UIOn_StageExplore();
	}

	/// <summary>
	/// Re-sorts the knight info list, refreshes the name card, and sets autoLevelUpOn so SetMode
	/// will not offer the level-up again.
	/// </summary>
	void RefreshLevel() 
	{
		DordeRex.Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.KnightInfo).GetComponent<InvenKnightEquip>().ChangeSort();
		this.script_cha.RefreshNameCard();
		this.autoLevelUpOn = true;
	}
	
	/// <summary>
	/// Applies the level and effects only when a target is pending. It always clears the busy flag
	/// and starts the 0.3 s delay, so the coroutine never stays stuck waiting.
	/// </summary>
	public void AutoLevelUp_CB()
	{
		if( targetKnightPlayer != null ) {
			this.targetKnightPlayer.SetLevelUp();

			this.script_ui.script_selectTeam.RefreshKnight( targetKnightPlayer );
			this.script_cha.SoundAnyUpgrade();
			this.script_cha.SoundAnyUpgrade();
			this.script_cha.EfOn_Upgrade (targetKnightPlayer.body.localPosition + Vector3.up*2);

			this.targetKnightPlayer = null;
		}

		this.delay_autoLevelUp = 0.3f;
		this.autoLevelUp_ing = false;
	}

	public void SetMode() 
	{
		// The mode comes from the ButtonHelper on UIButton.current, so this must be called from an
		// NGUI button click; an index outside 0 to 6 does nothing.
		int modeIdx = UIButton.current.transform.gameObject.GetComponent<ButtonHelper>().index;
		
		// Repeat mode is cleared on every press, even when the level gate then blocks the mode.
		DordeRex.Singleton<TalvoLio.StageManager>.Instance.SetRepeatMode(false);
		switch( modeIdx ) {
		case 0: // 을지로	
			if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() >= 10 ) {
				script_ui.UIOn_StagePvp();
			} else {
				string popMsg = string.Format( Localization.Get("errorMsg_100"), 10.ToString() );
				GameManager.Instance.SimpleError_Direct( popMsg );
			}
			break;

		case 1:
			
			// With fewer than three team members the deck is auto-built. Only at tutorial index 2
			// does the flow continue to the stage; otherwise it stops here.
			if( DordeRex.Singleton<KnightManager>.Instance.GetGameTeamCount() < 3 ) {
				// 모험 튜토리얼 진행방식.. 특이사항기 때문에.. 원래 auto deck 이였다!
				if( GameManager.Instance.GetTutorialIndex() == 2 ) {
					// level은 올릴필요없다
					this.script_ui.AutoDeck();
				} else {
					script_ui.AutoDeck();
					return;
				}
			}
			
			// check lvUP
			int guildLv = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel();
			bool lvUP = false;
			// The offer is checked only for guild levels 2 to 5 and only once, because
			// autoLevelUpOn is set whether or not a level-up is possible. Example: guild level 3
			// with knights at 10, 4 and 4 and enough gold for the level-4 cost gives lvUP true.
			if( guildLv < 6 && guildLv > 1 && !autoLevelUpOn ) 
			{
				for( int i = 0; i < 3; i++ ) 
				{
					TalvoLio.KnightPlayer player = DordeRex.Singleton<KnightManager>.Instance.GetGameTeamPlayer(i);
					if( (short)player.level >= 10 ) continue;

					int levelup_goldCost = BALANCE.CostLevelUp( (short)player.level );
					if( levelup_goldCost <= 0 ) continue;
					if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetGold() < levelup_goldCost ) continue;
					
					lvUP = true;
					break;
				}
				autoLevelUpOn = true;
			}
			
			if( lvUP ) {
				// AutoLevelUp is the popup's action; the coroutine opens the explore stage itself
				// when it finishes.
				GameManager.Instance.CommonPopup( GameManager.eCommonPopupType.YESNO, Localization.Get("Request Level up"), AutoLevelUp );
			} else {
				script_ui.UIOn_StageExplore();
			}
			break;
		

		case 2:
			if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() >= 5 ) {
				script_ui.UIOn_Quest();
			} else {
				string popMsg = string.Format( Localization.Get("errorMsg_100"), 5.ToString() );
				GameManager.Instance.SimpleError_Direct( popMsg );
			}
			break;
		case 3:
			// 길드 미션
			if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() >= 15 ) {
				script_ui.UIOn_Weekly();
			} else {
				string popMsg = string.Format( Localization.Get("errorMsg_100"), 15.ToString() );
				GameManager.Instance.SimpleError_Direct( popMsg );
			}
			break;
		
		case 4: // 용살
			if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() >= 20 ) {
				script_ui.UIOn_StageDefense();
			} else {
				string popMsg = string.Format( Localization.Get("errorMsg_100"), 20.ToString() );
				GameManager.Instance.SimpleError_Direct( popMsg );
			}
			break;
		
		case 5: // 진검승부
			if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() >= 25 ) {
				// Arena needs level 25 and a nonzero arenaIndex, and each failure shows a
				// different error.
				if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetData().arenaIndex != 0 ) {
					script_ui.UIOn_StageArena();
				} else {
					GameManager.Instance.SimpleError( "errorCode_10064" );
				}
			} else {
				string popMsg = string.Format( Localization.Get("errorMsg_100"), 25.ToString() );
				GameManager.Instance.SimpleError_Direct( popMsg );
			}
			break;
		case 6:
			// 클랜 보스
			if( DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() >= 10 ) {
				script_ui.UIOn_StageUndead();
			} else {
				string popMsg = string.Format( Localization.Get("errorMsg_100"), 10.ToString() );
				GameManager.Instance.SimpleError_Direct( popMsg );
			}
			break;
		}
	}
#endregion
#region init button
	/// <summary>
	/// Each gate here matches SetMode: quest and mission 5, pvp and undead 10, weekly 15, defense
	/// 20, and arena 25 plus a nonzero arenaIndex. A locked button shows icon_lock, hides its gauge
	/// and turns gray.
	/// </summary>
	public void UnlockMode() 
	{
		int guildLV = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel();

		// do not lock explore mode
		bt_explore.Find("bg").GetComponent<UISprite>().color = buttonColor;
		if( guildLV < 5 ) {
			bt_quest.Find ("gauge_quest").gameObject.SetActive( false );
			bt_quest.Find ("icon_lock").gameObject.SetActive( true );
			bt_quest.Find ("bg").GetComponent<UISprite>().color = Color.gray;

			if( this.bt_mission != null ) {
				this.bt_mission.Find ("icon_lock").gameObject.SetActive( true );
				this.bt_mission.Find ("bg").GetComponent<UISprite>().color = Color.gray;
			}
		} else {
			bt_quest.Find ("gauge_quest").gameObject.SetActive( true );
			bt_quest.Find ("icon_lock").gameObject.SetActive( false );
			bt_quest.Find ("bg").GetComponent<UISprite>().color = buttonColor;

			if( this.bt_mission != null ) {
				this.bt_mission.Find ("icon_lock").gameObject.SetActive( false );
				this.bt_mission.Find ("bg").GetComponent<UISprite>().color = buttonColor;
			}
			
			// 오늘의 임무
			int completeCount = 0;
			int totalCount = DordeRex.Singleton<TalvoLio.DailyDungeonManager>.Instance.GetCount();
			for( int i = 0; i < totalCount; i++ ) {
				TalvoLio.HiDailyDungeon dDungeon = DordeRex.Singleton<TalvoLio.DailyDungeonManager>.Instance.m_ltDailyDungeon[i];
				if( dDungeon.IsClear() ) {
					completeCount ++;
				}
			}
			// Shows the daily dungeons not yet cleared over the total; for example, 5 total with 2
			// cleared gives "3/5".
			bt_quest.Find("gauge_quest").GetChild( 0 ).GetComponent<UILabel>().text = (totalCount-completeCount).ToString() + "/" + totalCount.ToString();
		}

		if( guildLV < 10 ) {
			bt_pvp.Find ("icon_lock").gameObject.SetActive( true );
			bt_pvp.Find ("bg").GetComponent<UISprite>().color = Color.gray;
			this.num_pvp.gameObject.SetActive( false );
			
			bt_undead.Find ("gauge_quest").gameObject.SetActive( false );
			bt_undead.Find ("icon_lock").gameObject.SetActive( true );
			bt_undead.Find ("bg").GetComponent<UISprite>().color = Color.gray;
		} else {
			bt_pvp.Find ("icon_lock").gameObject.SetActive( false );
			bt_pvp.Find ("bg").GetComponent<UISprite>().color = buttonColor;

			// The counter must be active before the refresh call, because RefreshUI_PvpHeart
			// returns early while it is inactive.
			this.num_pvp.gameObject.SetActive( true );
			this.RefreshUI_PvpHeart();
			
			bt_undead.Find ("gauge_quest").gameObject.SetActive( true );
			bt_undead.Find ("icon_lock").gameObject.SetActive( false );
			bt_undead.Find ("bg").GetComponent<UISprite>().color = buttonColor;
			
			// 문장(?) 회복제로 변경됨
			jadeCount = DordeRex.Singleton<TalvoLio.GuildItemManager>.Instance.GetItemCount( 10012004 );
			this.bt_undead.Find("gauge_quest").GetChild( 0 ).GetComponent<UILabel>().text = jadeCount.ToString();
		}
		
		if( guildLV < 15 ) {
			bt_weekly.Find ("gauge_weekly").gameObject.SetActive( false );
			bt_weekly.Find ("icon_lock").gameObject.SetActive( true );
			bt_weekly.Find ("bg").GetComponent<UISprite>().color = Color.gray;
		} else {
			bt_weekly.Find ("gauge_weekly").gameObject.SetActive( true );
			bt_weekly.Find ("icon_lock").gameObject.SetActive( false );
			bt_weekly.Find ("bg").GetComponent<UISprite>().color = buttonColor;
			// weekly mission
			bt_weekly.Find("gauge_weekly").GetChild( 0 ).GetComponent<UILabel>().text 
				= DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetData().weeklyCount + "/" + 3.ToString();
		}

		if( guildLV < 20 ) {
			bt_defense.Find ("gauge_defense").gameObject.SetActive( false );
			bt_defense.Find ("icon_lock").gameObject.SetActive( true );
			bt_defense.Find ("bg").GetComponent<UISprite>().color = Color.gray;
		} else {
			bt_defense.Find ("gauge_defense").gameObject.SetActive( true );
			bt_defense.Find ("icon_lock").gameObject.SetActive( false );
			bt_defense.Find ("bg").GetComponent<UISprite>().color = buttonColor;
			bt_defense.Find("gauge_defense").GetChild( 0 ).GetComponent<UILabel>().text 
			= DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetData().defenseCount + "/" + 2.ToString();
		}
		
		// Arena has no counter text, only its lock state.
		if( guildLV < 25 || DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetData().arenaIndex == 0 ) {
			bt_arena.Find ("gauge_arena").gameObject.SetActive( false );
			bt_arena.Find ("icon_lock").gameObject.SetActive( true );
			bt_arena.Find ("bg").GetComponent<UISprite>().color = Color.gray;
		} else {
			bt_arena.Find ("gauge_arena").gameObject.SetActive( true );
			bt_arena.Find ("icon_lock").gameObject.SetActive( false );
			bt_arena.Find ("bg").GetComponent<UISprite>().color = buttonColor;
		}
	}
	public void RefreshUI_ExploreHeart( int heartCount, string timeString ) 
	{
	}
	
	public void RefreshUI_DungeonHeart( int heartCount, string timeString ) {
	}
	
	public void RefreshUI_PvpHeart() 
	{
		// Does nothing while the counter is inactive, which covers pvp being locked. Otherwise it
		// writes current/max hearts, such as "2/5", and the remaining time.
		if( num_pvp == null ) return;
		if( !num_pvp.gameObject.activeInHierarchy ) return;

		int heartCount = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetPvpHeart();
		int maxCount = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetData().GetMaxHeart( PrinoNiawork.GameProtocol.HEART_LIMIT_INFO.TYPE.PVP );
		
		num_pvp.text = heartCount.ToString() + "/" + maxCount.ToString();
		num_pvpTime.text = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetHeartRemainTimeString( PrinoNiawork.GameProtocol.HEART_LIMIT_INFO.TYPE.PVP );
	}

	public void RefreshUI_TodaysHeart( int heartCount, string timeString ) {
	}
	
	public void RefreshUI_RideHeart( int heartCount, string timeString ) {
	}
	
	public void Refresh_HeartUI() 
	{
		int heartCount = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetHeartCount( PrinoNiawork.GameProtocol.HEART_LIMIT_INFO.TYPE.SMALL );
		string timeString = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetHeartRemainTimeString( PrinoNiawork.GameProtocol.HEART_LIMIT_INFO.TYPE.SMALL );
		RefreshUI_ExploreHeart( heartCount, timeString );
	}
#endregion
}
