using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;

namespace TalvoLio
{
	/// <summary>
	/// The running play of one stage: score, stars, gold and pieces picked up, the damage dealt
	/// and what is left of a boss.
	/// </summary>
	public class StagePlayData
	{
		public const int MAX_STAR = 3;

		public bool isStartGame;
		int m_score;
		int m_tempDamage;
		int m_goldCount;
		int m_starCount;
		int m_bossRemainHp;
		Dictionary<int, int> m_pieceItem = new Dictionary<int, int>();

		public StagePlayData()
		{
			Clear();
		}

		public void Clear()
		{
			isStartGame = false;
			m_score = 0;
			m_tempDamage = 0;
			m_goldCount = 0;
			m_starCount = MAX_STAR;
			m_bossRemainHp = 0;
			m_pieceItem.Clear();
		}

		public int GetScore() { return m_score; }
		public void SetScore(int _score) { m_score = Mathf.Max(0, _score); }
		public void AddScore(int _score) { SetScore(m_score + _score); }

		public int GetTempDamage() { return m_tempDamage; }
		public void SetTempDamage(int _damage) { m_tempDamage = _damage; }
		public void AddTempDamage(int _damage) { m_tempDamage += _damage; }

		public int GetGoldCount() { return m_goldCount; }

		/// <summary> Adds gold picked up and gives the play's total. </summary>
		public int AddGoldCount(int _gold)
		{
			m_goldCount += _gold;
			return m_goldCount;
		}

		public int GetPieceItem(int _type)
		{
			int count;
			m_pieceItem.TryGetValue(_type, out count);
			return count;
		}

		/// <summary> Adds magic stone pieces of a type (0..MAX.MAGICSTONE-1); other types are refused. </summary>
		public bool AddPieceItem(int _type, int _amount)
		{
			if (_type < 0 || _type >= MAX.MAGICSTONE || _amount <= 0) return false;
			m_pieceItem[_type] = GetPieceItem(_type) + _amount;
			return true;
		}

		/// <summary> Stars left: a play starts with three and loses them to the stage's conditions. </summary>
		public int GetStarCount() { return m_starCount; }
		public void ResetStar() { m_starCount = MAX_STAR; }

		/// <summary> Drops the stars down to _count (never below 0, never up). </summary>
		public void ReduceStar(int _count)
		{
			m_starCount = Mathf.Clamp(Mathf.Min(m_starCount, _count), 0, MAX_STAR);
		}

		public int GetBossRemainHp() { return m_bossRemainHp; }
		public void SetBossRemainHp(int _hp) { m_bossRemainHp = Mathf.Max(0, _hp); }
	}

	/// <summary>
	/// The stage the user is about to play or plays: game mode, stage row, world, repeat and
	/// direct clear options, the weekly challenge (knights, level, item rates from the server)
	/// and the battle history of the play.
	/// </summary>
	public class StageManager : Singleton<StageManager>
	{
		/// <summary> Damage one knight (by job) dealt at a time of the play. </summary>
		public class BattleHistory
		{
			public int job;
			public int damage;
			public float time;

			public BattleHistory(int _job, int _damage, float _time)
			{
				job = _job;
				damage = _damage;
				time = _time;
			}
		}

		public const int MODE_NORMAL = 0;
		public const int MODE_PVP = 10;
		public const int MODE_WEEKLY = 12;
		public const int MODE_UNDEAD = 14;
		public const int MODE_ARENA = 19;
		public const int MODE_CLAN_RAID = 20;
		public const int MODE_TUTORIAL = (int)eGameMode.Tutorial3Char;
		/// <summary> Each weekly level adds this many stage levels. </summary>
		public const int WEEKLY_LEVEL_STEP = 6;

		public int m_gameMode;
		public AssetStageData m_selectStageAsset;
		public int m_weeklyLevel;
		public int m_weeklyJobType;
		public int m_weeklyEquipItemRate1;
		public int m_weeklyEquipItemRate2;
		public int m_weeklyEquipItemRate3;
		public int m_weeklyEquipItemRate4;
		public int m_weeklyEquipItemRate5;
		public float m_weeklyLevelupRate;

