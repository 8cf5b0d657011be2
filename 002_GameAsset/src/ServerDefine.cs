/*
 * Gathers the integer codes for server actions and equip packet sub-types as compile-time
 * constants, grouped in numeric blocks by kind of request. Const values are copied into calling
 * code at build time, so changing a number here only reaches code that is rebuilt against it.
 */
using UnityEngine;

public class defActionType
{
	/// <summary>
	/// Account, registration and login codes sit in the 1100 to 1201 block.
	/// </summary>
	public const int MyAccountCount = 1100;
	public const int RegistAuth = 1101;
	public const int QuickLoginAuth = 1102;
	public const int LoginChannelList = 1103;

	public const int GameLoginAuth = 1151;
	public const int AccountLink = 1160;
	public const int KickUser = 1201;

	/// <summary>
	/// Same value as CreateUser, so the two cannot be told apart once sent as a number, and one
	/// switch cannot list both.
	/// </summary>
	public const int UserDefinePacket = 2000;
	public const int CreateUser = 2000;
	public const int LoadData = 2001;
	public const int LoadGuild = 2002;
	public const int LoadKnight = 2003;
	public const int LoadGameItem = 2004;
	public const int LoadEquipItem = 2005;
	public const int LoadBuild = 2006;
	public const int LoadUserGameData = 2007;
	public const int LoadStageScore = 2008;
	public const int LoadMail = 2009;
	public const int LoadFriend = 2010;
	public const int LoadAchiveList = 2011;
	public const int LoadPvpRankList = 2012;
	public const int LoadDefenceRankList = 2013;
	public const int LoadClanData = 2014;
	public const int LoadClanMemberData = 2015;
	public const int LoadClanJoinRequest = 2016;
	public const int LoadServerParam = 2017;
	public const int LoadUserRequestClan = 2018;
	public const int LoadAssetData = 2019;
	public const int FindClanData = 2020;
	public const int FindClanMemberData = 2021;
	public const int LoadPvpLeagueRankList = 2022;
	public const int LoadClanPvpRankList = 2023;
	public const int LoadBBMFriend = 2024;
	public const int LoadEquipHistory = 2025;
	public const int LoadClanUserData = 2026;
	public const int LoadEventUserData = 2027;
	public const int LoadClanRaidData = 2028;
	public const int LoadClanRaidRankList = 2029;
	public const int LoadClanMemberPointRankList = 2030;
	public const int LoadClanMemberCountRankList = 2031;

	/// <summary>
	/// Codes 2099 to 2108 follow the load block and cover scene, user lookup, friend, clan and
	/// arena requests.
	/// </summary>
	public const int GameLoginCheck = 2099;
	public const int MoveScene = 2100;
	public const int FindUserInfo = 2101;
	public const int RequestFriend = 2102;
	public const int FriendCommand = 2103;
	
	public const int RequstSearchClans = 2104;
	public const int RequstClanCommand = 2105;

	public const int RequestArenaData = 2106;
	public const int RequestBBMFriend = 2107;
	public const int RequestClanKnightList = 2108;

	/// <summary>
	/// Task, notify, ping and message codes use the 2500 block.
	/// </summary>
	public const int UserTask = 2500;
	public const int ClientNotify = 2501;
	public const int ServerNotify = 2502;
	public const int PingCheck = 2503;
	public const int ServerMessage = 2504;

	/// <summary>
	/// Billing, coupon and push codes run from 3000 to 3010.
	/// </summary>
	public const int Billing_Android = 3000;
	public const int Billing_Cancel = 3001;
	public const int CouponUse = 3002;
	public const int BillingItemBuyInfo = 3003;
	public const int Days30_Reward = 3004;
	public const int Billing_IOS = 3005;
	public const int Billing_OneStore = 3006;
	public const int Push_Id = 3007;
	public const int Billing_Zplay = 3008;
	public const int Billing_Pay3rd = 3009;
	public const int Billing_Diamond = 3010;
	
	/// <summary>
	/// Each save code is its matching load code plus 2000, so LoadGuild 2002 becomes SaveGuild 4002
	/// and LoadFriend 2010 becomes SaveFriend 4010.
	/// </summary>
	public const int SaveGuild = 4002;
	public const int SaveKnight = 4003;
	public const int SaveGameItem = 4004;
	public const int SaveEquipItem = 4005;
	public const int SaveBuild = 4006;
	public const int SaveUserGameData = 4007;
	public const int SaveStageScore = 4008;
	public const int SaveMail = 4009;
	public const int SaveFriend = 4010;
	
	public const int UserReward = 4100;
	public const int ServerReward = 4101;

	/// <summary>
	/// Update codes use an offset of 2100 from the load codes, so LoadEquipItem 2005 pairs with
	/// UpdateEquip 4105.
	/// </summary>
	public const int UpdateGuild = 4102;
	public const int UpdateKnight = 4103;
	public const int UpdateGameItem = 4104;
	public const int UpdateEquip = 4105;

	public const int StageModeStart = 5000;
	public const int StageModeClear = 5001;
	public const int StageModeReward = 5002;

	public const int GMCommnad = 10000;

	public const int Event_Reward = 11000;		

}

/// <summary>
/// Equip packet sub-types use 1 and 2, below the lowest action code of 1100, so they never share a
/// value with an action.
/// </summary>
public class defEquipPacketType
{
	public const int Equip = 1;
	public const int Upgrade = 2;
}
