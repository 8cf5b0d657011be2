/*
 * Runs the PvP match screen. It places up to three enemy and three ally knight figures in front of
 * a tilted background, fills both info panels, and passes the search, quick-search, repeat and
 * start buttons on to the PvP, stage and reward singletons. enemyBodyAnim and enemyFaceAnim are
 * shared by every drawing and cleanup method: slots 0 to 2 hold enemy figures and slots 3 to 5
 * hold ally figures. Awake registers the screen with PvpManager, then either requests a user's
 * team or draws the enemy side at once. OnStartUI and OnCloseUI are a pair that show or hide the
 * figures, the background and the camera setup. Update refreshes the search cooldown once per
 * second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DordeRex;
using TalvoLio;

public class UIStage_Pvp : MonoBehaviour
{
	UI_House script_UI_House;
	Cha_Control_House script_HouseControl;
	/// <summary>
	/// Slots 0 to 2 hold enemy figures and slots 3 to 5 hold ally clones. Each cleanup loop
	/// destroys the GameObjects stored here.
	/// </summary>
	Animator[] enemyBodyAnim = new Animator[6];
	Emotion[] enemyFaceAnim = new Emotion[6];
	/// <summary>
	/// Filled by RefreshEnemyUI from PvpManager. While it is empty, DrawEnemyUI draws placeholder
	/// bodies.
	/// </summary>
	List<KnightPlayer> enemyTeamPlayers = new List<KnightPlayer>();
	Transform set_info_enemy;
	Transform set_info_ally;
	Transform bt_search;
	Transform bt_quickSearch;
	/// <summary>
	/// Sum of AttackPointUI over every owned knight. DrawAllyUI resets and recomputes it on each
	/// call.
	/// </summary>
	int totalAttackAlly;



	/// <summary>
	/// Background instance created once in Awake. OnStartUI shows it, OnCloseUI hides it, and
	/// OnDestroy destroys it.
	/// </summary>
	Transform bigBg;
	public GameObject pt_fire;

	void Awake()
	{
		// The background starts hidden, at the same -5 degree tilt that ShowBg ends on.
		bigBg = GameManager.Instance.ResourcesLoadGameObject ("Map/house_etc_pvp");
		bigBg.gameObject.SetActive(false);
		bigBg.position = new Vector3 (0f, -8f, 0f);
		bigBg.localScale = Vector3.one * 0.3f;
		bigBg.rotation = Quaternion.Euler (-5f, 0f, 0f);
		
		script_UI_House			= GameObject.FindWithTag("ui").GetComponent<UI_House>();
		script_HouseControl	= GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		set_info_ally		= transform.Find("set_info_ally");
		set_info_enemy		= transform.Find("set_info_enemy");

		
		bt_search			= transform.Find("bt_search");
		bt_quickSearch		= transform.Find("bt_quickSearch");

		Singleton<PvpManager>.Instance.SetUIScript(this);

		// A nonzero value sends a request for that user's team. Zero draws the enemy side at once
		// with enemyTeamPlayers, which is still empty here, so all three slots get placeholders.
		int userID = DordeRex.Singleton<GuildManager>.Instance.GetParam(12);
		if(userID != 0)
		{
			Singleton<PvpManager>.Instance.Send_FindUserId(userID, eFriendKnightData.All);
		}
		else
		{
			DrawEnemyUI();
		}

		// Update writes the cooldown text into this label, so the label must be found before the
		// first Update.
		num_count = bt_quickSearch.GetChild(0).GetComponent<UILabel>();
	}

	void OnDestroy()
	{
		// Enemy and ally figures are destroyed together with the screen.
		for (int i=0; i<6; ++i)
		{
			if (enemyBodyAnim[i] != null)
			{
				Destroy(enemyBodyAnim[i].gameObject);
			}
		}

		if (bigBg != null)
		{
			Destroy(bigBg.gameObject);
		}
	}
	public void Button_RepeatMode()
	{
		// Repeat mode needs VIP level 2. Below that level the mode is forced off, which also
		// refreshes the button, and it is not toggled.
		if(Singleton<GuildManager>.Instance.GetVIPLevel() < 2)
		{
			string errMsgID = string.Format( Localization.Get("need_vipLv"), 2);
			GameManager.Instance.SimpleError_Direct(errMsgID);
			
			SetRepeatMode(false);
			return;
		}
		
		bool repeatMode = Singleton<StageManager>.Instance.GetRepeatMode();
		SetRepeatMode( !repeatMode );
	}
	
	void SetRepeatMode(bool _on)
	{
		Singleton<StageManager>.Instance.SetRepeatMode(_on);
		RefreshRepeatButton();
	}
	/// <summary>
	/// The first child of bt_loopPlay is the on indicator and mirrors StageManager's repeat flag.
	/// </summary>
	public void RefreshRepeatButton()
	{
		bool repeatMode = Singleton<StageManager>.Instance.GetRepeatMode();
		transform.Find("bt_loopPlay").GetChild(0).gameObject.SetActive(repeatMode);
	}
	
	/// <summary>
	/// Confirm callback for the repeat-play popup that StageStart opens. It clears every figure
	/// before it switches the stage mode, whether or not SetStageMode succeeds.
	/// </summary>
	public void StageStartVIP()
	{
		if(Singleton<GuildManager>.Instance.GetVIPLevel() < 2)
		{
			string errMsgID = string.Format( Localization.Get("need_vipLv"), 2);
			GameManager.Instance.SimpleError_Direct(errMsgID);
			SetRepeatMode(false);
			return;
		}
		

		for (int i=0; i<6; ++i)
		{
			if (enemyBodyAnim[i] != null)
				Destroy(enemyBodyAnim[i].gameObject);
		}
		Singleton<StageManager>.Instance.SetStageMode(10, null);
	}

	public void StageStart()
	{
		// This runs before the heart check, so the rate is set even when the start is refused.
		// ltKnightPlayer must hold at least one knight.
		Singleton<PvpManager>.Instance.SetPvpDamageRate( (int)Singleton<KnightManager>.Instance.ltKnightPlayer[0].attackUI);

		// With no hearts left, the start is refused and house control is released.
		if( Singleton<GuildManager>.Instance.GetPvpHeart() <= 0)
		{
			GameManager.Instance.SimpleError("errorMsg_102");
			script_HouseControl.SetStopControl(false);
			return;
		}
		
		// In repeat mode the start goes through UI_House's popup, which receives StageStartVIP and
		// RefreshRepeatButton as callbacks.
		if(Singleton<StageManager>.Instance.GetRepeatMode() == true)
		{
			script_UI_House.UIOn_RepeatPlay(StageStartVIP, RefreshRepeatButton);
			return;
		}
		
		// Figures are destroyed only when SetStageMode returns true, so a refused switch leaves
		// the lineup on screen.
		if ( Singleton<StageManager>.Instance.SetStageMode(10, null) )
		{
			for (int i=0; i<6; ++i){
				if(enemyBodyAnim[i] != null)
					Destroy(enemyBodyAnim[i].gameObject);
			}
		}
	}

	UILabel num_count;
	/// <summary>
	/// Needs at least one heart. While a cooldown runs, a yes/no popup offers the quick search
	/// through SearchEnemyConfirm; otherwise the search starts at once.
	/// </summary>
	public void SearchEnemy()
	{
		if( Singleton<GuildManager>.Instance.GetPvpHeart() <= 0)
		{
			GameManager.Instance.SimpleError("confirm_buy_pvp");
			return;
		}
		int time = Singleton<GuildManager>.Instance.GetData().GetPvpRemainSecond();
		if(time > 0)
		{
			ActionParam param = new ActionParam();
			param["int"] = 1;
			param["string"] = "icon_soul";
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("Quick Search Guide"), SearchEnemyConfirm, null, param, null);
		}
		else
		{
			SearchEnemy_CB();
		}
	}
	
	void SearchEnemyConfirm()
	{
		// Builds a reward request. Once RewardManager finishes it, SearchEnemy_CB runs the actual
		// search.
		Singleton<RewardManager>.Instance.SetCallbackAction(SearchEnemy_CB);
		
		PacketModel.CUserRewardPacket packet = new PacketModel.CUserRewardPacket();
		packet.reqType = 49;
		packet.AddReward(2, 0, -1, 0, string.Empty);
		Singleton<RewardManager>.Instance.Create(packet, SearchEnemy_CB, null);
	}

	/// <summary>
	/// Asks PvpManager for a new opponent. In repeat mode it also calls StageStart right away,
	/// which keeps a repeat chain going through StageStart's heart and popup checks.
	/// </summary>
	public void SearchEnemy_CB()
	{
		Singleton<PvpManager>.Instance.RefreshPvpUser();

		
		if(Singleton<StageManager>.Instance.GetRepeatMode() == true)
		{
			StageStart();
		}
	}

	/// <summary>
	/// Exactly one search button is visible: true shows quick search during a cooldown, and false
	/// shows the normal search.
	/// </summary>
	void SearchDelay(bool _on)
	{
		if(_on)
		{
			bt_search.gameObject.SetActive(false);
			bt_quickSearch.gameObject.SetActive(true);
		}
		else
		{
			bt_search.gameObject.SetActive(true);
			bt_quickSearch.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The list is replaced only when PvpManager reports an opponent; otherwise the previous list
	/// stays. Only enemy slots 0 to 2 are cleared and set to null, because DrawEnemyUI skips any
	/// slot that still holds a figure.
	/// </summary>
	public void RefreshEnemyUI()
	{
		if(Singleton<PvpManager>.Instance.GetCountPvp() > 0)
		{
			enemyTeamPlayers = Singleton<PvpManager>.Instance.enemyKnight.GetPvpPlayerList();
		}

		for (int i=0; i<3; ++i)
		{
			if (enemyBodyAnim[i] != null)
			{
				Destroy(enemyBodyAnim[i].gameObject);
				enemyBodyAnim[i] = null;
			}
		}

		DrawEnemyUI();
	}

	void SetShadow(Transform _body)
	{
		// The shadow clone is parented to the body at zero local offset, so it follows the figure.
		Transform shadow = (Transform)Object.Instantiate(script_HouseControl.shadow);
		shadow.parent = _body;
		shadow.localPosition = Vector3.zero;
		shadow.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Fills the ally panel from the local user, guild and clan data, then clones up to three PvP
	/// team knights into slots 3 to 5. It runs on every open and again when the team-set UI closes.
	/// </summary>
	void DrawAllyUI()
	{
		set_info_ally.Find("txt_guildName").GetComponent<UILabel>().text = DordeRex.Singleton<UserManager>.Instance.NickName;
		int teamCount = DordeRex.Singleton<KnightManager>.Instance.GetCount();
		int maxKnight = Mathf.Min(teamCount, 3);
		totalAttackAlly = 0;
		for (int i=0; i<teamCount; ++i)
		{
			totalAttackAlly += Singleton<KnightManager>.Instance.AttackPointUI(Singleton<KnightManager>.Instance.ltKnightPlayer[i]);
		}

		set_info_ally.Find("txt_guildName").GetComponent<UILabel>().text = DordeRex.Singleton<UserManager>.Instance.NickName;
		set_info_ally.Find("partypoint/num_point").GetComponent<UILabel>().text = teamCount.ToString();
		set_info_ally.Find("set_guildLV").GetComponent<UILabel>().text = DordeRex.Singleton<GuildManager>.Instance.GetLevel().ToString();

		string clanName = DordeRex.Singleton<ClanManager>.Instance.GetName();
		if (string.IsNullOrEmpty(clanName))
		{
			clanName = Localization.Get("Free Member");
		}
		set_info_ally.Find("Clan_Info/txt_clanName").GetComponent<UILabel>().text = clanName;
		Transform flag = set_info_ally.Find("Clan_Info/flag");
		string spriteName = "guild_flag" + DordeRex.Singleton<ClanManager>.Instance.m_clanData.FlagIndex;
		flag.GetComponent<UISprite>().spriteName = spriteName;
		flag.GetChild(0).GetComponent<UISprite>().spriteName = spriteName;

		int Pvp_Rank = DordeRex.Singleton<GuildManager>.Instance.GetData().GetPvpPoint();
		// The badge league comes from the raw pvpPoint field, while the rank label shows
		// GetPvpPoint().
		int pvp_badge = BALANCE.GetPvpLeague((int)DordeRex.Singleton<GuildManager>.Instance.GetData().pvpPoint);

		Transform num_rank = set_info_ally.Find("num_rank");
		num_rank.GetComponent<UILabel>().text = Pvp_Rank.ToString();
		num_rank.GetChild(0).GetComponent<UILabel>().text  = Pvp_Rank.ToString();
		set_info_ally.Find("txt_winCount").GetComponent<UILabel>().text = DordeRex.Singleton<GuildManager>.Instance.GetParam(3).ToString();

		Transform num_badge = set_info_ally.Find("set_badge").GetChild(0);
		num_badge.GetComponent<UISprite>().spriteName = "icon_badge2_" + pvp_badge.ToString ();
		
		// These offsets mirror the enemy ones: ally slot 0 at 5.4 faces enemy slot 0 at -5.4.
		float[] xdis = new float[]{5.4f, 3.6f, 1.8f};
		List<int> teamKnights = new List<int>();
		teamKnights = DordeRex.Singleton<GuildManager>.Instance.GetPvpKnightList();
		for (int i=0; i<3; ++i)
		{
			int n = i + 3;
			
			KnightPlayer kp = null;
			// When the team list is shorter than three, kp stays null and that slot is left empty.
			if (teamKnights.Count > i)
			{
				kp = Singleton<KnightManager>.Instance.FindJob((short)teamKnights[i]);
			}
			
			// The old figure in this slot is destroyed first, so repeated calls do not stack
			// clones.
			if (enemyBodyAnim[n] != null){
				Destroy(enemyBodyAnim[n].gameObject);
			}
			// An empty slot of the team shows no knight.
			if (kp == null)
				continue;
			
			bool deleteBody = false;
			// A knight with no loaded body gets a temporary one with the house animator so it can
			// be cloned. deleteBody marks that body for removal once the clone exists.
			if (kp.body == null)
			{
				CharacterManager.Instance.SetCharacterFromDetail(-1, -1, kp);
				
				kp.body.GetComponent<Cha_Animator_Receiver>().Init(script_HouseControl.transform, kp.GetJobIndex());
				Animator a_body = kp.body.GetComponent<Animator>();
				a_body.runtimeAnimatorController = script_HouseControl.animator_knight;
				deleteBody = true;
			}
			// Example: i = 1 places the clone at (3.6, 51, 0), turned -30 degrees, and the later
			// step pushes it back to z = -1.
			Transform body = (Transform)GameObject.Instantiate(kp.body, Vector3.up * 51f + Vector3.right * xdis[i], Quaternion.Euler(0f, -30f, 0f));
			body.localScale = Vector3.one;
			SetShadow(body);
			
			
			Transform centerEqulit = CharacterManager.Instance.GetTransformHandR(body);
			// When the right-hand holder has children, the whole holder is removed from the clone,
			// item included.
			if (centerEqulit.childCount > 0)
			{
				Destroy(centerEqulit.gameObject);
			}
			
			if (deleteBody){
				Destroy(kp.body.gameObject);
			}
			enemyBodyAnim[n] = body.GetComponent<Animator>();
			enemyBodyAnim[n].SetBool("move_mode", false);
			RandomMotion(enemyBodyAnim[n]);
			Transform party_point = transform.Find("set_cha_ally");
			Transform party_name = party_point.GetChild(i);
			party_name.GetComponent<UILabel>().text = Singleton<KnightManager>.Instance.AttackPointUI(kp).ToString();
			
			// The emotion comes from the source knight's face, not from the clone.
			enemyFaceAnim[n] = kp.face.GetComponent<Emotion>();
			enemyFaceAnim[n].EmotionOn(eEmotionKind.exciting, 10);
			
			Destroy(enemyBodyAnim[n].GetComponent<Cha_AI_House>());
			enemyBodyAnim[n].transform.position -= Vector3.forward * (float)i;
		}
		
		Singleton<PvpManager>.Instance.LeagueUpMessage(pvp_badge);
	}

	void RandomMotion(Animator _anim)
	{
		// The upper bound is exclusive, so r runs from 0 to 4. Both 0 and 4 fall to default, so
		// idle3 is chosen twice as often as each other motion.
		int r = Random.Range(0, 5);
		
		switch (r)
		{
		default: _anim.Play("idle3"); break;
		case 1: _anim.Play("idle2"); break;
		case 2: _anim.SetFloat("Move_speed", 0f); _anim.Play("idle1"); break;
		case 3: _anim.Play("idle_attack"); break;
		}
	}
	
	/// <summary>
	/// Fills empty enemy slots 0 to 2 with loaded knights or placeholder bodies. It then fills the
	/// enemy panel and switches the start and free-search buttons according to the number of
	/// enemies.
	/// </summary>
	void DrawEnemyUI()
	{
		float[] xdis = new float[]{-5.4f, -3.6f, -1.8f};
		int enemyCnt = enemyTeamPlayers.Count;
		int totalAttackEnemy = 0;

		
		for(int k =0; k < 3; k++)
		{
			KnightPlayer kp = null;
			if(enemyCnt > k)
			{
				kp = enemyTeamPlayers[k];
			}
			
			Transform party_point = transform.Find("set_cha_enemy");
			
			// A slot that still holds a figure is skipped. Only slots cleared by RefreshEnemyUI,
			// or never filled, are drawn.
			if (enemyBodyAnim[k] != null)
			continue;
			
			if(kp != null)
			{
				// Enemy knights use their own loaded body directly rather than a clone. Their 30
				// degree turn mirrors the allies' -30.
				script_HouseControl.LoadKnight(-1, kp, false, false, Vector3.one * 700, 0);
				enemyBodyAnim[k] = kp.body.GetComponent<Animator>();
				kp.body.position = Vector3.up * 51f + Vector3.right * xdis[k];
				kp.body.rotation = Quaternion.Euler(0f, 30f, 0f);
				SetShadow(kp.body);
				
				
				enemyBodyAnim[k].SetBool("move_mode", false);
				RandomMotion(enemyBodyAnim[k]);
				// The attack labels are shown for a knight and hidden for a placeholder, so their
				// final state follows the last slot drawn.
				party_point.gameObject.SetActive(true);
				Transform party_name = party_point.GetChild(k);
				party_name.GetComponent<UILabel>().text = Singleton<KnightManager>.Instance.AttackPointUI(kp).ToString();
				enemyFaceAnim[k] = kp.face.GetComponent<Emotion>();
				enemyFaceAnim[k].EmotionOn(eEmotionKind.exciting, 10);
				
				Destroy(enemyBodyAnim[k].GetComponent<Cha_AI_House>());
				enemyBodyAnim[k].transform.position -= Vector3.forward * (float)k;
			}
			else
			{
				party_point.gameObject.SetActive(false);
				// A placeholder costume body with the house animator stands in for a missing
				// enemy. Slot 0's placeholder is moved forward one unit.
				Transform dummy = GameManager.Instance.ResourcesLoadGameObject("npc/body_costume00");
				SetShadow(dummy);
				enemyBodyAnim[k] = dummy.GetComponent<Animator>();
				enemyBodyAnim[k].runtimeAnimatorController = script_HouseControl.animator_knight;
				dummy.position = Vector3.up * 51f + Vector3.right * xdis[k];
				dummy.rotation = Quaternion.Euler(0f, 30f, 0f);
				if (k == 0)
				{
					enemyBodyAnim[k].transform.position += Vector3.forward;
				}
			}
		}
		
		if (enemyCnt > 0)
		{
			for (int i=0; i<enemyCnt; ++i)
			{
				KnightPlayer kp = enemyTeamPlayers[i];
				totalAttackEnemy += Singleton<KnightManager>.Instance.AttackPointUI(kp);
			}
			
			// With an opponent, the start button shows and free search hides. Without one this is
			// reversed and the clan label resets.
			transform.Find("bt_stageStart").gameObject.SetActive(true);
			transform.Find("bt_search_free").gameObject.SetActive(false);
			
			set_info_enemy.Find("set_guildLV").GetComponent<UILabel>().text = Singleton<PvpManager>.Instance.enemyKnight.m_FriendData.guildLevel.ToString();
			set_info_enemy.Find("txt_guildName").GetComponent<UILabel>().text = Singleton<PvpManager>.Instance.enemyKnight.m_FriendData.strNickName;
			
			set_info_enemy.Find("partypoint/num_point").GetComponent<UILabel>().text = enemyCnt.ToString();


			string clanName = DordeRex.Singleton<PvpManager>.Instance.enemyKnight.m_FriendData.ClanName;

			if (string.IsNullOrEmpty(clanName))
			{
				clanName = Localization.Get("Free Member");
			}

			set_info_enemy.Find("Clan_Info/txt_clanName").GetComponent<UILabel>().text = clanName;
			
			int Pvp_Rank = Singleton<PvpManager>.Instance.enemyKnight.m_FriendData.pvpPoint;
			int pvp_badge = BALANCE.GetPvpLeague(Pvp_Rank);
			Transform num_rank = set_info_enemy.Find("num_rank");
			num_rank.GetComponent<UILabel>().text = Pvp_Rank.ToString();
			num_rank.GetChild(0).GetComponent<UILabel>().text = Pvp_Rank.ToString();
			
			Transform num_badge = set_info_enemy.Find("set_badge").GetChild(0);
			num_badge.gameObject.SetActive(true);
			num_badge.GetComponent<UISprite>().spriteName = "icon_badge2_" + pvp_badge.ToString ();
		}
		else
		{
			transform.Find("bt_stageStart").gameObject.SetActive(false);
			transform.Find("bt_search_free").gameObject.SetActive(true);
			
			set_info_enemy.Find("Clan_Info/txt_clanName").GetComponent<UILabel>().text = Localization.Get("Free Member");
		}
	}

	public void UIOn_TeamSet()
	{
		script_UI_House.UIOn_TeamSet();
	}
	
	/// <summary>
	/// Redraws the ally side so that changes made in the team-set UI appear.
	/// </summary>
	public void UIOff_TeamSet()
	{
		DrawAllyUI();
	}
	
	/// <summary>
	/// Swings the background from -60 to -5 degrees at 150 degrees per second, which takes about
	/// 0.37 s. The last step overshoots, so the angle is then set to exactly -5. The given camera
	/// must carry a MotionBlur component.
	/// </summary>
	IEnumerator ShowBg(Camera _cam)
	{
		float dx = -60f;
		bigBg.rotation = Quaternion.Euler(dx, 0f, 0f);
		bigBg.gameObject.SetActive(true);
		
		while (dx < -5f)
		{
			yield return null;
			
			dx += Time.deltaTime * 150f;
			bigBg.rotation = Quaternion.Euler(dx, 0f, 0f);
		}
		
		bigBg.rotation = Quaternion.Euler(-5f, 0f, 0f);
		_cam.GetComponent<MotionBlur>().enabled = false;
	}
	
	/// <summary>
	/// Shows again the enemy figures that OnCloseUI hid. Ally figures are rebuilt by DrawAllyUI
	/// instead.
	/// </summary>
	void OnStartUI()
	{
		bigBg.gameObject.SetActive(true);
		
		for (int i=0; i<3; ++i)
		{
			if (enemyBodyAnim[i] != null){
				enemyBodyAnim[i].gameObject.SetActive(true);
				RandomMotion(enemyBodyAnim[i]);
			}
			if (enemyFaceAnim[i] != null){
				enemyFaceAnim[i].EmotionOn(eEmotionKind.exciting, 10);
			}
		}
		
		if(GameManager.Instance.GetTutorialIndex() == 16)
		{
			GameManager.Instance.CompleteTutorialIndex();
		}
		
		DrawAllyUI();
		
		bool openPVP = Singleton<PvpRankManager>.Instance.IsPossiblePvpGame();
		transform.Find("txt_notice").gameObject.SetActive( !openPVP );
		
		RefreshRepeatButton();
		
		// OnCloseUI undoes these settings: far clip back to 150, UI layer 0, extra camera off.
		GameManager.Instance.SetExtraCam(true, new Vector3(0, 56.4f, 14f), Quaternion.Euler(0, -180f, 0), 80, false, 130);
		Camera.main.farClipPlane = 1.1f;
		GameManager.Instance.SetUIcamLayer(20);



		// Repeat mode continues when the screen opens. With no hearts it turns off; with no
		// opponent it searches, and the search callback then starts the stage; otherwise the stage
		// starts directly.
		if(Singleton<StageManager>.Instance.GetRepeatMode() == true)
		{
			if(Singleton<GuildManager>.Instance.GetPvpHeart() <= 0)
			{
				SetRepeatMode(false);
				return;
			}
			
			if(Singleton<PvpManager>.Instance.GetCountPvp() <= 0)
			{
				SearchEnemy_CB();
			}
			else
			{
				StageStart();
			}
		}
	}
	
	/// <summary>
	/// Figures are hidden rather than destroyed, so OnStartUI can show the enemy ones again.
	/// </summary>
	void OnCloseUI()
	{
		bigBg.gameObject.SetActive(false);
		Camera.main.farClipPlane = 150f;
		GameManager.Instance.SetUIcamLayer(0);
		GameManager.Instance.SetExtraCam(false, Vector3.zero, Quaternion.identity, 80, false, 130);
		
		for (int i=0; i<6; ++i){
			if (enemyBodyAnim[i] != null){
				enemyBodyAnim[i].gameObject.SetActive(false);
			}
		}
		
		script_HouseControl.SetStopControl(false);
	}
	
	public void ShowLeagueGuide()
	{
		script_UI_House.UIOn_Guide_PVP();
	}
	
	void OnOpenLeagueGuide()
	{
		
	}
	
	void OnCloseLeagueGuide()
	{
		
	}
	
	/// <summary>
	/// Time of the last cooldown refresh. Only its Second field is compared.
	/// </summary>
	System.DateTime saveDateTime;
	void Update()
	{
		System.DateTime nowDateTime = DordeRex.NetTimeUtil.Now;

		// Runs whenever the seconds digit of network time changes, not every frame.
		if(nowDateTime.Second != saveDateTime.Second)
		{
			int time = Singleton<GuildManager>.Instance.GetData().GetPvpRemainSecond();
			if(time > 0)
			{
				SearchDelay(true);
				// Minutes and seconds are not zero-padded: 125 seconds shows as "2:5".
				num_count.text = time / 60 + ":" + time % 60;
			}
			else if(Singleton<PvpManager>.Instance.GetCountPvp() == 0)
			{
				bt_search.gameObject.SetActive(false);
				bt_quickSearch.gameObject.SetActive(false);
			}
			else
			{
				SearchDelay(false);
			}

			saveDateTime = DordeRex.NetTimeUtil.Now;
		}


		// Each frame, every existing figure is turned to look at the same point.
		for (int i=0; i<6; ++i)
		{
			if (enemyBodyAnim[i] != null)
			{
				enemyBodyAnim[i].SetLookAtPosition(new Vector3 (0f, 54f, 3f));
				enemyBodyAnim[i].SetLookAtWeight(1f);
			}
		}
	}
	
	public void ExitUI()
	{
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.GameMode_Pvp);
	}
}
