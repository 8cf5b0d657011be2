// Stand-in server: the reply layout of every action, in the order the client's Action<id> class
// reads it (DecodePackage). Values are written by type: int, long, short, float, bool as one byte,
// DateTime as its ticks, string, and lists as a count followed by records.
using System.Collections.Generic;

namespace GameServer
{
	internal class F
	{
		public string Name;
		public char Type;
		public F[] Record;

		public static F Int(string name) { return new F { Name = name, Type = 'i' }; }
		public static F Long(string name) { return new F { Name = name, Type = 'l' }; }
		public static F Short(string name) { return new F { Name = name, Type = 'h' }; }
		public static F Float(string name) { return new F { Name = name, Type = 'f' }; }
		public static F Bool(string name) { return new F { Name = name, Type = 'b' }; }
		public static F Date(string name) { return new F { Name = name, Type = 'd' }; }
		public static F Str(string name) { return new F { Name = name, Type = 's' }; }
		public static F List(string name, F[] record) { return new F { Name = name, Type = 'r', Record = record }; }
	}

	internal static class Layouts
	{
		public static readonly Dictionary<int, F[]> Reply = new Dictionary<int, F[]>
		{
			[1100] = new[] { F.Int("ResultCode"), F.Int("MemberCount") },
			[1101] = new[] { F.Int("ResultCode"), F.Str("AccountId"), F.Str("DeviceId"), F.Int("EvvafenId"), F.Str("NickName"), F.Str("LoginToken"), F.Str("GameToken"), F.Str("GameServerUrl") },
			[1102] = new[] { F.Int("ResultCode"), F.Str("AccountId"), F.Str("DeviceId"), F.Int("EvvafenId"), F.Str("NickName"), F.Str("LoginToken"), F.Str("GameToken"), F.Str("GameServerUrl") },
			[1151] = new[] { F.Int("resultCode"), F.Int("GmLevel") },
			[1160] = new[] { F.Int("resultCode") },
			[2000] = new[] { F.Int("resultCode"), F.Str("resNickName"), F.Int("resRewardCode") },
			[2002] = new[] { F.Int("resultCode"), F.Int("Level"), F.Int("Exp"), F.Int("Gold"), F.Int("Cash"), F.Int("Coin"), F.Int("RedCube"), F.Int("Diamond") },
			[2003] = new[] { F.Int("resultCode"), F.List("Children_1", new[] { F.Long("Id"), F.Int("Code"), F.Str("Name"), F.Short("Level"), F.Short("ActionEnergy"), F.Long("ActionChargeTime"), F.Int("LevelGrade"), F.Int("WeaponLevel"), F.Bool("MissionReward"), F.Bool("EnterRaid"), F.Long("UpdateTime"), F.Int("equipCode1"), F.Int("equipCode2"), F.Int("equipCode3"), F.Int("equipCode4") }) },
			[2007] = new[] { F.Int("resultCode"), F.Int("gameDataCode"), F.List("Children_1", new[] { F.Int("Code"), F.Str("Key"), F.Str("Value") }) },
			[2008] = new[] { F.Int("resultCode"), F.List("Children_1", new[] { F.Int("StageId"), F.Int("BestScore"), F.Int("BestStarCount"), F.Int("ClearCount") }), F.Str("WeeklyDataJson"), F.Int("WeeklyEquipItemRate1"), F.Int("WeeklyEquipItemRate2"), F.Int("WeeklyEquipItemRate3"), F.Int("WeeklyEquipItemRate4"), F.Int("WeeklyEquipItemRate5"), F.Float("WeeklyLevelupRate") },
			[2009] = new[] { F.Int("resultCode"), F.Int("ReqType"), F.Int("TotalMailCount"), F.List("Children_1", new[] { F.Long("UniqueId"), F.Int("SendType"), F.Int("MailType"), F.Str("strBody"), F.Long("ReceiveTime"), F.Int("RewardType"), F.Int("ItemCode"), F.Int("ItemCount"), F.Long("KeepTime") }) },
			[2010] = new[] { F.Int("resultCode"), F.Int("FriendType"), F.List("Children_1", new[] { F.Int("UserId"), F.Int("FriendType"), F.Str("NickName"), F.Int("IconIndex"), F.Int("GuildLevel"), F.Int("PvpPoint"), F.Long("LoginDate"), F.Int("KnightJobType"), F.Int("KnightLevel"), F.Bool("useFriend"), F.Bool("sendItem"), F.Bool("recvItem") }), F.List("Children_2", new[] { F.Int("UserId"), F.Int("FriendType"), F.Str("NickName"), F.Int("IconIndex"), F.Int("GuildLevel"), F.Int("PvpPoint"), F.Long("LoginDate"), F.Int("KnightJobType"), F.Int("KnightLevel") }), F.List("Children_3", new[] { F.Int("UserId"), F.Int("FriendType"), F.Str("NickName"), F.Int("IconIndex"), F.Int("GuildLevel"), F.Int("PvpPoint"), F.Long("LoginDate"), F.Int("KnightJobType"), F.Int("KnightLevel") }), F.List("Children_4", new[] { F.Int("UserId"), F.Int("FriendType"), F.Str("NickName"), F.Int("IconIndex"), F.Int("GuildLevel"), F.Int("PvpPoint"), F.Long("LoginDate"), F.Int("KnightJobType"), F.Int("KnightLevel") }) },
			[2011] = new[] { F.Int("ReqType"), F.Int("ReqAchiveId"), F.List("Children_1", new[] { F.Int("AchiveId"), F.Int("EventType"), F.Long("StartDate"), F.Long("EndDate"), F.Int("RewardType"), F.Int("RewardCode"), F.Int("RewardCount"), F.Str("RewardMsg"), F.Str("EventName"), F.Int("ApplyTimeType"), F.Int("ApplyStartTime"), F.Int("ApplyEndTime"), F.Int("ApplyWeek"), F.Int("AchiveType"), F.Int("ClearType"), F.Int("ConditionValue1"), F.Int("ConditionValue2"), F.Int("AlramType"), F.Int("UserCompleteType"), F.Int("UserAchiveValue1"), F.Int("UserAchiveValue2") }) },
			[2012] = new[] { F.Int("myRank"), F.List("Children_1", new[] { F.Int("RankIdx"), F.Int("UserId"), F.Int("PvpPoint"), F.Int("GuildLevel"), F.Str("Nickname"), F.Int("BestJobType"), F.Int("BestKnightLevel"), F.Int("VipPoint"), F.Int("KnightCount"), F.Int("KnightTotalAttack"), F.Str("ClanName") }) },
			[2013] = new[] { F.Int("myRank"), F.List("Children_1", new[] { F.Int("RankIdx"), F.Int("UserId"), F.Int("PvpPoint"), F.Int("GuildLevel"), F.Str("Nickname"), F.Int("BestJobType"), F.Int("BestKnightLevel"), F.Int("VipPoint"), F.Int("KnightCount"), F.Int("KnightTotalAttack"), F.Str("ClanName") }) },
			[2014] = new[] { F.Int("ClanID"), F.Str("ClanName"), F.Int("Level"), F.Int("Exp"), F.Int("Point"), F.Int("UserCount"), F.Int("SlotCount"), F.Int("MasterID"), F.Str("MasterName"), F.Long("RegistTick"), F.Int("FlagIndex"), F.Int("PvpPoint"), F.Long("LongParam1"), F.Long("LongParam2"), F.Long("LongParam3"), F.Long("LongParam4"), F.Long("LongParam5"), F.Str("StrParam1"), F.Str("StrParam2"), F.Str("StrParam3"), F.Str("StrParam4"), F.Str("StrParam5"), F.Int("RaidLevel"), F.Long("RaidPoint"), F.Long("RaidPrevPoint"), F.Long("RaidTotalPoint"), F.Int("RaidStateCount"), F.Int("RaidAttackID"), F.Long("RaidClearTick"), F.Long("RaidAttackTick") },
			[2015] = new[] { F.Int("ClanID"), F.List("Children_1", new[] { F.Int("UserID"), F.Str("NickName"), F.Int("MemberType"), F.Int("Point"), F.Long("LongParam1"), F.Long("LongParam2"), F.Long("LongParam3"), F.Str("StrParam1"), F.Str("StrParam2"), F.Str("StrParam3"), F.Int("guildLevel"), F.Int("knightJobType"), F.Int("knightLevel"), F.Long("loginTick"), F.Int("PvpPoint") }), F.List("Children_2", new[] { F.Int("UserID"), F.Long("RaidPoint"), F.Int("RaidAttackCount"), F.Int("RaidTotalAtkCount") }) },
			[2016] = new[] { F.Int("ClanID"), F.List("Children_1", new[] { F.Int("UserID"), F.Str("NickName"), F.Long("registTick"), F.Int("guildLevel"), F.Int("knightJobType"), F.Int("knightLevel") }) },
			[2017] = new[] { F.List("Children_1", new[] { F.Str("Key"), F.Str("Value") }) },
			[2018] = new[] { F.List("Children_1", new[] { F.Int("ClanID"), F.Str("ClanName"), F.Long("RegistTick"), F.Int("FlagIndex") }) },
			[2019] = new[] { F.List("Children_1", new[] { F.Str("Key"), F.Str("Value") }) },
			[2020] = new[] { F.Int("CmdType"), F.Int("ClanID"), F.Str("ClanName"), F.Int("Level"), F.Int("Exp"), F.Int("Point"), F.Int("UserCount"), F.Int("SlotCount"), F.Int("MasterID"), F.Str("MasterName"), F.Long("RegistTick"), F.Int("FlagIndex"), F.Int("PvpPoint"), F.Int("RaidLevel"), F.Long("RaidPoint"), F.Long("RaidPrevPoint"), F.Long("RaidTotalPoint"), F.Int("RaidType"), F.Long("RaidClearTick") },
			[2021] = new[] { F.Int("CmdType"), F.Int("FindClanID"), F.Str("FindClanName"), F.List("Children_1", new[] { F.Int("UserID"), F.Str("NickName"), F.Int("MemberType"), F.Int("Point"), F.Long("LongParam1"), F.Long("LongParam2"), F.Long("LongParam3"), F.Str("StrParam1"), F.Str("StrParam2"), F.Str("StrParam3"), F.Int("guildLevel"), F.Int("knightJobType"), F.Int("knightLevel"), F.Long("loginTick"), F.Int("PvpPoint") }) },
			[2022] = new[] { F.Int("myPvpPoint"), F.Int("myRank"), F.List("Children_1", new[] { F.Int("RankIdx"), F.Int("UserId"), F.Int("PvpPoint"), F.Int("GuildLevel"), F.Str("Nickname"), F.Int("BestJobType"), F.Int("BestKnightLevel"), F.Int("VipPoint"), F.Int("KnightCount"), F.Int("KnightTotalAttack"), F.Str("ClanName") }) },
			[2023] = new[] { F.Int("myClanID"), F.Str("myClanName"), F.Int("myClanRank"), F.Int("myClanPoint"), F.Int("myClanUserCount"), F.Int("myClanPvpPoint"), F.List("Children_1", new[] { F.Int("RankIdx"), F.Int("ClanID"), F.Str("ClanName"), F.Int("ClanPoint"), F.Int("UserCount"), F.Int("MasterID"), F.Str("MasterName"), F.Int("FlagIndex"), F.Int("PvpPoint") }) },
			[2024] = new[] { F.Int("InviteFriend"), F.List("Children_1", new[] { F.Str("FriendUserId") }), F.List("Children_2", new[] { F.Str("FriendUserId") }), F.List("Children_3", new[] { F.Str("FriendUserId") }) },
			[2025] = new[] { F.Int("ReqType"), F.Int("NormalCount"), F.Int("EpicCount"), F.List("Children_1", new[] { F.Int("EquipCode") }) },
			[2026] = new[] { F.Int("ClanID"), F.Int("RaidCount"), F.List("Children_1", new[] { F.Int("BuildReward") }), F.Int("LoginReward") },
			[2027] = new[] { F.Int("ReqType"), F.Int("ResultInt1"), F.Int("ResultInt2"), F.Int("ResultInt3") },
			[2028] = new[] { F.Int("ClanID"), F.Int("RaidLevel"), F.Long("RaidPoint"), F.Long("RaidTotalPoint"), F.Int("RaidStateCount"), F.Int("RaidAttackID"), F.Long("RaidClearTick"), F.Long("RaidAttackTick"), F.Int("RewardType"), F.Int("RewardCode"), F.Int("RewardValue"), F.Int("MonCode"), F.Int("MonLV"), F.Int("MonHP"), F.Long("RegTick"), F.Int("RegUserID"), F.Int("ClearType"), F.Long("LongParam1"), F.Long("LongParam2"), F.Long("LongParam3"), F.List("Children_2", new[] { F.Int("UserID"), F.Long("RaidPoint"), F.Int("RaidAttackCount"), F.Int("RaidTotalAtkCount") }) },
			[2099] = new[] { F.Int("reqCode"), F.Date("lastLoginTime"), F.Date("gameLoginTime"), F.Bool("todayFirstLogin") },
			[2101] = new[] { F.Int("resultCode"), F.Int("UserId"), F.Str("NickName"), F.Int("IconIndex"), F.Int("GuildLevel"), F.Str("ClanName"), F.Int("PvpPoint"), F.Long("LoginDate"), F.Int("KnightJobType"), F.Int("KnightLevel"), F.Int("VipPoint") },
			[2104] = new[] { F.Int("CmdType"), F.Int("ClanCount"), F.Int("ClanID"), F.Str("ClanName"), F.List("Children_1", new[] { F.Int("ClanID"), F.Str("ClanName"), F.Int("Level"), F.Int("Exp"), F.Int("Point"), F.Int("UserCount"), F.Int("SlotCount"), F.Str("MasterName"), F.Int("RequestFlag"), F.Int("FlagIndex"), F.Int("PvpPoint") }) },
			[2105] = new[] { F.Int("CmdType"), F.Int("TargetID"), F.Str("InputParam1"), F.Str("InputParam2"), F.Str("ResultParam1"), F.Str("ResultParam2") },
			[2106] = new[] { F.Int("resultCode"), F.List("Children_1", new[] { F.Int("ArenaIndex"), F.Int("UserId"), F.Str("NickName"), F.Int("GuildLevel"), F.Int("PvpPoint"), F.Int("PvpRank"), F.Str("KnightList") }) },
			[2107] = new[] { F.Int("ReqType"), F.Str("ReqFriendID"), F.Int("ResultCode"), F.Int("ResInviteCount"), F.Int("ResHeartCount"), F.List("Children_1", new[] { F.Str("FriendUserId") }) },
			[2108] = new[] { F.Int("ReqType"), F.Int("ClanID"), F.List("Children_1", new[] { F.Int("UserID"), F.Int("Code"), F.Int("knightLevel"), F.Int("weaponLevel"), F.Int("equipCode1"), F.Int("equipCode2"), F.Int("equipCode3"), F.Int("equipCode4"), F.Int("equipCode5"), F.Int("costumeCode1"), F.Int("costumeCode2"), F.Int("costumeCode3"), F.Int("costumeCode4") }) },
			[2500] = new[] { F.Int("ClientCode"), F.Int("ServerCode") },
			[2502] = new[] { F.Int("ServerNotifyType"), F.Long("nParam1"), F.Long("nParam2"), F.Long("nParam3"), F.Str("strParam1"), F.Str("strParam2"), F.Date("ServerDateTime"), F.Long("ServerDateTick") },
			[2505] = new[] { F.Int("ChatType"), F.Str("NickName"), F.Str("Target"), F.Str("Text") },
			[3000] = new[] { F.Int("Result"), F.Int("AssetId"), F.Int("UserVipPoint"), F.Date("BuyDate"), F.Int("OpenCharacterCode") },
			[3002] = new[] { F.List("CouponList", new[] { F.Int("RewardType"), F.Int("ItemIndex"), F.Int("ItemCount") }) },
			[3005] = new[] { F.Int("Result"), F.Int("AssetId"), F.Int("UserVipPoint"), F.Date("BuyDate"), F.Int("OpenCharacterCode") },
			[3006] = new[] { F.Int("Result"), F.Int("AssetId"), F.Int("UserVipPoint"), F.Date("BuyDate"), F.Int("OpenCharacterCode") },
			[3007] = new[] { F.Int("resultCode") },
			[3008] = new[] { F.Int("Result"), F.Int("ReqType"), F.Int("AssetId"), F.Int("UserVipPoint"), F.Date("BuyDate"), F.Int("OpenCharacterCode") },
			[3009] = new[] { F.Int("Result"), F.Int("Diamond"), F.Str("ProductID"), F.Date("BuyDate"), F.Int("AssetId"), F.Str("OrderId"), F.Int("UserDiamond") },
			[3010] = new[] { F.Int("Result"), F.Int("AssetId"), F.Int("UserVipPoint"), F.Date("BuyDate"), F.Int("OpenCharacterCode"), F.Int("UserDiamond") },
			[4007] = new[] { F.Int("resultCode") },
			[4008] = new[] { F.Int("resultCode") },
			[4100] = new[] { F.Int("resultCode"), F.Int("reqType"), F.Str("paramStr"), F.Str("resultStr1"), F.Str("resultStr2"), F.Str("resultStr3"), F.List("Children_1", new[] { F.Int("Type"), F.Long("AssetCode"), F.Int("Count"), F.Long("ItemId"), F.Str("ResultStr") }) },
			[4102] = new[] { F.Int("ReqType"), F.Int("IntParam"), F.Long("LongParam"), F.Str("StrParam"), F.List("Children_1", new[] { F.Str("Value") }) },
			[4103] = new[] { F.Int("ReqType"), F.Int("knightCode"), F.Int("IntParam"), F.Long("LongParam"), F.Str("StrParam"), F.List("Children_1", new[] { F.Long("Id"), F.Int("Code"), F.Str("Name"), F.Short("Level"), F.Short("ActionEnergy"), F.Long("ActionChargeTime"), F.Int("LevelGrade"), F.Int("WeaponLevel"), F.Bool("MissionReward"), F.Bool("EnterRaid"), F.Long("UpdateTime"), F.Int("equipCode1"), F.Int("equipCode2"), F.Int("equipCode3"), F.Int("equipCode4") }) },
			[4104] = new[] { F.Int("ReqType"), F.Int("ItemCode"), F.Int("IntParam"), F.Long("LongParam"), F.Str("StrParam"), F.List("Children_1", new[] { F.Int("ItemCode"), F.Int("ItemCount") }) },
			[4105] = new[] { F.Int("ReqType"), F.Long("EquipID"), F.Int("IntParam"), F.Long("LongParam"), F.Str("StrParam"), F.List("Children_1", new[] { F.Long("EquipID"), F.Int("Param1") }) },
			[5000] = new[] { F.Int("resultCode"), F.Int("StageSeed"), F.Str("langKey") },
			[5001] = new[] { F.Int("resultCode") },
			[10000] = new[] { F.Int("Result"), F.Int("Type"), F.Str("ResultValue1"), F.Str("ResultValue2"), F.Str("ResultValue3"), F.Str("Target") },
		};
	}
}
