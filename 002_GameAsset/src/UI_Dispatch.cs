/*
 * Runs the knight dispatch screen in three stages: pick one of four areas, choose up to three
 * knights and an optional time-boost item, then follow or end a running dispatch. Awake clones the
 * portrait and map-icon prefabs. The button callbacks (SetArea, AddKnight, RemoveKnight,
 * UseBoostItem) update the shared fields selectArea, teamKnightPlayer, level and useBoostItem,
 * then redraw through SetMenu2 and the Draw methods. DispatchStart flags team knights as in a
 * raid, adds explore time and saves the area, and OnStartUI reads those flags back to rebuild the
 * team. Throughout, a guild explore time above zero means a dispatch is running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using TalvoLio;


public class UI_Dispatch : MonoBehaviour {


/// <summary>
/// Found once in Awake by the "ui" tag; used for the NPC display, battle-ready and alarm-icon
/// calls.
/// </summary>
private	UI_House	script_UI_House;

/// <summary>
/// Found by the "Player" tag; each dispatched knight, the cart start and the dispatch finish go
/// through it.
/// </summary>
private	Cha_Control_House	script_HouseControl;


	/// <summary>
	/// Prefab cloned twelve times for the owned-knight grid and three times for the team row.
	/// </summary>
	public	GameObject		icon_portrait;

	/// <summary>
	/// Prefab cloned once per dispatch area, four times in all.
	/// </summary>
	public	GameObject		icon_map;

	private	Transform set_knightPosess;

	private	Transform subMenu2;

	private	Transform set_Progress;

	private	Transform set_Finish;

	private	UIProgressBar	gauge_progress;

	private	Transform	myTransform;

	/// <summary>
	/// One-based area number, 1 to 4, taken from a map icon's ButtonHelper index or from the saved
	/// explore type.
	/// </summary>
	private	int			selectArea;

	/// <summary>
	/// Indexed by selectArea - 1 to build each area's map sprite name.
	/// </summary>
	private int[]		map_number		= {3,0,4,23};

	/// <summary>
	/// 0 means no boost; 1 or 2 selects a dispatch item, whose stock is itemCounts[useBoostItem -
	/// 1].
	/// </summary>
	private	int			useBoostItem		= 0;

	/// <summary>
	/// Sum of attackUI over the team; the level label shows a tenth of it, truncated.
	/// </summary>
	private	int			level				= 0;

	/// <summary>
	/// Multiplier on GameManager.DISPATCHTIME for the shown duration: 1.0, 0.6 or 0.3, following
	/// useBoostItem.
	/// </summary>
	private	float		timeReduce = 1.0f;

	/// <summary>
	/// Server time of the last progress redraw; Update compares its Second so the panel redraws at
	/// most once per second.
	/// </summary>
	private	DateTime	saveDateTime		= new DateTime();

	/// <summary>
	/// Result of BALANCE.DispachLevel(level); scales rewards and sets the quick-finish cost.
	/// </summary>
	private	int			dispatchLevel		= 0;

	private	UILabel		txt_time;

	private	UILabel		num_cost;

	/// <summary>
	/// Twelve owned-knight slots; DrawKnightSlot reads ltKnightPlayer by the same index, and a slot
	/// past the knights owned shows empty.
	/// </summary>
	private	Transform[]		c_portrait		= new Transform[12];

	/// <summary>
	/// Three team slots; slot i shows teamKnightPlayer[i], or an empty portrait when the team is
	/// shorter.
	/// </summary>
	private	Transform[]		team_portrait	= new Transform[3];

	/// <summary>
	/// Chosen knights in slot order; AddKnight keeps the list at three or fewer and free of
	/// duplicates.
	/// </summary>
	private	List<KnightPlayer>	teamKnightPlayer	= new List<KnightPlayer>();


	void Awake () {

		myTransform = transform;

		// Child 1 is the team and reward menu and child 0 the area list; SetSubMenu depends on
		// exactly this order.
		subMenu2 = myTransform.GetChild(1);


		script_UI_House = GameObject.FindWithTag("ui").GetComponent< UI_House >();

		script_HouseControl = GameObject.FindWithTag("Player").GetComponent< Cha_Control_House >();


		set_knightPosess = myTransform.Find("set_knightPosess");

		set_Progress	= myTransform.Find("set_Progress");

		set_Finish		= myTransform.Find("set_Finish");


		gauge_progress	= set_Progress.Find("gauge_progress").GetComponent< UIProgressBar >(); 

		txt_time		= set_Progress.Find("txt_time").GetComponent< UILabel >();

		num_cost		= set_Progress.Find("bt_quicklyFinish/txt_context").GetComponent< UILabel >();


		// Four columns, used by both the knight grid and the map icons.
		int	column = 4;


		GameObject	tsk_knightSlot = subMenu2.Find("set_cha_ready").gameObject;



		for(int i=0; i<12; i++)
		{
			c_portrait[i]	= NGUITools.AddChild(set_knightPosess.gameObject, icon_portrait).transform as Transform;

			// Grid of 4 columns by 3 rows, 100 units apart: i = 0 sits at (-150, 100), i = 5 at
			// (-50, 0) and i = 11 at (150, -100).
			c_portrait[i].localPosition = new Vector3((column-1) * -50 + (i%column) * 100, 100-100 * (i/column), 0 );

			// These buttons get their ButtonHelper index only in DrawKnightSlot, so AddKnight
			// reads a valid slot only after DrawPossessKnight has run.
			EventDelegate.Add(c_portrait[i].GetComponent< UIButton >().onClick, AddKnight);
		}


		for(int i=0; i<3; i++)
		{
			team_portrait[i]	= NGUITools.AddChild(tsk_knightSlot, icon_portrait).transform as Transform;

			// Places the three team slots at x = -110, 0 and 110.
			team_portrait[i].localPosition = Vector3.right * (-110 + i * 110);

			// RemoveKnight reads this index as the team position.
			team_portrait[i].GetComponent< ButtonHelper >().index = i;

			EventDelegate.Add(team_portrait[i].GetComponent< UIButton >().onClick, RemoveKnight);
		}


		GameObject	tsk_map = myTransform.GetChild(0).GetChild(0).gameObject;

		for (int i=0; i<4; i++)
		{
			Transform	icon_m = NGUITools.AddChild(tsk_map, icon_map).transform as Transform;

			icon_m.GetChild(0).GetComponent< UISprite >().spriteName = "mapicon"+map_number[i];

			icon_m.localPosition = GameManager.Instance.SetIconArrayPosY(column, i, 124);

			// One-based, so SetArea yields selectArea values 1 to 4.
			icon_m.GetComponent< ButtonHelper >().index = i+1;

			Transform	area_content = icon_m.GetChild(1);

			// The same one-based number ends the sprite names and localization keys.
			string	_num = (i+1).ToString();

			area_content.Find("magicstone").GetComponent< UISprite >().spriteName = "magicstone"+_num;

			area_content.Find("medicine").GetComponent< UISprite >().spriteName = "medicine_1"+_num;

			area_content.Find("material").GetComponent< UISprite >().spriteName = "materialKind"+_num;

			icon_m.GetChild(2).GetComponent< UILabel >().text = Localization.Get("area_dispatch_"+_num); 

			EventDelegate.Add(icon_m.GetComponent< UIButton >().onClick, SetArea);
		}
	}

	/// <summary>
	/// Shows child _index and hides the other one; only 0 and 1 work, since (_index+1)%2 maps 0 to
	/// 1 and 1 to 0.
	/// </summary>
	void SetSubMenu(short _index)
	{
		myTransform.GetChild(_index).gameObject.SetActive(true);

		myTransform.GetChild((_index+1)%2).gameObject.SetActive(false);
	}

	public void SetMenu1()
	{
		// Area selection is locked while a dispatch is running.
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0)
			return;

		SetSubMenu(0);

		set_knightPosess.gameObject.SetActive(false);

		transform.Find("bt_stageStart").gameObject.SetActive(false);
	}

/*	process1 end => process2
----------------------------------------
*/

	public void SetArea()
	{
		selectArea = UIButton.current.transform.GetComponent< ButtonHelper >().index;

		SetMenu2();

		DrawPossessKnight();
	}

	/// <summary>
	/// Redraws the team menu for selectArea: title, info and scaled rewards, plus boost stock,
	/// duration and the start button when no dispatch runs. AddKnight and RemoveKnight call it
	/// again so the rewards follow the team's level.
	/// </summary>
	void SetMenu2()
	{
		SetSubMenu(1);


		string	_num = selectArea.ToString();

		// selectArea must be 1 to 4 here, or the array lookup goes out of range.
		subMenu2.Find("icon_map").GetComponent< UISprite >().spriteName = "mapicon"+map_number[selectArea-1];

		subMenu2.Find("txt_title").GetComponent< UILabel >().text = Localization.Get("area_dispatch_"+_num); 

		subMenu2.Find("txt_info").GetComponent< UILabel >().text = Localization.Get("area_dispatchInfo_"+_num);


		Transform tsk_reward = subMenu2.Find("reward");

		// Recomputed from the current team level on every redraw.
		dispatchLevel = BALANCE.DispachLevel(level);


		GameAsset.AssetStageData	_stageInfo = DordeRex.Singleton<GameAsset.AssetManager>.Instance.StageList.FindStage(5, selectArea, 1);

		List<PacketModel.CRewardData>		rewardList;


		DordeRex.Singleton<GuildManager>.Instance.GetStageReward(_stageInfo.ID, out rewardList);

		// tsk_reward must have at least as many children as there are rewards.
		for(int i=0; i<rewardList.Count; i++)
		{
			tsk_reward.GetChild(i).GetComponent< UISprite >().spriteName = DordeRex.Singleton<RewardManager>.Instance.GetIconName(rewardList[i].type, (int)rewardList[i].assetCode);

			// The shown amount is count * dispatchLevel * the rate for position i, truncated; for
			// example 10 * 2 * 1.5 gives 30.
			tsk_reward.GetChild(i).GetChild(0).GetComponent< UILabel >().text = ((int)(rewardList[i].count * dispatchLevel * BALANCE.RewardDispachRate(i)) ).ToString();
		}


		// While a dispatch runs, the boost and time controls are hidden and the start button is
		// left unchanged.
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0)
		{
			subMenu2.Find("set_time").gameObject.SetActive(false);
		}
		else
		{
			subMenu2.Find("set_time").gameObject.SetActive(true);


			int[]	itemCounts	= new int[2];

			itemCounts[0] = DordeRex.Singleton<GuildItemManager>.Instance.GetItemCodeCount( (long)AssetCodeType.DispatchItem1 );

			itemCounts[1] = DordeRex.Singleton<GuildItemManager>.Instance.GetItemCodeCount( (long)AssetCodeType.DispatchItem2 );


			Transform tsk_itemContainer = subMenu2.Find("set_time/items");

			for(int i=0; i<2; i++)
				tsk_itemContainer.GetChild(i).GetChild(0).GetComponent< UILabel >().text = itemCounts[i].ToString();


			// DISPATCHTIME is in seconds, and the current timeReduce shortens the shown duration.
			subMenu2.Find("set_time/time/num_time").GetComponent< UILabel >().text =
					DordeRex.HiStdUtil.TimeFormatedPastString( (int)(GameManager.DISPATCHTIME * timeReduce) );


			for(int i=0; i<2; i++)
			{
				// If either item is out of stock, the boost choice is cleared and both markers are
				// hidden; the break stops at the first empty item.
				if( itemCounts[i] <= 0)
				{
					useBoostItem = 0;

					for(int k=0; k<2; k++)
						tsk_itemContainer.GetChild(k).GetChild(1).gameObject.SetActive(false);

					break;
				}
			}


			if(teamKnightPlayer.Count > 0)
			{
				transform.Find("bt_stageStart").gameObject.SetActive(true);
			}else
			{
				transform.Find("bt_stageStart").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Toggles a boost item: tapping the chosen item again clears it, and tapping the other
	/// switches to it. A choice with no stock falls back to 0; then timeReduce, the selection
	/// markers and the shown time all follow useBoostItem.
	/// </summary>
	public void UseBoostItem()
	{
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0)
			return;


		int		_index = UIButton.current.GetComponent< ButtonHelper >().index;

		if(useBoostItem == _index)
			useBoostItem = 0;
		else
			useBoostItem = _index;


		Transform tsk_itemContainer = subMenu2.Find("set_time/items");

		if(useBoostItem > 0)
		{
			int[]	itemCounts	= new int[2];

			itemCounts[0] = DordeRex.Singleton<GuildItemManager>.Instance.GetItemCodeCount( (long)AssetCodeType.DispatchItem1 );

			itemCounts[1] = DordeRex.Singleton<GuildItemManager>.Instance.GetItemCodeCount( (long)AssetCodeType.DispatchItem2 );


			if( itemCounts[useBoostItem-1] <= 0)
			{
				useBoostItem = 0;

				for(int k=0; k<2; k++)
					tsk_itemContainer.GetChild(k).GetChild(1).gameObject.SetActive(false);
			}
		}


		// For example, a base of 3600 s shows 2160 s with item 1 and 1080 s with item 2.
		switch(useBoostItem)
		{
			case 0:

				timeReduce = 1.0f;
				break;
			case 1:

				timeReduce = 0.6f;
				break;
			case 2:

				timeReduce = 0.3f;
				break;
		}



		for(int i=0; i<2; i++)
		{
			if(i+1 == useBoostItem)
				tsk_itemContainer.GetChild(i).GetChild(1).gameObject.SetActive(true);
			else
				tsk_itemContainer.GetChild(i).GetChild(1).gameObject.SetActive(false);
		}


		subMenu2.Find("set_time/time/num_time").GetComponent< UILabel >().text =
				DordeRex.HiStdUtil.TimeFormatedPastString( (int)(GameManager.DISPATCHTIME * timeReduce) );
	}


/*	process2 end => process3
----------------------------------------
*/

	void OnStartUI()
	{
		script_UI_House.ShowNPC(true, 11);

		// level is rebuilt from zero each time the UI opens.
		level = 0;


		// A running dispatch restores its saved area and team instead of starting a new selection.
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0)
		{
			selectArea = DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreType();

			subMenu2.Find("bt_close").gameObject.SetActive(false);

			// Once IsExploreApplyTime turns false, the finish panel replaces the progress panel.
			if( !DordeRex.Singleton<GuildManager>.Instance.GetData().IsExploreApplyTime() )
			{
				set_Finish.gameObject.SetActive(true);

				set_Progress.gameObject.SetActive(false);
			}else
			{
				set_Progress.gameObject.SetActive(true);

				set_Finish.gameObject.SetActive(false);
			}

			int	_count = DordeRex.Singleton<KnightManager>.Instance.GetCount();

			for (int i=0; i<_count; i++) 
			{
				KnightPlayer	_data = DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[i];

				// The EnterRaid flag set in DispatchStart marks team members; Contains keeps a
				// knight from being added twice.
				if( !teamKnightPlayer.Contains(_data) && _data.GetEnterRaid())
				{
					teamKnightPlayer.Add(_data);
				}
			}

			for(int i=0; i<teamKnightPlayer.Count; i++)
				level += (int)teamKnightPlayer[i].attackUI;



			SetMenu2();

			// The team row is centered while a dispatch runs and shifted left to -114 while
			// choosing.
			subMenu2.Find("set_cha_ready").localPosition = new Vector3(.0f, -36f, .0f);

		}else
		{
			subMenu2.Find("bt_close").gameObject.SetActive(true);


			SetSubMenu(0);


			// A new selection starts with an empty team.
			teamKnightPlayer.Clear();


			set_Progress.gameObject.SetActive(false);

			set_Finish.gameObject.SetActive(false);

			subMenu2.Find("set_cha_ready").localPosition = new Vector3(-114f, -36f, .0f);
		}


		// This runs after SetMenu2, so the start button is always hidden when the UI opens.
		transform.Find("bt_stageStart").gameObject.SetActive(false);

		set_knightPosess.gameObject.SetActive(false);

		for (int i=0; i<3; i++)
		{
			DrawTeamSlot(i);
		}

		// Shows a tenth of the summed attackUI, truncated: 257 shows 25.
		subMenu2.Find("set_cha_ready/set_level").GetChild(0).GetComponent< UILabel >().text = ((int)(level * 0.1f)).ToString();

		if(GameManager.Instance.GetTutorialIndex() == 25)
			GameManager.Instance.CompleteTutorialIndex();
	}

	void OnCloseUI()
	{
		script_UI_House.ShowNPC(false, 11);
	}


