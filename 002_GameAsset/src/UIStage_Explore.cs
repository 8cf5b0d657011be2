/*
 * Runs the stage-selection screen of an explore mode. It reads the saved world, chapter and stage,
 * draws the chapter's stage nodes as locked, cleared or current, and shows the selected stage's
 * monsters and a recommended attack rating. Starting a stage hands the chosen stage to
 * StageManager. OnStartUI seeds curWorld and the saved chapter and stage, then starts
 * SetChapterIcon and calls DrawUI. Each later change (SetStage, ChapterNext, ChapterPrev) updates
 * curChapter or curStage and redraws through DrawUI, which also sets panel and stageAssetData for
 * the start and reward methods. Chapter rewards build a CUserRewardPacket, add entries locally
 * only outside network play, and pass RewardManager callbacks that refresh the widgets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DordeRex;
using TalvoLio;
using PrinoNia;
using GameAsset;
using PacketModel;

public class UIStage_Explore : MonoBehaviour 
{
	private int curChapter = 1;									//현재 맵
	private int curStage = 1;									//현재 스테이지
	/// <summary>
	/// Selects which of the two world panels is shown and the chapter range: 1 covers chapters
	/// 1-40, 2 covers 41-52, as returned by GetMinChapter and GetMaxChapter.
	/// </summary>
	private int curWorld = 1;

	private Transform set_stageInfo = null;						//스테이지정보
	private Transform set_stage = null;							//보상및 스테이지 선택
	private Transform set_repeatClear = null;					//반복소탕
	private Transform set_stageStart = null;					//스테이지이동
	/// <summary>
	/// Found through the object tagged "ui" in Awake; used for popups, tutorial markers,
	/// background, boost items and the attack total.
	/// </summary>
	private UI_House  script_UI_House = null;
	/// <summary>
	/// Set by DrawUI to the active world panel; ChapterAllClearReward_CB and SetChapterIcon read
	/// it, so DrawUI has to run before them.
	/// </summary>
	private Transform panel;									//UI창
	/// <summary>
	/// Highlight effect that DrawUI reparents onto the selected stage node or hides.
	/// </summary>
	private Transform ef_stage;
	private AssetStageData stageAssetData = null;				//선택한 스테이지 데이터

	/// <summary>
	/// Boss model spawned by SetChapterIcon for the current chapter; destroyed before each respawn
	/// and in OnCloseUI.
	/// </summary>
	private Transform boss;
	/// <summary>
	/// Guards SetChapterIcon so only one slide and spawn runs at a time; a call made while one runs
	/// exits at once.
	/// </summary>
	private bool chapterMove = false;

	/// <summary>
	/// Count of the direct-clear item, refreshed by ShowClearCoupon only when its button is shown;
	/// DirectClear reads it.
	/// </summary>
	private int	clearCouponCount = 0;

	/// <summary>Awake this instance.</summary>
	void Awake()
	{		
		#region --- Main
		Transform tr = this.transform;		

		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		set_stageInfo = tr.Find("set_stageInfo");
		set_stage = tr.Find("set_stage");
		ef_stage = set_stage.Find("ef");
		set_repeatClear = tr.Find("set_repeatClear");
		set_stageStart = tr.Find("set_stageStart");

		// The loop-play button shows only from guild level 10 upward; at level 9 it is hidden.
		if( DordeRex.Singleton<GuildManager>.Instance.GetLevel() < 10 )
		{
			set_stageStart.Find("bt_loopPlay").gameObject.SetActive(false);
		}
		else
		{
			set_stageStart.Find("bt_loopPlay").gameObject.SetActive(true);
		}
		#endregion
	}


	/// <summary>UIs the on_ world.</summary>
	public void UIOn_World()
	{
		script_UI_House.UIOn_World();
	}

	/// <summary>
	/// Toggles repeat mode. Below VIP level 2 it shows a toast and forces repeat mode off instead
	/// of toggling.
	/// </summary>
	public void Button_RepeatMode()
	{		
		if(DordeRex.Singleton<GuildManager>.Instance.GetVIPLevel() < 2)
		{
			string Msg = string.Format(Localization.Get("need_vipLv"), 2); 
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, Msg);

			SetRepeatMode(false);
		}
		else
		{
			bool isOn = StageManager.Instance.GetRepeatMode();			
			SetRepeatMode(!isOn);
		}
	}

	void SetRepeatMode(bool _on)
	{
		// The flag is stored in StageManager first so that RefreshRepeatButton reads the new
		// value.
		StageManager.Instance.SetRepeatMode(_on);
		RefreshRepeatButton();
	}

	public void RefreshRepeatButton()
	{
		bool isOn = StageManager.Instance.GetRepeatMode();
		// The loop-play button's first child is the on indicator and mirrors StageManager's flag.
		set_stageStart.Find("bt_loopPlay").GetChild(0).gameObject.SetActive(isOn);
	}

	public void DirectClear()
	{
		// Uses the coupon count cached by the last ShowClearCoupon. With zero coupons the mode is
		// reset and an error shown; otherwise StageStart runs with direct-clear mode set.
		if(clearCouponCount > 0)
		{
			StageManager.Instance.SetDirectClearMode(true);
			StageStart();	
		}
		else
		{
			StageManager.Instance.SetDirectClearMode(false);
			GameManager.Instance.SimpleError("errorCode_11011");
		}
	}

	public void StageStartVIP()
	{
		// Start callback for the repeat-play dialog. It rechecks VIP level 2 before starting the
		// selected stage, and turns repeat mode off if the check fails.
		if(DordeRex.Singleton<GuildManager>.Instance.GetVIPLevel() < 2)
		{
			string Msg = string.Format(Localization.Get("need_vipLv"), 2); 
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, Msg);

			SetRepeatMode(false);
			return;
		}

		StageManager.Instance.SetStageMode(0, stageAssetData);
	}

	public void StageStart()
	{
		// Needs at least three knights in the game team. In repeat mode it opens the repeat-play
		// dialog with StageStartVIP as the start callback and RefreshRepeatButton as the close
		// callback, and returns without starting. Otherwise it completes tutorial step 2 if that
		// step is active and starts stageAssetData, which DrawUI must have set.
		if(KnightManager.Instance.GetGameTeamCount() < 3)
		{
			string Msg = Localization.Get("errorMsg_007"); 
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, Msg);
			return;
		}

		if(StageManager.Instance.GetRepeatMode() )
		{
			Action startStage_CB = StageStartVIP; 
			Action closeCB = RefreshRepeatButton;
			script_UI_House.UIOn_RepeatPlay(startStage_CB, closeCB);
			return ;
		}

		if(GameManager.Instance.GetTutorialIndex() == 2)
		{			
			GameManager.Instance.CompleteTutorialIndex();
		}

		StageManager.Instance.SetStageMode( 0, stageAssetData );
	}

	public Transform GetStageStartButton()
	{
		// Exposes the start button transform; it sits under set_stageStart, which HideStartButton
		// can deactivate.
		return set_stageStart.Find("bt_stageStart");
	}

	/// <summary>Draws the U.</summary>
	void DrawUI()
	{
		// curIndex becomes the _index of the highest cleared stage, or stays 0 when the high stage
		// id is 0 or below.
		int clearStageID = ScoreManager.Instance.GetHighStageId();
		TalvoLio.HiScoreData hiscoreData;
		AssetStageData maxStage = null;
		int highChapterComplete = ScoreManager.Instance.GetHighChapterComplete()+1;
		int curIndex = 0;
		if(clearStageID > 0)
		{
			maxStage = AssetManager.Instance.StageList.FindID( clearStageID );
			curIndex = maxStage._index;
		}

		// curStage is used below as a 1-based child index, so it is kept at 1 or more.
		curStage = Mathf.Max(curStage, 1);

		// Only the child for curWorld is activated, and panel keeps it for the rest of the draw.
		for(int i = 0; i < 2; ++i)
		{
			Transform _panel = set_stage.GetChild(0).GetChild(i);
			if(i == curWorld-1)
			{	
				panel = _panel;
				_panel.gameObject.SetActive(true);
			}
			else
			{
				_panel.gameObject.SetActive(false);
			}
		}

		//선택된 스테이지 데이터 
		stageAssetData = AssetManager.Instance.StageList.FindStage(curChapter, curStage);
		Debug.Log("stageAssetData " + stageAssetData.ID);
		int stageNum = stageAssetData._index;

		// The selected stage id is saved to prefs under curStageId.
		Crypto.SetPrefsInt("curStageId", stageAssetData.ID);

		Transform all_panel = panel.GetChild(0);
		// The selected stage is playable when its _index is at most one past the highest cleared
		// index; with curIndex 5, stageNum up to 6 passes. In that case the start button shows the
		// heart cost and the effect moves under the stage's bg node, sized 6 pixels larger than
		// the bg sprite. Otherwise the lock overlay replaces the start set.
		if( curIndex >= stageNum-1 )
		{	
			Transform mission = all_panel.GetChild(curStage-1).Find("bg");
			
			HideStartButton(false);
			
			set_stageStart.Find("bt_stageStart/num_amount").GetComponent<UILabel>().text = stageAssetData._needHeart.ToString();		
			ef_stage.gameObject.SetActive(true);
			ef_stage.GetChild(0).gameObject.SetActive(true);			
			ef_stage.parent = mission;
			ef_stage.localPosition = Vector3.zero;
			ef_stage.localRotation = Quaternion.identity;
			UISprite sprite = mission.GetComponent<UISprite>();
			ef_stage.GetChild(1).GetComponent<UISprite>().SetDimensions(sprite.width+6, sprite.height+6);
			// Integer arithmetic: a 90-wide bg gives 360/80 = 4, and a 100-wide bg gives 5.
			ef_stage.GetChild(2).localScale = new Vector3(4*sprite.width/80, 4*sprite.height/80, 1);
			
			
			// During tutorial step 2 the marker points at the start button here, and at the
			// chapter's first stage node in the locked branch.
			if(GameManager.Instance.GetTutorialIndex() == 2)
			{
				script_UI_House.Mark_Tutorial(true, set_stageStart.Find("bt_stageStart"), Vector3.zero);
			}
		}
		else 
		{					
			HideStartButton(true);
			
			ef_stage.gameObject.SetActive(false);
			
			if(GameManager.Instance.GetTutorialIndex() == 2)
			{
				script_UI_House.Mark_Tutorial(true, all_panel.GetChild(0), Vector3.zero);			
			}
		}

		//몬스터
		int[] code = new int[3];
		code[0] = stageAssetData._mapCode1;
		code[1] = stageAssetData._mapCode2;
		code[2] = stageAssetData._mapCode3;
		int[] mapIdxArr = new int[3];
		Transform enemy = set_stageInfo.GetChild(0);
		string _mapNameTable1 = string.Empty;
		// The loop reads code[0] and code[1], two monsters per map: map i fills enemy children i*2
		// and i*2+1 with "enemy" plus the monster _index. A missing map is logged and its slots
		// are left unchanged. Only map 0's _resName names the title.
		for(int i = 0 ; i < 2 ; ++i)
		{
			AssetMapData mapData = AssetManager.Instance.MapList.FindCode(code[i]);
			if(mapData == null)
			{
				Debug.LogError("Cant't Find Map code = " + code[i]);
				continue;
			}
			
			mapIdxArr[i] = mapData._index;
			if(i == 0)
			{
				_mapNameTable1 = mapData._resName;
			}
			int monCode1 = mapData._monCode1;
			int monCode2 = mapData._monCode2;
			Debug.Log("monCode1 : " + monCode1);
			Debug.Log("monCode2 : " + monCode2);
			int monImageIndex1 = AssetManager.Instance.MonList.FindCode(monCode1)._index;
			int monImageIndex2 = AssetManager.Instance.MonList.FindCode(monCode2)._index;
			enemy.GetChild(i*2).GetComponent<UISprite>().spriteName = "enemy"+monImageIndex1;
			enemy.GetChild(i*2+1).GetComponent<UISprite>().spriteName = "enemy"+monImageIndex2;
			
		}

		// The title shows _index+1 as a 1-based number; _index 0 gives "1. " followed by the
		// localized map name.
		set_stageInfo.GetChild(1).GetComponent<UILabel>().text = (stageNum + 1) + ". " + Localization.Get(_mapNameTable1);
		// The recommendation is StageManager's requirement for the stage level with argument 50,
		// times 1.6, truncated to int.
		int	recAtkTemp = (int)(StageManager.Instance.GetRequireAttackPoint(stageAssetData._level, 50) * 1.6f);

		int myAtkValue = script_UI_House.GetTotalAtkPoint();
		UILabel txtRecommendAtk = set_stageInfo.Find("requireAtkLevel").GetChild(0).GetComponent<UILabel>();
		UILabel txtCurMyAtk = set_stageInfo.Find("requireAtkLevel").GetChild(1).GetComponent<UILabel>();
		txtRecommendAtk.text = recAtkTemp.ToString();
		txtCurMyAtk.text = "( " + Localization.Get("current") + "  " + myAtkValue.ToString() + " )";
		// Green when the player's total is more than 110% of the recommendation, red below 90%,
		// yellow between. For 1000, a total of 1101 is green, 899 is red and 950 is yellow.
		if( myAtkValue > recAtkTemp * 1.1f )
		{
			txtRecommendAtk.color = Color.green;
		}
		else if( myAtkValue < recAtkTemp * 0.9f )
		{
			txtRecommendAtk.color = Color.red; 
		}
		else
		{
			txtRecommendAtk.color = Color.yellow;
		}
		
		int maxStageCount = StageManager.Instance.GetMaxStage();
		int starTotal = 0;

		//맵
		for(int i = 0; i < maxStageCount; ++i)
		{			
			Transform all_mission = all_panel.GetChild(i);
			UISprite starSprite = all_mission.Find("icon_star").GetComponent<UISprite>();			
			Transform txtStage = all_mission.Find("txt_stage");
			txtStage.GetComponent<UILabel>().text = curChapter + " - " + (i+1);			
			AssetStageData stageData = AssetManager.Instance.StageList.FindStage(curChapter, i+1);
			int stageIndex = stageData._index;
			UISprite sprite_icon = null;

			if(i != maxStageCount-1)
			{				
				sprite_icon = all_mission.Find("icon").GetComponent<UISprite>();
			}
			
			bool clearStage = false;
			if(stageIndex > curIndex + 1)
			{
				//lock Stage
				if(sprite_icon != null)
				{
					sprite_icon.SetDimensions(72, 72);
					sprite_icon.spriteName = "icon_lock1";
				}

				starSprite.spriteName = string.Empty;
			}
			else if(stageIndex < curIndex+1)
			{
				//complete Stage										
				if(sprite_icon != null)
				{
					sprite_icon.SetDimensions(98, 98);
					sprite_icon.spriteName = "bt_levelup";
				}
				
				hiscoreData = ScoreManager.Instance.FindStageID(stageData.ID);
				if(hiscoreData != null)
				{
					int starCount = hiscoreData.m_Data.m_BestStarCount;
					starTotal +=starCount;
					starSprite.spriteName = "star_circle_" + starCount;
				}
				else
				{
					starSprite.spriteName = string.Empty;
				}
				
				clearStage = true;
			}
			else
			{
				//enter Stage
				if(sprite_icon != null)
				{
					sprite_icon.SetDimensions(120, 120);
					sprite_icon.spriteName = "gamemode3";
				}
				
				starSprite.spriteName = string.Empty;
				
				clearStage = true;
			}			


			// In world 2 each node shows an attribute icon taken from the first monster of its
			// first map. The icon is the attribute with the lowest value, numbered 1-4 in the
			// order melee, range, gun, magic, and ties take the first. Values {5,3,3,7} give
			// attribute2.
			switch(curWorld)
			{
				case 1:
					break;
				case 2:
					AssetMapData mapData = AssetManager.Instance.MapList.FindCode(stageData._mapCode1);
					AssetMonData monData = AssetManager.Instance.MonList.FindCode(mapData._monCode1);
					int[] valueArr = new int[4];
					valueArr[0] = monData._attribute_melee;
					valueArr[1] = monData._attribute_range;
					valueArr[2] = monData._attribute_gun;
					valueArr[3] = monData._attribute_magic;	
					int minValue = Mathf.Min(valueArr);
					int attribute = System.Array.IndexOf(valueArr, minValue) + 1;
					Transform icon_attribute = all_mission.Find("icon_attribute");				
					icon_attribute.GetComponent<UISprite>().spriteName = "attribute" + attribute;
					break;
			}

			// Cleared and current nodes, and the connector before them under panel's second child,
			// are tinted the darker orange; locked ones get the lighter tone. In world 2 the bg's
			// first child is tinted too.
			Transform mission = all_mission.Find("bg");
			UISprite beforeBg = null;
			if(i > 0)
			{
				beforeBg	= panel.GetChild(1).GetChild(i-1).GetComponent<UISprite>();
			}

			if(clearStage)
			{
				Color color = new Color(0.9f, 0.5f, 0.15f);
				if(beforeBg != null)
				{	
					beforeBg.color = color;
				}
	
				mission.GetComponent<UISprite>().color = color;
				
				if(curWorld == 2)
				{					
					mission.GetChild(0).GetComponent<UISprite>().color = color;
				}
			}
			else
			{
				Color color = new Color(0.9f, 0.7f, 0.3f);
				if(beforeBg != null)
				{				
					beforeBg.color = color;
				}

				mission.GetComponent<UISprite>().color = color;
				
				if(curWorld == 2)
				{
					mission.GetChild(0).GetComponent<UISprite>().color = color;
				}

			}
		}		

		int bestStar = ScoreManager.Instance.GetBestStarCount(stageAssetData.ID);	
		// The direct-clear button appears only when the selected stage's best is three stars or
		// more.
		ShowClearCoupon(bestStar >= 3);

		int clearCount = GuildManager.Instance.GetChapterClearCount(curChapter);
		int RewardCheck = GuildManager.Instance.GetChapterRewardType(curChapter);
		// The repeat bar fills at five clears; 3 clears gives 0.6.
		set_repeatClear.GetChild(0).GetComponent<UIProgressBar>().value = clearCount / 5.0f;


		Transform _all_star = panel.Find("set_starReward/txt_countStar");
		// Reward type 2 shows the claimed label in place of the star counter. Otherwise the
		// counter shows starTotal over three stars per stage. The star animates once all stars are
		// earned; otherwise it is stopped and reset to identity rotation and unit scale.
		if(RewardCheck == 2)
		{
			_all_star.gameObject.SetActive(false);	
			panel.Find("set_starReward/txt_clear").gameObject.SetActive(true);			
		}
		else
		{
			_all_star.gameObject.SetActive(true);			
			_all_star.GetComponent<UILabel>().text = starTotal + "/" + (StageManager.Instance.GetMaxStage()*3);
			panel.Find("set_starReward/txt_clear").gameObject.SetActive(false);

			if(starTotal >= (StageManager.Instance.GetMaxStage()*3))
			{
				panel.Find("set_starReward/star").animation.Play();
			}
			else
			{
				Animation anim = panel.Find("set_starReward/star").animation;
				anim.Stop();
				anim.transform.rotation = Quaternion.identity;							
				anim.transform.localScale = Vector3.one;
			}
		}	

		// The reward button's child animates once five or more clears are stored.
		if(clearCount >= 5)
		{
			set_repeatClear.Find("bt_reward").GetChild(0).animation.Play();
		}
		else
		{
			Animation anim = set_repeatClear.Find("bt_reward").GetChild(0).animation;
			anim.Stop();
			anim.transform.rotation = Quaternion.identity;	
			anim.transform.localScale = Vector3.one;
		}
	}

	public void GetChapterAllClearReward()
	{
		ChapterAllClearReward(curChapter);
	}

	public void ChapterAllClearReward(int _chapterNum)
	{
		// Refreshes the chapter's reward type first and goes on only when it is 1. Reward rows for
		// this chapter with _clearType 2 are collected, and nothing happens if there are none. The
		// type is set to 2 before the request is created.
		ScoreManager.Instance.RefreshChapterRewardType(_chapterNum);

		int RewardCheck = GuildManager.Instance.GetChapterRewardType(_chapterNum);
		if(RewardCheck != 1)
			return;

		List<int> rewardIndexList = new List<int>();
		for(int i = 0; i < AssetManager.Instance.ChapterReward.GetCount(); ++i)
		{
			AssetChapterReward _assetData = AssetManager.Instance.ChapterReward[i];
			if(_assetData._chapterNum == _chapterNum && _assetData._clearType == 2)
			{
				rewardIndexList.Add(i);
			}
		}

		if(rewardIndexList.Count <= 0) return;

		GuildManager.Instance.SetChapterRewardType(_chapterNum, 2, false);
		CUserRewardPacket packet = new CUserRewardPacket();
		packet.reqType = 16;
		packet.isSave = true;	
		packet.showUI = true;
		// paramStr carries the chapter number as text.
		packet.paramStr = _chapterNum.ToString();
		if(NetManager.Instance.IsNetworkPlay() == false)
		{
			foreach(int index in rewardIndexList)
			{
				AssetChapterReward _assetData = AssetManager.Instance.ChapterReward[index];
				packet.AddReward(_assetData._rewardType, _assetData._rewardCode, _assetData._rewardValue, 0);
			}
		}		

		// The same callback is both registered with RewardManager and passed to Create.
		Action cb = ChapterAllClearReward_CB;
		RewardManager.Instance.SetCallbackAction(cb);
		RewardManager.Instance.Create(packet, cb);

	}

	void ChapterAllClearReward_CB()
	{
		// Resets the star animation and switches to the claimed label, the same state DrawUI shows
		// for reward type 2. It reads the panel that DrawUI set.
		Animation anim = panel.Find("set_starReward/star").animation;
		anim.Stop();
		anim.transform.rotation = Quaternion.identity;
		anim.transform.localScale = Vector3.one;
		
		
		Transform _all_star = panel.Find("set_starReward/txt_countStar");
		_all_star.gameObject.SetActive(false);	
		panel.Find("set_starReward/txt_clear").gameObject.SetActive(true);	

		script_UI_House.CheckStarOrb();
	}


	public void GetRepeatReward()
	{
		ChapterRepeatReward(curChapter);
	}

	public void ChapterRepeatReward(int _chapterNum)
	{
		// Requires at least five stored clears, then collects the chapter's _clearType 1 rows and
		// returns if there are none. Offline, the entries are added locally and resultStr1 carries
		// the clears left after taking five: 7 gives "2".
		int precheckRewardCount = GuildManager.Instance.GetChapterClearCount(_chapterNum);
		if( precheckRewardCount < 5 )
		{
			return;
		}

		List<AssetChapterReward> rewardList = new List<AssetChapterReward>();
		for(int i = 0; i < AssetManager.Instance.ChapterReward.GetCount(); ++i)
		{
			AssetChapterReward _assetData = AssetManager.Instance.ChapterReward[i];
			if(_assetData._chapterNum == _chapterNum && _assetData._clearType == 1)
			{
				rewardList.Add(_assetData);				
			}
		}
	
		if( rewardList.Count <=0)
		{
			return;
		}

		Action cb = ChapterRepeatReward_CB;
		RewardManager.Instance.SetCallbackAction(cb);
		CUserRewardPacket packet = new CUserRewardPacket(15, true,true);

		if(NetManager.Instance.IsNetworkPlay() == false)
		{
			foreach(AssetChapterReward _assetData in rewardList)
			{						
				packet.AddReward(_assetData._rewardType, _assetData._rewardCode, _assetData._rewardValue, 0);		
			}
		}

		packet.paramStr = _chapterNum.ToString();
		if(NetManager.Instance.IsNetworkPlay() == false)
		{
			packet.resultStr1 = (precheckRewardCount - 5).ToString();								
		}		

		RewardManager.Instance.Create(packet, cb);
	}

	void ChapterRepeatReward_CB()
	{			
		// Redraws the bar and reward animation from the stored count. Unlike DrawUI, it resets
		// rotation and scale in both branches.
		int clearCount = GuildManager.Instance.GetChapterClearCount(curChapter);
		set_repeatClear.GetChild(0).GetComponent<UIProgressBar>().value = clearCount / 5.0f;
		Animation anim = set_repeatClear.Find("bt_reward").GetChild(0).GetComponent<Animation>();
		if(clearCount >= 5)
		{
			anim.Play();
		}
		else
		{
			anim.Stop();
		}
		anim.transform.rotation = Quaternion.identity;	
		anim.transform.localScale = Vector3.one;

		script_UI_House.CheckStarOrb();
	}
	/// <summary>Sets the stage.</summary>
	public void SetStage()
	{		
		// The stage number comes from the ButtonHelper index on the button that raised the current
		// UIButton event; the screen is then redrawn.
		curStage = UIButton.current.transform.gameObject.GetComponent<ButtonHelper>().index;		

		DrawUI();
	}

	/// <summary>Loads the chapter.</summary>
	void LoadChapter()
	{
		// World 1 reads the curStage and curChapter prefs, clamped to stages 1-6 and chapters
		// 1-40. World 2 reads the separate curStage2 and curChapter2 keys, clamped to 1-4 and
		// 41-52. Any other world leaves the fields unchanged.
		switch(curWorld)
		{
			case 1:
				curStage = Crypto.GetPrefsInt("curStage", 1);
				curChapter = Crypto.GetPrefsInt("curChapter", 1);		
				curChapter = Mathf.Clamp(curChapter, 1, 40);
				curStage = Mathf.Clamp(curStage, 1, 6);
				break;

			case 2:
				curStage = Crypto.GetPrefsInt("curStage2", 1);
				curChapter = Crypto.GetPrefsInt("curChapter2", 41);		
				curChapter = Mathf.Clamp(curChapter, 41, 52);
				curStage = Mathf.Clamp(curStage, 1, 4);
				break;
		}

		Debug.Log("world : " + curWorld + "   chapter : " + curChapter + "   stage : " + curStage);
	}

	public void ChapterNext()
	{
		// Moves one chapter forward, wrapping to the first chapter after the last. If the next
		// chapter reaches the highest completed chapter plus one, it stops there with no slide
		// (dir 0). With 3 chapters complete in world 1, a move from chapter 4 stays at 4.
		int chapter = curChapter+1;
		int highChapterComplete = ScoreManager.Instance.GetHighChapterComplete()+1;

		int dir = 1;
		if(chapter > GetMaxChapter()) 
		{
			chapter = GetMinChapter();
		}
		else if(chapter >= highChapterComplete)
		{
			chapter = highChapterComplete;
			chapter = Mathf.Clamp(chapter, GetMinChapter(), GetMaxChapter());
			dir = 0;
		}
		curChapter = chapter;	
		StartCoroutine(SetChapterIcon(curChapter, dir));

		DrawUI();
	}
	
	public void ChapterPrev()
	{
		// Moves one chapter back. Below the first chapter it wraps to the last only when the
		// highest completed chapter plus one reaches the last; otherwise it stays at the first
		// with no slide.
		int chapter = curChapter-1;
		int dir = -1;
		if(chapter < GetMinChapter())
		{	
			int highChapterComplete = ScoreManager.Instance.GetHighChapterComplete()+1;
			if(highChapterComplete >= GetMaxChapter())
			{
				chapter = GetMaxChapter();
			}
			else
			{
				chapter = GetMinChapter();
				dir = 0;
			}
		}
		curChapter = chapter;
		StartCoroutine(SetChapterIcon(curChapter, dir));

		DrawUI();
	}


	int GetMinChapter()
	{
		// Lower chapter bound per world; any other world yields 0.
		int index = 0;
		switch(curWorld)
		{
		case 1:
			index = 1;
			break;
		case 2: 
			index = 41;
			break;
		}
		return index;
	}

	int GetMaxChapter()
	{
		// Upper chapter bound per world; any other world yields 0.
		int index = 0;
		switch(curWorld)
		{
		case 1:
			index = 40;
			break;
		case 2: 
			index = 52;
			break;
		}
		return index;
	}

	IEnumerator SetChapterIcon(int _index, int _dir)
	{		
		// Destroys the previous boss and waits one frame. If _dir is nonzero and the set is
		// centred, it slides the set out to x -400*_dir, jumps to the opposite side and slides
		// back to the centre at 8000 units per second. It then spawns the boss of the chapter's
		// last stage at 0.015 scale with a slowed idle, and sets the chapter title.
		if(chapterMove)
		{
			yield break;
		}
		chapterMove = true;

		if(boss != null)
		{
			Destroy(boss.gameObject);
		}
		// The frame wait lets DrawUI, called right after StartCoroutine, set panel before it is
		// used below.
		yield return null;

		if(_dir != 0)
		{
			if(set_stage.localPosition.x == 0)
			{
				Vector3 targetPos = new Vector3(400*-_dir, 250, 0);
				while(set_stage.localPosition != targetPos)
				{
					set_stage.localPosition = Vector3.MoveTowards(set_stage.localPosition, targetPos, Time.deltaTime*8000);		
					yield return null;
				}

				targetPos = new Vector3(0, 250, 0);
				


				set_stage.localPosition = new Vector3(400*_dir, 250, 0);
				while(set_stage.localPosition != targetPos)
				{
					set_stage.localPosition = Vector3.MoveTowards(set_stage.localPosition, targetPos, Time.deltaTime*8000);		
					yield return null;
				}
			}
		}

		// Snaps the set to y 250, including when no slide ran.
		set_stage.localPosition = Vector3.up * 250;
			
		AssetStageData bossStage = AssetManager.Instance.StageList.FindStage(curChapter, StageManager.Instance.GetMaxStage());
		AssetMonData monData = AssetManager.Instance.MonList.FindCode(bossStage._bossmonCode);
		boss = GameManager.Instance.ResourcesLoadGameObject("Enemy/"+monData._resName);
		boss.localScale *= 0.015f;

		if(curWorld == 1)
		{
			boss.localPosition = new Vector3(0.28f, 30.29f, -0.3f);
		}
		else
		{
			boss.localPosition = new Vector3(0.28f, 30.20f, -0.3f);
		}

		boss.localRotation = Quaternion.Euler(0,-150,0);
		boss.animation["idle_enemy"].speed = 0.1f;
		panel.transform.Find("txt_chapter").GetComponent<UILabel>().text = Localization.Get("Chapter" + _index);

		chapterMove = false;
	}

	void HideStartButton(bool _on)
	{
		// True shows the lock overlay and hides the start set; false does the reverse.
		transform.Find("set_stageInfo_lock").gameObject.SetActive(_on);
		set_stageStart.gameObject.SetActive(!_on);
	}

	/// <summary>Raises the start_ UI event.</summary>
	void OnStartUI()
	{
		//배경 패턴 On
		script_UI_House.SetBg_pattern(true, 1);

		// The world comes from StageManager before LoadChapter, which picks its keys and ranges by
		// curWorld. The coroutine starts before DrawUI, but its first frame only destroys the old
		// boss and yields. Direct-clear mode is reset each time the screen opens.
		curWorld = StageManager.Instance.GetWorld();
		LoadChapter();

		StartCoroutine(SetChapterIcon(curChapter, 0));
		DrawUI();

		script_UI_House.ShowBoostItem(true);

		RefreshRepeatButton();

		StageManager.Instance.SetDirectClearMode(false);
	}


	void ShowClearCoupon(bool _on)
	{
		// While the button is hidden, clearCouponCount keeps its previous value.
		Transform trans = transform.Find("bt_directClear");
		trans.gameObject.SetActive(_on);	

		if(_on)
		{
			clearCouponCount = GuildItemManager.Instance.GetItemCount(10011001);
			trans.GetChild(0).GetComponent<UILabel>().text = clearCouponCount.ToString();
		}
	}

	/// <summary>Raises the close_ UI event.</summary>
	void OnCloseUI()
	{		
		//배경 패턴 Off
		script_UI_House.SetBg_pattern(false, 1);

		// The spawned boss is removed when the screen closes.
		if(boss != null)
		{
			Destroy(boss.gameObject);
		}

	}

	public void ExitUI()
	{
		// Closes this screen through UI_Control by its set id.
		UI_Control.Instance.CloseUI(eGUISetID.GameMode_Explore);
	}
}
