/*
 * Drives a four-tab ranking screen: league PvP, overall PvP, defence and clan rankings. Selecting
 * a tab stores its index in PlayerPrefs, restyles the tab strip, and either rebuilds the list at
 * once from cached manager data or registers an Init_ method as the manager's refresh callback and
 * sends a request. Each Init_ method copies the manager's rows, hands the populator one index per
 * row, and fills the player's or clan's own summary panel. RefreshItem then fills each visible row
 * by indexing rankData or clanRankData with the current tabIndex. The per-tab loaded flags are all
 * reset once, 300 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalvoLio;
using ProtoBuf;

public class UI_Ranking : MonoBehaviour
{
	/// <summary>
	/// List widget that receives row indices from the Init_ methods; rows are reused, so
	/// RefreshItem must set every field a row can show.
	/// </summary>
	public InfiniteListPopulator populator;

	/// <summary>
	/// Rows for tabs 0 to 2, replaced whenever one of those tabs loads; RefreshItem reads it
	/// whenever tabIndex is below 3.
	/// </summary>
	List< Packet_RankData > rankData = new List< Packet_RankData >();
	/// <summary>
	/// Rows for tab 3 only, read by RefreshItem when tabIndex is 3.
	/// </summary>
	List< Packet_ClanRankData > clanRankData = new List< Packet_ClanRankData >();

	/// <summary>
	/// Selected tab, as used by the switches: 0 league PvP, 1 overall PvP, 2 defence, 3 clan.
	/// </summary>
	int tabIndex;
	/// <summary>
	/// One flag per tab; true means that tab's manager already holds data, so OnStartUI can rebuild
	/// the list without a new request.
	/// </summary>
	bool [] loadComplete = new bool[4];

	const int MAXTAB = 4;

	#region ========== protected methods ==========
	void Awake()
    {
    }

    /// <summary>
    /// Runs once from Start: after 300 seconds (five minutes) it clears every loaded flag, so the
    /// next selection of any tab asks its manager to refresh again. Nothing restarts it, so later
    /// cached data is not expired again.
    /// </summary>
    IEnumerator Refresh()
	{
		yield return new WaitForSeconds(300f);
		for( int i = 0; i < MAXTAB; i++ )
			loadComplete[i] = false;
	}
    void Start()
    {
        StartCoroutine( Refresh() );
    }

	/// <summary>
	/// Used as the refresh callback for tab 0, or called directly when that tab is cached. It marks
	/// whichever tab is selected at call time as loaded.
	/// </summary>
	public void Init_pvpLeagueRank()
	{
		Debug.Log( "pvp rank show!!!" );
		loadComplete[tabIndex] = true;
		rankData = DordeRex.Singleton<PvpRankManager>.Instance.GetLeagueRankList();
		// The populator gets indices, not rows: for 3 rows the list is 0, 1, 2, and RefreshItem
		// uses each as an index into rankData.
		List< int > list = new List< int >();
		for( int i = 0; i < rankData.Count; i++ )
			list.Add(i);

		populator.InitNew( list, this.gameObject );

		GetMyPvpRank();
	}
	
	/// <summary>
	/// Tab 1 counterpart of Init_pvpLeagueRank, reading the overall rather than the league list.
	/// </summary>
	public void Init_pvpRank()
	{
		Debug.Log( "league rank show!!!" );
		loadComplete[tabIndex] = true;
		rankData = DordeRex.Singleton<PvpRankManager>.Instance.GetRankList();
		List< int > list = new List< int >();
		for( int i = 0; i < rankData.Count; i++ )
			list.Add(i);

		populator.InitNew( list, this.gameObject );
		
		GetMyPvpRank();
	}
	
	/// <summary>
	/// Tab 3 loader; it fills clanRankData instead of rankData, matching the else branch of
	/// RefreshItem.
	/// </summary>
	public void Init_clanRank()
	{
		Debug.Log( "clan rank show!!!" );
		loadComplete[tabIndex] = true;
		clanRankData = DordeRex.Singleton<ClanRankManager>.Instance.GetRankList();
		List< int > list = new List< int >();
		for( int i = 0; i < clanRankData.Count; i++ )
			list.Add(i);

		populator.InitNew( list, this.gameObject );
		
		GetMyClanRank();
	}

	/// <summary>
	/// Tab 2 loader; it shares rankData with the PvP tabs, so the last tab loaded decides what
	/// those rows show.
	/// </summary>
	public void Init_defenceRank()
	{
		Debug.Log( "defence rank show!!!" );
		loadComplete[tabIndex] = true;
		rankData = DordeRex.Singleton<DefenceRankManager>.Instance.GetRankList();
		List< int > list = new List< int >();
		for( int i = 0; i < rankData.Count; i++ )
			list.Add(i);
		
		populator.InitNew( list, this.gameObject );
		
		GetMyDefenceRank();
	}

	// Buttons -------------------------------------------------------------------------------------------------------------------
	
	public void SetTabIndex()
	{
		// The clicked button's ButtonHelper carries the tab number, so the tab order under "tabs"
		// must match these indices.
		tabIndex = UIButton.current.GetComponent<ButtonHelper>().index;
		// Persisting first lets OnStartUI read the choice back, and the same tab comes back when
		// the screen opens again.
		PlayerPrefs.SetInt("rankingFactor", tabIndex );
		
		OnStartUI();
	}
	
	void OnStartUI()
	{
		// Reread from PlayerPrefs, so a stored value from an earlier session decides the tab when
		// no button was pressed.
		tabIndex = PlayerPrefs.GetInt("rankingFactor");
		tabIndex = Mathf.Clamp( tabIndex, 0, MAXTAB );
		
		Transform tabParent = transform.Find( "tabs" );
		// Visits only the first MAXTAB children of "tabs"; the selected one gets the taller sprite
		// (height 60, y -24), the others height 50 at y -22.
		for( int i = 0; i < MAXTAB; i++ )
		{
			Transform tab = tabParent.GetChild( i );
			Transform tabObject = tab.GetChild( 0 );	
		
			if( i == tabIndex )
			{
				tabObject.GetComponent< UISprite >().spriteName = "bg_tab2";
				tabObject.GetComponent< UISprite >().height = 60;
				tabObject.localPosition = Vector3.up * -24f;
			}
			else
			{
				tabObject.GetComponent< UISprite >().spriteName = "bg_tab3";
				tabObject.GetComponent< UISprite >().height = 50;
				tabObject.localPosition = Vector3.up * -22f;
			}
		}	
		
		string titleText = string.Empty;
		// Computed before the switch because only tab 0 uses the league in its title.
		int pvpPoint = DordeRex.Singleton<GuildManager>.Instance.GetData().GetPvpPoint();
		int myLeague = BALANCE.GetPvpLeague(pvpPoint);
		
		// Resets the panels each time: a clan tab without a clan may have hidden "myRank" and
		// shown "myRank_noClan" before.
		transform.Find( "myRank" ).gameObject.SetActive( true );
		transform.Find( "myRank_noClan" ).gameObject.SetActive( false );
			
		switch( tabIndex )
		{
		// The pattern in each case: if cached, rebuild now; otherwise register the matching Init_
		// method as callback before sending, so the response has a target.
		case 0:
			if( loadComplete[tabIndex] ) Init_pvpLeagueRank();
			else
			{
				DordeRex.Singleton<PvpRankManager>.Instance.SetRefreshCallBack( Init_pvpLeagueRank );
				DordeRex.Singleton<PvpRankManager>.Instance.Send_RefreshPvpLeagueRankList();	
			}
			titleText = Localization.Get( "league_" + myLeague.ToString() );
			break;
		
		case 1:
			if( loadComplete[tabIndex] ) Init_pvpRank();
			else
			{
				DordeRex.Singleton<PvpRankManager>.Instance.SetRefreshCallBack( Init_pvpRank );
				DordeRex.Singleton<PvpRankManager>.Instance.Send_RefreshPvpRankList();	
			}
			// Tab 1 always uses the title key "league_10", whatever the player's own league.
			titleText = Localization.Get( "league_" + 10.ToString() );
			break;
		
		case 2:
			if( loadComplete[tabIndex] ) Init_defenceRank();
			else
			{
				DordeRex.Singleton<DefenceRankManager>.Instance.SetRefreshCallBack( Init_defenceRank );
				DordeRex.Singleton<DefenceRankManager>.Instance.Send_RefreshRankList();
			}
			titleText = Localization.Get( "Rank 2" );
			break;
		
		case 3:
			if( loadComplete[tabIndex] ) Init_clanRank();
			else
			{
				DordeRex.Singleton<ClanRankManager>.Instance.SetRefreshCallBack( Init_clanRank );
				DordeRex.Singleton<ClanRankManager>.Instance.Send_RefreshRankList();
			}
			titleText = Localization.Get( "Rank 4" );
			break;
		}

		transform.Find( "txt_title" ).GetComponent<UILabel>().text = titleText;
	}
	
	void OnCloseUI()
	{
    }
	
	/// <summary>
	/// Opens the guide for the selected tab by message to the object tagged "ui"; tabs 0 and 1
	/// share the PvP guide, and tab 3 passes 0 as the message argument. DontRequireReceiver keeps a
	/// missing handler from logging an error.
	/// </summary>
	public void ShowLeagueGuide()
	{   
		switch( tabIndex )
		{
		case 0:
        {
            GameObject.FindWithTag("ui").SendMessage("UIOn_Guide_PVP", SendMessageOptions.DontRequireReceiver);
            break;
        }
		case 1:
        {
            GameObject.FindWithTag("ui").SendMessage("UIOn_Guide_PVP", SendMessageOptions.DontRequireReceiver);
            break;
        }
		case 2:
        {
            GameObject.FindWithTag("ui").SendMessage("UIOn_Guide_Defence", SendMessageOptions.DontRequireReceiver);
			break;
        }
		case 3:
			GameObject.FindWithTag("ui").SendMessage("UIOn_Guide_ClanWar", 0, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}

	/// <summary>
	/// Empties both row lists when the screen object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		rankData.Clear();
		clanRankData.Clear();
	}

	/// <summary>
	/// Fills the player's own panel for the PvP tabs and also calls LeagueUpMessage with the league
	/// derived from current points.
	/// </summary>
	void GetMyPvpRank()
	{
		transform.Find( "bt_rankGuide" ).gameObject.SetActive( true );
		Transform myRank = transform.Find( "myRank" );
		
		int pvpPoint = DordeRex.Singleton<GuildManager>.Instance.GetData().GetPvpPoint();
		int myLeague = BALANCE.GetPvpLeague(pvpPoint);
		DordeRex.Singleton<PvpManager>.Instance.LeagueUpMessage( myLeague );
		// Stays 9999 if tabIndex is neither 0 nor 1; since this runs only from the PvP loaders,
		// those are the cases that set it.
		int myRankNum = 9999;
		switch( tabIndex )
		{
		case 0:
			myRankNum = DordeRex.Singleton<PvpRankManager>.Instance.GetMyLeagueRank();
			break;
		
		case 1:
			myRankNum = DordeRex.Singleton<PvpRankManager>.Instance.GetMyRank();
			break;
		}
		
		// A player with 0 or fewer points shows "-" instead of a rank number.
		if( pvpPoint > 0 )
			myRank.Find("num_rank").GetComponent<UILabel>().text = myRankNum.ToString();
		else
			myRank.Find("num_rank").GetComponent<UILabel>().text = "-";

		Transform nickName = myRank.Find("txt_nick");
		// The row layout is shared with the clan view, which moves the name to y 0 with font 22,
		// so it is restored to y 17 and font 20 here.
		nickName.GetComponent<UILabel>().fontSize = 20;
		nickName.localPosition = new Vector3(-84, 17, 0);
		nickName.GetComponent<UILabel>().text = DordeRex.Singleton<UserManager>.Instance.NickName;

		myRank.Find("num_guildLV").GetComponent<UILabel>().text = DordeRex.Singleton<GuildManager>.Instance.GetLevel().ToString();
		// Portrait and level come from the first entry of ltKnightPlayer, so that list must not be
		// empty when this runs.
		myRank.Find("icon_guild").GetComponent<UISprite>().spriteName = "cha_thumbnail" + DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[0].GetJobIndex();
		myRank.Find("icon_guild/num_level").GetComponent<UILabel>().text = DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[0].level.ToString();
		myRank.Find("txt_clan").GetComponent<UILabel>().text = (string)DordeRex.Singleton<GuildManager>.Instance.GetData().clanName;
		
		Transform vipLevel = myRank.Find("num_vipLv");
		vipLevel.gameObject.SetActive( false );
		myRank.Find("num_WinPoint").GetComponent<UILabel>().text = pvpPoint.ToString();
		myRank.Find("num_WinPoint/icon_league").gameObject.SetActive( true );
		myRank.Find("num_WinPoint/icon_league").GetComponent<UISprite>().spriteName = "icon_badge2_" + myLeague.ToString();

		// The column named totalAtk shows the knight count here, matching KnightCount in the list
		// rows.
		myRank.Find("num_totalAtk").GetComponent<UILabel>().text = DordeRex.Singleton<KnightManager>.Instance.GetCount().ToString();
	}

	/// <summary>
	/// Defence version of the player panel: the rank comes from DefenceRankManager, the points
	/// column shows the defence score, and the league icon is hidden.
	/// </summary>
	void GetMyDefenceRank()
	{
		transform.Find( "bt_rankGuide" ).gameObject.SetActive( true );
		Transform myRank = transform.Find( "myRank" );
		
		// The defence score is cast to int, and a score of 0 or less shows "-" for the rank.
		int defensePoint = (int)DordeRex.Singleton<GuildManager>.Instance.GetData().defenseScore;

		if( defensePoint > 0 )
			myRank.Find("num_rank").GetComponent<UILabel>().text = DordeRex.Singleton<DefenceRankManager>.Instance.GetRank().ToString();
		else
			myRank.Find("num_rank").GetComponent<UILabel>().text = "-";

		Transform nickName = myRank.Find("txt_nick");
		nickName.GetComponent<UILabel>().fontSize = 20;
		nickName.localPosition = new Vector3(-84, 17, 0);
		nickName.GetComponent<UILabel>().text = DordeRex.Singleton<UserManager>.Instance.NickName;

		myRank.Find("num_guildLV").GetComponent<UILabel>().text = DordeRex.Singleton<GuildManager>.Instance.GetLevel().ToString();
		myRank.Find("icon_guild").GetComponent<UISprite>().spriteName = "cha_thumbnail" + DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[0].GetJobIndex();
		myRank.Find("icon_guild/num_level").GetComponent<UILabel>().text = DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[0].level.ToString();
		myRank.Find("txt_clan").GetComponent<UILabel>().text = (string)DordeRex.Singleton<GuildManager>.Instance.GetData().clanName;
		
		Transform vipLevel = myRank.Find("num_vipLv");
		vipLevel.gameObject.SetActive( false );
		myRank.Find("num_WinPoint").GetComponent<UILabel>().text = defensePoint.ToString();
		myRank.Find("num_WinPoint/icon_league").gameObject.SetActive( false );

		myRank.Find("num_totalAtk").GetComponent<UILabel>().text = DordeRex.Singleton<KnightManager>.Instance.GetCount().ToString();
	}

	/// <summary>
	/// Fills the panel with the player's clan instead of the player: clan name, flag, clan level,
	/// clan PvP points and member count.
	/// </summary>
	void GetMyClanRank()
	{
		Transform myRank = transform.Find( "myRank" );
		
		// Check clanID
		int clanID = DordeRex.Singleton<ClanRankManager>.Instance.m_pvpRankInfo.myClanID;
		// A clan ID of 0 swaps in the "myRank_noClan" panel; the fields below are still written
		// into the now hidden "myRank" panel.
		if( clanID == 0 )
		{
			myRank.gameObject.SetActive( false );
			transform.Find( "myRank_noClan" ).gameObject.SetActive( true );
		}

		int clanPvpRank = DordeRex.Singleton<ClanRankManager>.Instance.GetPvpRank();
		int clanPvpPoint = DordeRex.Singleton<ClanRankManager>.Instance.m_pvpRankInfo.myClanPvpPoint;
		int clanPoint = DordeRex.Singleton<ClanRankManager>.Instance.m_pvpRankInfo.myClanPoint;

		// A clan rank of 0 or less shows "-".
		if( clanPvpRank > 0 )
			myRank.Find("num_rank").GetComponent<UILabel>().text = clanPvpRank.ToString();
		else
			myRank.Find("num_rank").GetComponent<UILabel>().text = "-";

		Transform nickName = myRank.Find("txt_nick");
		nickName.GetComponent<UILabel>().text = DordeRex.Singleton<ClanManager>.Instance.GetName();
		nickName.GetComponent<UILabel>().fontSize = 22;
		nickName.localPosition = new Vector3(-84, 0, 0);

		myRank.Find("num_guildLV").GetComponent<UILabel>().text = DordeRex.Singleton<ClanManager>.Instance.GetClanLevel(clanPoint).ToString();
		myRank.Find("icon_guild").GetComponent<UISprite>().spriteName = "guild_flag" + DordeRex.Singleton<ClanManager>.Instance.m_clanData.FlagIndex;
		// Clan rows have no knight level or separate clan name, so those labels are blanked for
		// reuse.
		myRank.Find("icon_guild/num_level").GetComponent<UILabel>().text = string.Empty;
		myRank.Find("txt_clan").GetComponent<UILabel>().text = string.Empty;
		
		myRank.Find("num_WinPoint").GetComponent<UILabel>().text = clanPvpPoint.ToString();
		myRank.Find("num_WinPoint/icon_league").gameObject.SetActive( false );

		myRank.Find("num_totalAtk").GetComponent<UILabel>().text = DordeRex.Singleton<ClanRankManager>.Instance.m_pvpRankInfo.myClanUserCount.ToString();
		
		Transform vipLevel = myRank.Find("num_vipLv");
		vipLevel.gameObject.SetActive( false );
	}

	// private methods -----------------------------------------------------------------------------------------------------------
	
	void ButtonClickObject_0( int _dataIndex )
	{
		// Maps a clicked row back to its player through rankData; the index is the one the
		// populator got from the Init_ lists.
		SearchUser( rankData[_dataIndex].UserId );
	}
	
	void SearchUser( int _userId )
	{
	}
	
	/// <summary>
	/// Returns the highest VIP level from 1 to 15 whose cost is at most _point, stopping at the
	/// first level that costs more. For example, if levels 1 and 2 cost no more than _point and
	/// level 3 costs more, it returns 2. Points of 0 or less return 0 without reading any costs.
	/// </summary>
	public int GetVIPLevelOther( int _point )
	{
		if( _point <= 0 ) return 0;
			
		int retValue = 0;
		
		for( int i = 0; i < 15; i++ )
		{
			int choiceVIP = i + 1;
			int vipCost = HiGuildData.GetVIPCost( choiceVIP );
			
			if( _point >= vipCost )
			{
				retValue = choiceVIP;
			}
			else
			{
				break;
			}
		}
		
		return retValue;
	}
	#endregion

	/// <summary>
	/// Fills one reused row. Expects an ActionParam carrying the row Transform under "item" and its
	/// list index under "dataIndex". The row's first child is the number label and the second the
	/// badge sprite.
	/// </summary>
	public void RefreshItem( ActionParam _param )
	{				
		Transform item = (Transform) _param[ "item" ];
		int dataIndex = (int) _param[ "dataIndex" ];
				
		Transform tempTransform = item.GetChild(0);
		Transform tempTransform2 = item.GetChild(1);
		Transform tempTransform4 = null;
		
		// Indices 0 to 2 show badges icon_rankBadge1 to 3 instead of a number; index 3 shows the
		// label "4".
		if( dataIndex < 3 )
		{
			tempTransform2.gameObject.SetActive( true );
			tempTransform.gameObject.SetActive( false );
			tempTransform2.GetComponent<UISprite>().spriteName = "icon_rankBadge" + (dataIndex+1).ToString();
		}
		else
		{
			tempTransform2.gameObject.SetActive( false );
			tempTransform.gameObject.SetActive( true );
			tempTransform.GetComponent<UILabel>().text = (dataIndex+1).ToString();
		}

		tempTransform = item.Find("txt_nick");
		tempTransform4 = item.Find("num_vipLv");

		// Tabs 0 to 2 read player rows from rankData; tab 3 reads clan rows, so dataIndex must be
		// within the list the current tab loaded.
		if( tabIndex < 3 )
		{
			tempTransform.localPosition = new Vector3 (-84, 17, 0);
			tempTransform.GetComponent<UILabel>().fontSize = 20;
			tempTransform.GetComponent<UILabel>().text = rankData[dataIndex].Nickname;
			item.Find("txt_clan").GetComponent<UILabel>().text = rankData[dataIndex].ClanName;

			item.Find("icon_guild").GetComponent<UISprite>().spriteName = "cha_thumbnail" + rankData[dataIndex].BestJobType;
			item.Find("icon_guild/num_level").GetComponent<UILabel>().text = rankData[dataIndex].BestKnightLevel.ToString();
			item.Find("num_guildLV").GetComponent<UILabel>().text = rankData[dataIndex].GuildLevel.ToString();
			
			tempTransform4.gameObject.SetActive( false );
			
			int pvpPoint = rankData[dataIndex].PvpPoint;
			// The league badge is derived per row from that row's PvP points, not taken from the
			// player's own league.
			int myLeague = BALANCE.GetPvpLeague(pvpPoint);

			item.Find("num_WinPoint").GetComponent<UILabel>().text = pvpPoint.ToString();
			switch( tabIndex )
			{
			case 0: case 1:
				item.Find("num_WinPoint/icon_league").gameObject.SetActive( true );
				item.Find("num_WinPoint/icon_league").GetComponent<UISprite>().spriteName = "icon_badge2_" + myLeague.ToString();
				break;
			
			case 2:
				// Defence rows still write PvpPoint into the points label, but with no league
				// badge.
				item.Find("num_WinPoint/icon_league").gameObject.SetActive( false );
				break;
			}
			
			item.Find("num_totalAtk").GetComponent<UILabel>().text = rankData[dataIndex].KnightCount.ToString();
		}
		else
		{
			// Clan rows centre the name at y 0 with font 22 and blank the player-only labels,
			// undoing what player rows set.
			tempTransform.localPosition = new Vector3 (-84, 0, 0);
			tempTransform.GetComponent<UILabel>().fontSize = 22;
			tempTransform.GetComponent<UILabel>().text = clanRankData[dataIndex].ClanName;
			item.Find("txt_clan").GetComponent<UILabel>().text = string.Empty;
			item.Find("icon_guild").GetComponent<UISprite>().spriteName = "guild_flag" + clanRankData[dataIndex].FlagIndex;
			item.Find("icon_guild/num_level").GetComponent<UILabel>().text = string.Empty;
			item.Find("num_guildLV").GetComponent<UILabel>().text = DordeRex.Singleton<ClanManager>.Instance.GetClanLevel(clanRankData[dataIndex].ClanPoint).ToString();
			item.Find("num_totalAtk").GetComponent<UILabel>().text = clanRankData[dataIndex].UserCount.ToString();
			item.Find("num_WinPoint").GetComponent<UILabel>().text = clanRankData[dataIndex].PvpPoint.ToString();
			item.Find("num_WinPoint/icon_league").gameObject.SetActive( false );
			
			tempTransform4.gameObject.SetActive( false );
	   	}
	}
}