/*	process3 end => process4
----------------------------------------
*/

	public void DispatchStart()
	{
		script_UI_House.BattleReady(false, true);


		KnightManager	knightManager = DordeRex.Singleton<KnightManager>.Instance;

		int _count = DordeRex.Singleton<KnightManager>.Instance.GetCount();

		// Writes team membership into every owned knight's EnterRaid flag; only team members are
		// sent off and saved.
		for (int i=0; i<_count; i++) {

			KnightPlayer	_data = knightManager.ltKnightPlayer[i];

			if( teamKnightPlayer.Contains(_data) )
			{
				_data.SetEnterRaid(true);
				script_HouseControl.DispatchStart(_data);

				DordeRex.Singleton<KnightManager>.Instance.Save_KnightData(1, (int)_data.code);
			}
			else
			{
				_data.SetEnterRaid(false);
			}
		}


		// Full duration in milliseconds; both the explore time and SetPush use this value.
		long	_progressTime = (long)(GameManager.DISPATCHTIME * 1000);


		// A boost shortens the time only when the RewardManager.Create call for its item returns
		// true; otherwise the full time is added.
		switch(useBoostItem)
		{
			case 0:

				DordeRex.Singleton<GuildManager>.Instance.GetData().AddExploreTime(_progressTime);

				break;

			case 1:

				if( DordeRex.Singleton<RewardManager>.Instance.Create(20, (long)AssetCodeType.DispatchItem1, -1, 31, true, false, null, null ) )
				{
					_progressTime = (long)(GameManager.DISPATCHTIME * 1000 * 0.6f);

					DordeRex.Singleton<GuildManager>.Instance.GetData().AddExploreTime(_progressTime);
				}else
				{
					DordeRex.Singleton<GuildManager>.Instance.GetData().AddExploreTime(_progressTime);
				}

				break;

			case 2:
			
				if( DordeRex.Singleton<RewardManager>.Instance.Create(20, (long)AssetCodeType.DispatchItem2, -1, 31, true, false, null, null ) )
				{
					_progressTime = (long)(GameManager.DISPATCHTIME * 1000 * 0.3f);

					DordeRex.Singleton<GuildManager>.Instance.GetData().AddExploreTime(_progressTime);
				}else
				{
					DordeRex.Singleton<GuildManager>.Instance.GetData().AddExploreTime(_progressTime);
				}

				break;
		}


		// The area is saved so that OnStartUI and RewardOn can read it back through
		// GetExploreType.
		DordeRex.Singleton<GuildManager>.Instance.GetData().SetExploreType( selectArea );

		DordeRex.Singleton<GuildManager>.Instance.SaveGameData( eAssetType.GuildType );


		// Only with at least one knight sent are the push scheduled _progressTime / 1000 seconds
		// from local now and the cart started.
		if(teamKnightPlayer.Count > 0)
		{
			GameManager.Instance.SetPush( (int)PushMessageType.Dispatch, 
					DateTime.Now.AddSeconds((int)(_progressTime/1000)),
					Localization.Get("push_dispatch"));

			script_HouseControl.CartStart();
		}
	}

	public void DispatchFinish()
	{
		// A normally finished dispatch pays out its rewards with no cost.
		RewardOn(0);
	}