		int m_world;
		bool m_repeatMode;
		bool m_directClearMode;
		bool m_stageClear;
		/// <summary> The seed of the start the server agreed to, which the result sends back; 0 for none. </summary>
		int m_stageSeed;
		public const int BOOST_ITEM_COUNT = 4;
		bool[] m_boostItem = new bool[BOOST_ITEM_COUNT];
		StagePlayData m_playData;
		List<CWeeklyKnight> m_weeklyList;
		List<BattleHistory> m_battleHistory;

		public StageManager()
		{
			m_gameMode = MODE_NORMAL;
			m_world = 1;
			m_playData = new StagePlayData();
			m_weeklyList = new List<CWeeklyKnight>();
			m_battleHistory = new List<BattleHistory>();
		}

		/// <summary>
		/// Chooses what to play next. In network play the server first agrees to the start
		/// (StageModeStart, 5000) and spends what it costs; the stage loads once it agrees
		/// (Recv_StageModeStart). A pvp match (MODE_PVP) is refused without a pvp heart.
		/// </summary>
		public bool SetStageMode(int _gameMode, AssetStageData _stageAsset)
		{
			if (_gameMode == MODE_PVP && Singleton<GuildManager>.Instance.GetPvpHeart() <= 0)
				return false;
			if (!Singleton<PrinoNia.NetManager>.Instance.IsNetworkPlay())
			{
				LoadStage(_gameMode, _stageAsset, 0);
				return true;
			}
			CStageStartPacket packet = new CStageStartPacket();
			packet._modeType = _gameMode;
			packet._stageId = _stageAsset == null ? 0 : _stageAsset.ID;
			for (int i = 0; i < 3; i++)
			{
				KnightPlayer knight = Singleton<KnightManager>.Instance.GetGameTeamPlayer(i);
				if (knight != null)
					packet._knightCodeList.Add(knight.assetData._code);
			}
			packet._weeklyLevel = m_weeklyLevel;
			packet._vipLevel = Singleton<GuildManager>.Instance.GetVIPLevel();
			packet._directClear = m_directClearMode ? 1 : 0;
			GameAction.Send(defActionType.StageModeStart, new ActionParam(packet), true, Recv_StageModeStart);
			return true;
		}

		/// <summary>
		/// The server's answer to a start. Refused (no hearts, tickets or tries left), its message
		/// shows and nothing starts. Agreed, the weekly try and the pvp heart that the client keeps
		/// are spent (the server's own changes come as its updates) and the stage loads.
		/// </summary>
		public void Recv_StageModeStart(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult body = gameAction.GetResponseData();
			if ((int)body["resultCode"] != 0)
			{
				GameManager.Instance.SimpleError((string)body["langKey"]);
				return;
			}
			CStageStartPacket packet = gameAction.GetRequestData().GetValue<CStageStartPacket>();
			HiGuildData guild = Singleton<GuildManager>.Instance.GetData();
			if (packet._modeType == MODE_WEEKLY)
				guild.SetWeeklyCount(guild.weeklyCount - 1);
			else if (packet._modeType == MODE_PVP)
				Singleton<GuildManager>.Instance.SetHeartCount((int)eHeartType.PvpHeart, Singleton<GuildManager>.Instance.GetPvpHeart() - 1);
			LoadStage(packet._modeType, Singleton<AssetManager>.Instance.StageList.FindID(packet._stageId), (int)body["StageSeed"]);
		}

		/// <summary> The play data and the battle history start over, and the stage scene loads. </summary>
		void LoadStage(int _gameMode, AssetStageData _stageAsset, int _stageSeed)
		{
			m_gameMode = _gameMode;
			m_selectStageAsset = _stageAsset;
			m_stageSeed = _stageSeed;
			m_stageClear = false;
			m_playData.Clear();
			m_battleHistory.Clear();
			m_playData.isStartGame = true;
			GameManager.Instance.MoveScene("Stage");
		}

