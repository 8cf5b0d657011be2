/*
 * Keeps the user's hearts (play tickets) and the saved form of the guild data. HiHeartData holds
 * one heart kind's count and charge tick, and gives back one heart per CHARGE_TICK of server time.
 * SaveGuildData is a plain copy of HiGuildData for JSON, with the hearts stored as two parallel
 * lists indexed by heart type. HiGuildData builds its heart list from those lists, or full from
 * now when they are absent. GuildManager calls Charge through UpdateHeartData, and it serializes
 * SaveGuildData to prefs and the server. Heart maxima follow the VIP level worked out from
 * vipPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DordeRex;

namespace TalvoLio
{
	/// <summary> Kinds of hearts (play tickets) the user holds. </summary>
	public enum eHeartType
	{
		/// <summary>
		/// These values are also indexes into heartList and into the saved heartCount and
		/// heartChargeTime lists, so their order must stay fixed; MAX is the number of kinds.
		/// </summary>
		StageHeart = 0,
		EventHeart = 1,
		PvpHeart = 2,
		MAX,
	}

	/// <summary>
	/// One kind of heart: the count and the server tick (ms) from which the next heart is counted.
	/// Below its maximum a heart comes back every CHARGE_TICK.
	/// </summary>
	public class HiHeartData
	{
		/// <summary>
		/// 10 minutes in milliseconds (600000), the same unit as the server tick.
		/// </summary>
		public const long CHARGE_TICK = 10L * 60 * 1000;

		public int type { get; private set; }
		public ObscuredInt count { get; private set; }
		public ObscuredLong chargeTime { get; private set; }

		public HiHeartData(int _type, int _count, long _chargeTime)
		{
			type = _type;
			count = _count;
			chargeTime = _chargeTime;
		}

		public void SetHeart(int _count)
		{
			// Every kind is clamped to MAX.LIMIT_STAGE_HEART, not to its own GetMaxHeart, so
			// counts above the maximum survive (BonusStageHeart relies on this), and Charge adds
			// nothing until the count falls below the maximum.
			count = Mathf.Clamp(_count, 0, MAX.LIMIT_STAGE_HEART);
		}

		public void SetChargeTime(long _time, bool _save)
		{
			chargeTime = _time;
			// With _save the whole guild is saved as GUILD_DATA; because that type is not NONE, it
			// also goes to the server in network play.
			if (_save)
				Singleton<GuildManager>.Instance.SaveGameData((int)GuildManager.SaveData.GUILD_DATA);
		}

		/// <summary>
		/// Adds the hearts earned since the charge time, up to _max; a full count keeps the
		/// charge time at now. Returns true when the count changed.
		/// </summary>
		public bool Charge(long _now, int _max)
		{
			if ((int)count >= _max)
			{
				// While the count is full the tick follows now, so the first heart after a spend
				// is counted from the last update that saw the count full.
				chargeTime = _now;
				return false;
			}
			long passed = _now - (long)chargeTime;
			if (passed < CHARGE_TICK)
				return false;
			// Example with max 10: count 3 and 25 minutes passed (1500000 ms) give gain 2, so
			// newCount becomes 5.
			int gain = (int)(passed / CHARGE_TICK);
			int newCount = Mathf.Min((int)count + gain, _max);
			// Below the maximum only whole ticks are used up: in the example chargeTime moves on
			// by 20 minutes, and the 5 left over count toward the next heart. Reaching the maximum
			// drops the remainder.
			chargeTime = (newCount >= _max) ? _now : (long)chargeTime + gain * CHARGE_TICK;
			count = newCount;
			return true;
		}

		/// <summary> Milliseconds to the next heart, 0 when none is being charged. </summary>
		public long GetRemainTick(long _now, int _max)
		{
			if ((int)count >= _max) return 0;
			// Following the example, chargeTime 20 minutes after the old tick and now 25 minutes
			// after it leave 300000 ms (05:00).
			long remain = (long)chargeTime + CHARGE_TICK - _now;
			return remain > 0 ? remain : 0;
		}
	}

	/// <summary>
	/// Plain copy of GuildData for the save file (no Obscured types), with the hearts.
	/// </summary>
	public class SaveGuildData
	{
		public int level;
		public int exp;
		public int gold;
		public int cash;
		public int coin;
		public int redCube;
		public int arenaIndex;
		public long todayLoginTime;
		public List<int> guildSkillLevel = new List<int>();
		public int dungeonTicket;
		public long houseEventTime;
		public int houseEventObj;
		public int dailyStageHeart;
		public List<int> paramList = new List<int>();
		public long optionData;
		public int pvpPoint;
		public int rideLevel;
		public int rideExp;
		public long exploreTime;
		public int exploreType;
		public int questClearCount;
		public int iconIndex;
		public List<int> chapterClearList = new List<int>();
		public List<int> chapterRewardList = new List<int>();
		public long guildFlag;
		public List<long> idKeyList = new List<long>();
		public string recommendName;
		public long pvpWaitTimeTick;
		public int weeklyCount;
		public int pvpMatchPoint;
		public int vipPoint;
		public List<int> pvpKnightList = new List<int>();
		public int defenseCount;
		public int defenseScore;
		public int defenseBestScore;
		public int weeklyClearCount;
		public int clanID;
		public string clanName;
		public long clanJoinDate;
		public int gachaPoint;
		public long bronzeKeyTick;
		public long silverKeyTick;
		public long goldKeyTick;
		public int relayIndex;
		public long relayRecvTick;
		public int levelupIndex1;
		public int levelupIndex2;
		public int levelupIndex3;
		public int diamond;
		public int clover;
		public int undeadStageID;
		public int adGemReward;
		public int adBreadReward;
		public int raidRechargeCount;
		/// <summary>
		/// Entry i of both lists belongs to heart type i, in heartList order.
		/// </summary>
		public List<int> heartCount = new List<int>();
		public List<long> heartChargeTime = new List<long>();

		public SaveGuildData()
		{
		}

		public SaveGuildData(HiGuildData copyData)
		{
			level = copyData.level;
			exp = copyData.exp;
			gold = copyData.gold;
			cash = copyData.cash;
			coin = copyData.coin;
			redCube = copyData.redCube;
			arenaIndex = copyData.arenaIndex;
			todayLoginTime = copyData.todayLoginTime;
			// Obscured values are copied out as plain numbers, so the JSON holds readable ints and
			// longs.
			foreach (ObscuredInt value in copyData.guildSkillLevel) guildSkillLevel.Add(value);
			dungeonTicket = copyData.dungeonTicket;
			houseEventTime = copyData.houseEventTime;
			houseEventObj = copyData.houseEventObj;
			dailyStageHeart = copyData.dailyStageHeart;
			foreach (ObscuredInt value in copyData.paramList) paramList.Add(value);
			optionData = copyData.optionData;
			pvpPoint = copyData.pvpPoint;
			rideLevel = copyData.rideLevel;
			rideExp = copyData.rideExp;
			exploreTime = copyData.exploreTime;
			exploreType = copyData.exploreType;
			questClearCount = copyData.questClearCount;
			iconIndex = copyData.iconIndex;
			foreach (ObscuredInt value in copyData.chapterClearList) chapterClearList.Add(value);
			foreach (ObscuredInt value in copyData.chapterRewardList) chapterRewardList.Add(value);
			guildFlag = copyData.guildFlag;
			foreach (ObscuredLong value in copyData.idKeyList) idKeyList.Add(value);
			recommendName = copyData.recommendName;
			pvpWaitTimeTick = copyData.pvpWaitTimeTick;
			weeklyCount = copyData.weeklyCount;
			pvpMatchPoint = copyData.pvpMatchPoint;
			vipPoint = copyData.vipPoint;
			pvpKnightList.AddRange(copyData.pvpKnightList);
			defenseCount = copyData.defenseCount;
			defenseScore = copyData.defenseScore;
			defenseBestScore = copyData.defenseBestScore;
			weeklyClearCount = copyData.weeklyClearCount;
			clanID = copyData.clanID;
			clanName = copyData.clanName;
			clanJoinDate = copyData.clanJoinDate;
			gachaPoint = copyData.gachaPoint;
			bronzeKeyTick = copyData.bronzeKeyTick;
			silverKeyTick = copyData.silverKeyTick;
			goldKeyTick = copyData.goldKeyTick;
			relayIndex = copyData.relayIndex;
			relayRecvTick = copyData.relayRecvTick;
			levelupIndex1 = copyData.levelupIndex1;
			levelupIndex2 = copyData.levelupIndex2;
			levelupIndex3 = copyData.levelupIndex3;
			diamond = copyData.diamond;
			clover = copyData.clover;
			undeadStageID = copyData.undeadStageID;
			adGemReward = copyData.adGemReward;
			adBreadReward = copyData.adBreadReward;
			raidRechargeCount = copyData.raidRechargeCount;
			foreach (HiHeartData heart in copyData.heartList)
			{
				heartCount.Add(heart.count);
				heartChargeTime.Add(heart.chargeTime);
			}
		}
	}

	/// <summary>
	/// The user's guild data with the hearts and the VIP points, as GuildManager.GetData gives it.
	/// </summary>
	public partial class HiGuildData : GuildData
	{
		public List<HiHeartData> heartList { get; private set; }

		public HiGuildData() : base()
		{
			InitHeart(null);
		}

		public HiGuildData(SaveGuildData copyData) : base(copyData)
		{
			// vipPoint is set here after the base constructor, before InitHeart, because
			// GetMaxHeart (through GetVIPLevel) reads it for any heart missing from the save.
			vipPoint = copyData.vipPoint;
			InitHeart(copyData);
		}

		/// <summary> Hearts start full, counted from now. </summary>
		void InitHeart(SaveGuildData copyData)
		{
			heartList = new List<HiHeartData>();
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			for (int i = 0; i < (int)eHeartType.MAX; ++i)
			{
				// A saved heart is used only when both lists reach index i. A shorter or missing
				// list, as in an older or new save, gives that kind full hearts counted from now.
				if (copyData != null && i < copyData.heartCount.Count && i < copyData.heartChargeTime.Count)
					heartList.Add(new HiHeartData(i, copyData.heartCount[i], copyData.heartChargeTime[i]));
				else
					heartList.Add(new HiHeartData(i, GetMaxHeart(i), now));
			}
		}

		public HiHeartData GetHeartData(int _type)
		{
			// This works because InitHeart adds exactly one entry per type in type order. An
			// out-of-range type gives null, which callers check.
			if (_type < 0 || _type >= heartList.Count) return null;
			return heartList[_type];
		}

		/// <summary> The heart maximum rises with the VIP level (BALANCE). </summary>
		public int GetMaxHeart(int _type)
		{
			int vipLevel = GetVIPLevel();
			switch (_type)
			{
				case (int)eHeartType.StageHeart: return BALANCE.GetStageHeartMaxToVipLevel(vipLevel);
				case (int)eHeartType.PvpHeart: return BALANCE.GetPvpHeartMaxToVipLevel(vipLevel);
				// EventHeart, and any other type, uses MAX.DAILY_STAGE_HEART and does not depend
				// on the VIP level.
				default: return MAX.DAILY_STAGE_HEART;
			}
		}

		public bool SetHeartCount(int _type, int _count)
		{
			HiHeartData heart = GetHeartData(_type);
			if (heart == null) return false;
			heart.SetHeart(_count);
			return true;
		}

		/// <summary> The highest VIP level whose cost (GetVIPCost) the points reach. </summary>
		public int GetVIPLevel()
		{
			int points = vipPoint;
			int level = 0;
			// Climbs one level at a time until the next level's cost is more than the points, and
			// stops at MAX.VIP_LEVEL. If GetVIPCost(1) were 100 and GetVIPCost(2) 300, then 150
			// points would give level 1.
			while (level < MAX.VIP_LEVEL && points >= GetVIPCost(level + 1))
				level++;
			return level;
		}

		public void SetTodayLoginTimeTick(long _tick)
		{
			todayLoginTime = _tick;
		}

		public void SetVipPoint(int _point)
		{
			// A negative value is stored as 0, so the VIP level can never drop below what no
			// points give.
			vipPoint = _point < 0 ? 0 : _point;
		}
	}
}