/*	process4 sub_exit
	1. DispatchCancel
	2. DispatchCancelConfirm
	3. CompleteNow
	4. CompleteNowConfirm
	5. RewardOn
*/

	public void DispatchCancel()
	{
		string	_info = Localization.Get("confirm_dispatch_cancel");

		GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, _info, 
					DispatchCancelConfirm);
	}

	public void DispatchCancelConfirm()
	{
		// Ends the house-side dispatch and closes the UI without calling RewardOn, so no rewards
		// are granted.
		script_HouseControl.DispatchFinish();

		DordeRex.Singleton<UI_Control>.Instance.CloseUI(  eGUISetID.Dispatch );
	}

	public void CompleteNow()
	{
		ActionParam	_param = new ActionParam();


		long	presentTime		= DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();

		// The stored end tick minus the server's current tick gives the remaining time, in
		// milliseconds as in Update.
		long remainedTime	= DordeRex.Singleton<GuildManager>.Instance.GetExploreTime() - presentTime;


		int	cost	= BALANCE.CostDispatchComplete(dispatchLevel, remainedTime);

		// Cost and icon name go to the popup as parameters; CompleteNowConfirm computes the cost
		// again when the player confirms.
		_param["int"] = cost;

		_param["string"]	= "icon_soul";


		string	_info = string.Format(Localization.Get("confirm_dispatch_now"), cost);

		GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, _info, 
					CompleteNowConfirm, null, _param );
	}

	public void CompleteNowConfirm()
	{
		int		_count = DordeRex.Singleton<KnightManager>.Instance.GetCount();

		// This local shadows the field. It sums attackUI over knights flagged in a raid and
		// affects only this cost, because RewardOn reads the field.
		int		level = 0;

		for (int i=0; i<_count; i++) 
		{
			KnightPlayer	_data = DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[i];

			if(_data.GetEnterRaid())
				level += (int)_data.attackUI;
		}

		dispatchLevel = BALANCE.DispachLevel(level);



		long	presentTime		= DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();

		long remainedTime	= DordeRex.Singleton<GuildManager>.Instance.GetExploreTime() - presentTime;


		int		cost	= BALANCE.CostDispatchComplete(dispatchLevel, remainedTime);


		// Stops when the guild cannot afford the negative Material change; otherwise the cost is
		// passed to RewardOn.
		if( !DordeRex.Singleton<GuildManager>.Instance.IsCheckMoney(eAssetType.Material, 0-cost))
		{
			return;
		}


		RewardOn(cost);
	}

	/// <summary>
	/// Builds one reward packet for the saved area. It holds the stage rewards scaled by
	/// dispatchLevel and, for a nonzero cost, one extra entry with count -cost, so the payment and
	/// the rewards go out together. DispatchFinishNow_CB closes the UI when RewardManager calls
	/// back.
	/// </summary>
	void RewardOn(int _cost)
	{
		DordeRex.Singleton<GuildManager>.Instance.AddDispatchClearCount(1, true);



		// The area comes from the saved explore type, not from selectArea.
		int	areaType = DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreType();

		GameAsset.AssetStageData	_stageInfo = DordeRex.Singleton<GameAsset.AssetManager>.Instance.StageList.FindStage(5, areaType, 1);


		PacketModel.CUserRewardPacket packet		= new PacketModel.CUserRewardPacket();

		packet.reqType = 32;


		packet.paramStr			= areaType.ToString();

		packet.resultStr1		= level.ToString();

		packet.resultStr2		= _cost.ToString();


		DordeRex.Singleton<GuildManager>.Instance.GetStageReward(_stageInfo.ID, out packet.rewardList);


		// Recomputed from the field level; below 1 the stage rewards stay unscaled.
		dispatchLevel = BALANCE.DispachLevel(level);

		if(dispatchLevel >= 1)
		{
			int		num = 0;

			foreach(var	data in packet.rewardList)
			{
				// Same scaling as the SetMenu2 display, applied by list position.
				data.count = (int)(data.count * dispatchLevel * BALANCE.RewardDispachRate(num) );

				num++;
			}
		}


		if (_cost != 0)
		{
			var	rewardData = new PacketModel.CRewardData();

			rewardData.type = 2;

			rewardData.count = (-1 * _cost);

			rewardData.assetCode = 0;


			packet.rewardList.Add(rewardData);
		}


		DordeRex.Singleton<RewardManager>.Instance.SetCallbackAction(DispatchFinishNow_CB);

		DordeRex.Singleton<RewardManager>.Instance.Create(packet, DispatchFinishNow_CB );
	}

	void DispatchFinishNow_CB()
	{
		// Runs as the reward callback: ends the house-side dispatch, closes the UI and clears the
		// alarm icon.
		script_HouseControl.DispatchFinish();

		DordeRex.Singleton<UI_Control>.Instance.CloseUI(  eGUISetID.Dispatch );


		script_UI_House.BuildIconAlarm(false, 13);
	}