		/// <summary> The clan raid, which its clan command (ClanManager) has already started with the server. </summary>
		public void SetStageModeRaid()
		{
			LoadStage(MODE_CLAN_RAID, null, 0);
		}

		/// <summary> The first stage of a new player, which costs nothing. </summary>
		public void SetStageModeTutorial()
		{
			LoadStage(MODE_TUTORIAL, Singleton<AssetManager>.Instance.StageList.FindStage(1, 1), 0);
		}

		public StagePlayData GetPlayData()
		{
			return m_playData;
		}

		/// <summary>
		/// The play's result. What the client alone keeps is set here: a won undead village past
		/// the highest open one opens the next, a won weekly stage counts a clear, a pvp match
		/// moves the pvp points (BALANCE.PvpWinRewardPoint or PvpLoseRewardPoint, also kept as the match point), and a
		/// defence play's score, won or lost, is the guild's defence score (GuildManager.SetDefenseScore).
		/// A start the server agreed to goes back to it (StageModeClear, 5001) with the coins counted.
		/// </summary>
		public void SetStageResult(bool _clear)
		{
			m_stageClear = _clear;
			m_playData.isStartGame = false;
			HiGuildData guild = Singleton<GuildManager>.Instance.GetData();
			AssetStageData undead = Singleton<AssetManager>.Instance.StageList.FindID(guild.undeadStageID);
			if (_clear && m_gameMode == MODE_UNDEAD && m_selectStageAsset._stageNum > (undead == null ? 0 : undead._stageNum))
				guild.SetUndeadStageID(m_selectStageAsset.ID);
			if (_clear && m_gameMode == MODE_WEEKLY)
				guild.AddWeeklyClearCount(1);
			if (m_gameMode == MODE_PVP)
			{
				int point = _clear ? BALANCE.PvpWinRewardPoint : BALANCE.PvpLoseRewardPoint;
				guild.SetPvpPoint(guild.GetPvpPoint() + point, false);
				guild.SetPvpMatchPoint(point);
			}
			if (m_gameMode == (int)eGameMode.Defence)
				Singleton<GuildManager>.Instance.SetDefenseScore(m_playData.GetScore());
			else
				Singleton<GuildManager>.Instance.SaveGameData((long)GuildManager.SaveData.GUILD_DATA);
			if (m_stageSeed == 0)
				return;
			CStageClearPacket packet = new CStageClearPacket();
			packet._stageSeed = m_stageSeed;
			packet._isClear = _clear;
			packet._goldCount = m_playData.GetGoldCount();
			packet._starGrade = m_playData.GetStarCount();
			packet._clearScore = m_playData.GetScore();
			packet._vipLevel = Singleton<GuildManager>.Instance.GetVIPLevel();
			m_stageSeed = 0;
			GameAction.Send(defActionType.StageModeClear, new ActionParam(packet), true, PrinoNia.NetStage.Recv_SaveStageScore);
		}

		public bool GetStageResult()
		{
			return m_stageClear;
		}

		// 옵션
		public bool GetRepeatMode() { return m_repeatMode; }

		/// <summary> Repeat play needs VIP level BALANCE.VIP_LEVEL_REPEATMODE. </summary>
		public bool SetRepeatMode(bool _on)
		{
			if (_on && Singleton<GuildManager>.Instance.GetVIPLevel() < BALANCE.VIP_LEVEL_REPEATMODE)
				return false;
			m_repeatMode = _on;
			return true;
		}

		public bool GetDirectClearMode() { return m_directClearMode; }
		public void SetDirectClearMode(bool _on) { m_directClearMode = _on; }

		public int GetWorld() { return m_world; }

		public void SetWorld(int _world)
		{
			m_world = Mathf.Clamp(_world, 1, MAX.WORLD);
		}