/*	process3 sub_exit
	(a) AddKnight
	(b) RemoveKnight
	(c) DrawTeamSlot
	(d) DrawPossessKnight
	(e) DrawKnightSlot
*/

	void AddKnight()
	{
		// Index set by DrawKnightSlot; it is the knight's position in ltKnightPlayer.
		int index = UIButton.current.transform.GetComponent<ButtonHelper>().index;


		int		count = DordeRex.Singleton<KnightManager>.Instance.GetCount();


		// Ignores an empty grid slot.
		if(count <= index)
			return;


		if(teamKnightPlayer.Count >= 3)
			return;


		// Keeps at least three knights home: with 5 owned the team stops at 2, and with 3 or fewer
		// every add shows the toast.
		if(teamKnightPlayer.Count >= count - 3)
		{
			string	_info = Localization.Get("errorMsg_030");

			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, _info);

			return;
		}



		KnightPlayer data = DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[index];

		if( data == null)
			return;


		if(teamKnightPlayer.Contains(data))
			return;




		// Records the knight id at the team position it is about to take.
		DordeRex.Singleton<KnightManager>.Instance.SetDispatchTeamId(teamKnightPlayer.Count, data.id);

		teamKnightPlayer.Add(data);


		level += (int)data.attackUI;

		for (int i=0; i<3; i++)
		{
			DrawTeamSlot(i);
		}

		subMenu2.Find("set_cha_ready/set_level").GetChild(0).GetComponent< UILabel >().text = ((int)(level * 0.1f) ).ToString();


		DrawPossessKnight();


		transform.Find("bt_stageStart").gameObject.SetActive(true);


		// Redraws the rewards and the start button for the new level.
		SetMenu2();
	}


	void RemoveKnight()
	{
		// The team cannot change while a dispatch runs.
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0)
			return;


		// Team position 0 to 2, set in Awake.
		int index = UIButton.current.transform.GetComponent<ButtonHelper>().index;


		if(teamKnightPlayer.Count <= index)
			return;

		if( teamKnightPlayer[index] == null)
			return;


		level -= (int)teamKnightPlayer[index].attackUI;


		// Later members move up one position, so all three slots are redrawn.
		teamKnightPlayer.Remove(teamKnightPlayer[index]);
		for (int i=0; i<3; i++)
		{
			DrawTeamSlot(i);
		}
		subMenu2.Find("set_cha_ready/set_level").GetChild(0).GetComponent< UILabel >().text = ((int)(level * 0.1f)).ToString();

		DrawPossessKnight();


		if(teamKnightPlayer.Count == 0)
			transform.Find("bt_stageStart").gameObject.SetActive(false);


		SetMenu2();
	
	}

	void DrawTeamSlot(int slotIndex)
	{
		Transform	_slot = team_portrait[slotIndex];

		if(teamKnightPlayer.Count > slotIndex)
		{
			KnightPlayer data = teamKnightPlayer[slotIndex];

			GameManager.Instance.SetPortrait(data, _slot.GetChild(0), _slot.GetChild(1), _slot.GetChild(2));
		}else
		{
			GameManager.Instance.SetPortrait(null, _slot.GetChild(0), _slot.GetChild(1), _slot.GetChild(2));
		}	
	}

	void DrawPossessKnight()
	{
		set_knightPosess.gameObject.SetActive(true);


		for (int i=0; i<12; i++)
		{
			DrawKnightSlot(i);
		}
	}

	void DrawKnightSlot(int slotIndex)
	{
		// Slots past the owned count get null and are drawn as unowned.
		KnightPlayer data = slotIndex < DordeRex.Singleton<KnightManager>.Instance.GetCount() ? DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[slotIndex] : null;

		Transform portrait = c_portrait[slotIndex];

		if(data != null)
		{
			// A knight already in the team shows an empty portrait but keeps its slot marked as
			// populated.
			if(teamKnightPlayer.Contains(data))
			{
				GameManager.Instance.SetPortrait(null, portrait.GetChild(0), portrait.GetChild(1), portrait.GetChild(2));
			}else
			{
				GameManager.Instance.SetPortrait(data, portrait.GetChild(0), portrait.GetChild(1), portrait.GetChild(2));
			}

			portrait.GetChild(1).GetChild(0).gameObject.SetActive( true );	// populated
			portrait.GetChild(2).gameObject.SetActive( true );	// btNum
		}else
		{
			portrait.GetChild(1).GetChild(0).gameObject.SetActive( false );	// populated
			portrait.GetChild(2).gameObject.SetActive( false );	// btNum

			portrait.GetChild(1).GetComponent< UISprite >().color = new Color(.80f, .50f, .20f);
		}

		// Keeps each grid button's index equal to its slot, which AddKnight reads.
		portrait.GetComponent< ButtonHelper >().index = slotIndex;
	}

	void Update()
	{
		// Refreshes the progress panel at most once per server second while a dispatch runs.
		if(DordeRex.Singleton<GuildManager>.Instance.GetData().GetExploreTime() > 0)
		{
			if( !DordeRex.Singleton<GuildManager>.Instance.GetData().IsExploreApplyTime() )
			{
				set_Finish.gameObject.SetActive(true);

				set_Progress.gameObject.SetActive(false);
			}else
			{
				DateTime	now	= DordeRex.Singleton<UserManager>.Instance.GetServerTime();

				if (now.Second != saveDateTime.Second)
				{
					long	presentTime		= DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();

					long remainedTime	= DordeRex.Singleton<GuildManager>.Instance.GetExploreTime() - presentTime;

					// Clamped at 0 past the end time, so the gauge stops at full and the cost uses
					// zero remaining time.
					if(remainedTime < 0)
						remainedTime = 0;
					
					// The gauge is the elapsed share of the full DISPATCHTIME in milliseconds:
					// 900000 left of 3600000 gives 0.75.
					gauge_progress.value = 1.0f - ((float)remainedTime / (GameManager.DISPATCHTIME * 1000) );

					txt_time.text = "[sub]" + Localization.Get("Remain Time") + "[/sub] "
									+ DordeRex.HiStdUtil.TimeFormatedPastString(remainedTime/1000);

					num_cost.text = BALANCE.CostDispatchComplete(dispatchLevel, remainedTime).ToString();


					saveDateTime = now;
				}
			}
		}
	}
}