		// 스테이지
		/// <summary> Stages in one chapter. </summary>
		public int GetMaxStage()
		{
			return MAX.STAGE_MAX;
		}

		/// <summary>
		/// The stage before the given one: the previous number of its chapter, or the last stage
		/// of the chapter before; 0 before the first stage.
		/// </summary>
		public int GetPrevStageId(int _stageId)
		{
			AssetStageData_Helper stageList = Singleton<AssetManager>.Instance.StageList;
			AssetStageData asset = stageList.FindID(_stageId);
			if (asset == null) return 0;
			AssetStageData prev = null;
			if (asset._stageNum > 1)
				prev = stageList.FindStage(asset._mapType, asset._chapterNum, asset._stageNum - 1);
			else if (asset._chapterNum > 1)
				prev = stageList.FindStage(asset._mapType, asset._chapterNum - 1, GetMaxStage());
			return prev == null ? 0 : prev.ID;
		}

		/// <summary>
		/// Attack points a team should have for a stage level: _rate percent more per level on a
		/// base of 100.
		/// </summary>
		public float GetRequireAttackPoint(int _stageLevel, int _rate)
		{
			return 100f * (1f + Mathf.Max(0, _stageLevel - 1) * _rate * 0.01f);
		}

		/// <summary> The weekly challenge's multiplier for a knight attribute (the weekly job type); 1 for the others. </summary>
		public float GetBuffAmount_Rate(int _attribute)
		{
			return (_attribute == m_weeklyJobType) ? m_weeklyLevelupRate : 1f;
		}

		/// <summary> Whether boost item _index (0..BOOST_ITEM_COUNT-1) is used in the play. </summary>
		public bool GetBoostItem(int _index)
		{
			if (_index < 0 || _index >= m_boostItem.Length) return false;
			return m_boostItem[_index];
		}

		public void SetBoostItem(int _index, bool _on)
		{
			if (_index < 0 || _index >= m_boostItem.Length) return;
			m_boostItem[_index] = _on;
		}

		public void SetBattleHistory(int _job, int _damage, float _time)
		{
			m_battleHistory.Add(new BattleHistory(_job, _damage, _time));
		}

		// 주간 도전
		public void SetWeeklyList(List<CWeeklyKnight> _weeklyList)
		{
			m_weeklyList = _weeklyList ?? new List<CWeeklyKnight>();
		}

		/// <summary> The weekly knights of today's day of the week (server time), an empty entry when none. </summary>
		public CWeeklyKnight GetTodayWeeklyData()
		{
			DateTime today = Singleton<UserManager>.Instance.GetServerTime();
			int week = (int)today.DayOfWeek;
			CWeeklyKnight data = m_weeklyList.Find(item => item.week == week);
			return data ?? new CWeeklyKnight();
		}

		public void SetWeeklyJobType(int _jobType)
		{
			m_weeklyJobType = _jobType;
		}

		/// <summary> The weekly level runs 1..GetWeeklyMaxLevel. </summary>
		public void SetWeeklyLevel(int _level)
		{
			m_weeklyLevel = Mathf.Clamp(_level, 1, GetWeeklyMaxLevel());
		}

		/// <summary> The weekly levels open with the weekly clears, MAX.WEEKLY_CLEARCOUNT at most. </summary>
		public int GetWeeklyMaxLevel()
		{
			int clear = Singleton<GuildManager>.Instance.GetData().weeklyClearCount;
			return Mathf.Clamp(clear + 1, 1, MAX.WEEKLY_CLEARCOUNT);
		}

		/// <summary> The weekly stage row for the chosen level: its level is WEEKLY_LEVEL_STEP per weekly level. </summary>
		public AssetStageData GetWeekelyStageAsset()
		{
			List<AssetStageData> list;
			Singleton<AssetManager>.Instance.StageList.FindStageList((int)MAP_TYPE.WEEKLY, m_weeklyLevel * WEEKLY_LEVEL_STEP, out list);
			if (list == null || list.Count == 0) return null;
			return list[0];
		}
	}
}
