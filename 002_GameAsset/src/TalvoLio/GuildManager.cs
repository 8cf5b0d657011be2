using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using PrinoNia;

namespace TalvoLio
{
	/// <summary>
	/// Money kinds, numbered as the reward types that carry them (RewardManager.IsValidData).
	/// </summary>
	public enum eMoneyType
	{
		NONE = 0,
		GOLD = 1,
		CASH = 2,
		COIN = 3,
		REDCUBE = 4,
		DIAMOND = 5,
		CLOVER = 6,
		CAFE = 7,
	}

	/// <summary>
	/// The user's guild: level, money, hearts, chapter progress and the other counters of
	/// HiGuildData. Saved to prefs through Crypto under "Data_Guild"; in network play the same
	/// text goes to the server as game data entry 1 (NetUser.Send_SaveGameData), and a login
	/// brings it back into prefs before LoadData reads it.
	/// </summary>
	public class GuildManager : Singleton<GuildManager>
	{
		public enum SaveData
		{
			NONE = 0,
			GUILD_DATA = 1,
			ALL = 100,
		}

		public const string PREFS_GUILD = "Data_Guild";
		public const int GAMEDATA_CODE = 1;

		HiGuildData m_GuildData;
		bool m_LoadData;

		public GuildManager()
		{
			m_GuildData = null;
			m_LoadData = false;
		}

		public HiGuildData GetData()
		{
			if (m_GuildData == null)
				m_GuildData = new HiGuildData();
			return m_GuildData;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		/// <summary> A new guild: level 1, BALANCE's start gold and cash, full hearts. </summary>
		public void SetDefaultData(bool _serverUpdate)
		{
			m_GuildData = new HiGuildData();
			m_GuildData.SetGold(BALANCE.StartGuildGold);
			m_GuildData.SetCash(BALANCE.StartGuildCash);
			m_GuildData.SetTodayLoginTimeTick(Singleton<UserManager>.Instance.GetServerTimeTick());
			m_LoadData = true;
			Save(_serverUpdate);
		}

		public void ClearData()
		{
			m_GuildData = null;
			m_LoadData = false;
		}

		/// <summary> Reads prefs once; nothing saved yet gives a new guild. </summary>
		public void LoadData()
		{
			if (m_LoadData)
				return;
			string strGuild = Crypto.GetPrefsString(PREFS_GUILD, string.Empty);
			if (strGuild.Length == 0)
			{
				SetDefaultData(true);
				return;
			}
			SaveGuildData data = LitJson.JsonMapper.ToObject<SaveGuildData>(strGuild);
			m_GuildData = new HiGuildData(data);
			m_LoadData = true;
			UpdateHeartData();
		}

		/// <summary>
		/// Writes the guild to prefs; any save type other than NONE also goes to the server in
		/// network play.
		/// </summary>
		public void SaveGameData(long _saveType = (long)SaveData.ALL)
		{
			Save(_saveType != (long)SaveData.NONE);
		}

		void Save(bool _serverUpdate)
		{
			string strGuild = Newtonsoft.Json.JsonConvert.SerializeObject(new SaveGuildData(GetData()));
			Crypto.SetPrefsString(PREFS_GUILD, strGuild);
			if (_serverUpdate && Singleton<NetManager>.Instance.IsNetworkPlay())
			{
				NetUser.Send_SaveGameData(GAMEDATA_CODE, PREFS_GUILD, strGuild);
			}
		}

		void SaveIf(int _saveType)
		{
			if (_saveType != (int)SaveData.NONE)
				SaveGameData(_saveType);
		}

		/// <summary>
		/// The guild block of a server load: level, exp and the money, over the rest of the
		/// guild that the load of the game data put into prefs.
		/// </summary>
		public void LoadNetData(ActionResult _body)
		{
			LoadData();
			HiGuildData data = GetData();
			if (_body.IsExist("Level")) data.SetLevel((int)_body["Level"]);
			if (_body.IsExist("Exp")) data.SetExp((int)_body["Exp"]);
			if (_body.IsExist("Gold")) data.SetGold((int)_body["Gold"]);
			if (_body.IsExist("Cash")) data.SetCash((int)_body["Cash"]);
			if (_body.IsExist("Coin")) data.SetCoin((int)_body["Coin"]);
			if (_body.IsExist("RedCube")) data.SetRedCube((int)_body["RedCube"]);
			if (_body.IsExist("Diamond")) data.SetDiamond((int)_body["Diamond"]);
			m_LoadData = true;
			Save(false);
		}

		// 레벨
		public int GetLevel()
		{
			return GetData().level;
		}

		public void SetLevel(int _level, int _saveType)
		{
			GetData().SetLevel(Mathf.Clamp(_level, 1, MAX.GUILD_LEVEL));
			SaveIf(_saveType);
		}

		public int GetVIPLevel()
		{
			return GetData().GetVIPLevel();
		}

		// 재화
		public int GetGold() { return GetData().gold; }
		public int GetCash() { return GetData().cash; }
		public int GetCoin() { return GetData().coin; }
		public int GetRedCube() { return GetData().redCube; }
		public int GetDiamond() { return GetData().diamond; }
		public int GetClover() { return GetData().clover; }

		public void SetGold(int _gold, int _saveType) { GetData().SetGold(_gold); SaveIf(_saveType); }
		public void SetCash(int _cash, int _saveType) { GetData().SetCash(_cash); SaveIf(_saveType); }
		public void SetCoin(int _coin, int _saveType) { GetData().SetCoin(_coin); SaveIf(_saveType); }
		public void SetRedCube(int _redCube, int _saveType) { GetData().SetRedCube(_redCube); SaveIf(_saveType); }
		public void SetDiamond(int _diamond, int _saveType) { GetData().SetDiamond(_diamond); SaveIf(_saveType); }
		public void SetClover(int _clover, int _saveType) { GetData().SetClover(_clover); SaveIf(_saveType); }

		/// <summary> The balance of a money kind (eMoneyType numbering); other kinds hold 0. </summary>
		public int GetMoney(int _moneyType)
		{
			switch (_moneyType)
			{
				case (int)eMoneyType.GOLD: return GetGold();
				case (int)eMoneyType.CASH: return GetCash();
				case (int)eMoneyType.COIN: return GetCoin();
				case (int)eMoneyType.REDCUBE: return GetRedCube();
				case (int)eMoneyType.DIAMOND: return GetDiamond();
				case (int)eMoneyType.CLOVER: return GetClover();
			}
			return 0;
		}

		/// <summary>
		/// True when the balance can take the change: a spend (negative amount) needs at least as
		/// much money; an unknown kind is refused.
		/// </summary>
		public bool IsCheckMoney(int _moneyType, int _amount)
		{
			if (_moneyType < (int)eMoneyType.GOLD || _moneyType > (int)eMoneyType.CLOVER)
				return false;
			return (long)GetMoney(_moneyType) + _amount >= 0;
		}

		public bool ValidGold(int _amount) { return IsCheckMoney((int)eMoneyType.GOLD, _amount); }
		public bool ValidCash(int _amount) { return IsCheckMoney((int)eMoneyType.CASH, _amount); }
		public bool ValidCoin(int _amount) { return IsCheckMoney((int)eMoneyType.COIN, _amount); }

		/// <summary>
		/// Adds (or with a negative count takes) money. A spend larger than the balance is refused
		/// and changes nothing; a gain stops at the kind's cap (MAX).
		/// </summary>
		public bool ChargeMoney(int _moneyType, int _count, bool _showUI, int _saveType)
		{
			if (!IsCheckMoney(_moneyType, _count))
				return false;
			HiGuildData data = GetData();
			switch (_moneyType)
			{
				case (int)eMoneyType.GOLD: data.AddGold(_count); break;
				case (int)eMoneyType.CASH: data.AddCash(_count); break;
				case (int)eMoneyType.COIN: data.AddCoin(_count); break;
				case (int)eMoneyType.REDCUBE: data.AddRedCube(_count); break;
				case (int)eMoneyType.DIAMOND: data.AddDiamond(_count); break;
				case (int)eMoneyType.CLOVER: data.AddClover(_count); break;
			}
			SaveIf(_saveType);
			return true;
		}

		// 파라미터
		public int GetParam(int _index)
		{
			List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> list = GetData().paramList;
			if (_index < 0 || _index >= list.Count) return 0;
			return list[_index];
		}

		public int GetParam(GameAsset.eGuildParamType _param)
		{
			return GetParam((int)_param);
		}

		public bool SetParam(int _index, int _value, int _saveType = (int)SaveData.GUILD_DATA)
		{
			if (!GetData().SetParam(_index, _value)) return false;
			SaveIf(_saveType);
			return true;
		}

		// 하트
		public int GetHeartCount(int _type)
		{
			UpdateHeartData();
			HiHeartData heart = GetData().GetHeartData(_type);
			return heart == null ? 0 : (int)heart.count;
		}

		public int GetPvpHeart()
		{
			return GetHeartCount((int)eHeartType.PvpHeart);
		}

		public void SetHeartCount(int _type, int _count)
		{
			GetData().SetHeartCount(_type, _count);
			Save(false);
		}

		/// <summary> Every kind of heart full; a save type other than 0 also saves to the server. </summary>
		public void SetHeartAllMax(int _saveType)
		{
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			foreach (HiHeartData heart in GetData().heartList)
			{
				heart.SetHeart(GetData().GetMaxHeart(heart.type));
				heart.SetChargeTime(now, false);
			}
			Save(_saveType != 0);
		}

		public void SetFullPvpHeart(bool _save)
		{
			HiHeartData heart = GetData().GetHeartData((int)eHeartType.PvpHeart);
			heart.SetHeart(GetData().GetMaxHeart((int)eHeartType.PvpHeart));
			heart.SetChargeTime(Singleton<UserManager>.Instance.GetServerTimeTick(), false);
			Save(_save);
		}

		/// <summary> Bonus stage hearts may go past the maximum (up to MAX.LIMIT_STAGE_HEART). </summary>
		public void BonusStageHeart(int _count)
		{
			HiHeartData heart = GetData().GetHeartData((int)eHeartType.StageHeart);
			heart.SetHeart((int)heart.count + _count);
			Save(false);
		}

		/// <summary> Charges every kind of heart up to the time now. </summary>
		public void UpdateHeartData()
		{
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			bool changed = false;
			foreach (HiHeartData heart in GetData().heartList)
			{
				changed |= heart.Charge(now, GetData().GetMaxHeart(heart.type));
			}
			if (changed && m_LoadData)
				Save(false);
		}

		/// <summary> "mm:ss" to the next heart, empty when the hearts are full. </summary>
		public string GetHeartRemainTimeString(int _type)
		{
			UpdateHeartData();
			HiHeartData heart = GetData().GetHeartData(_type);
			if (heart == null) return string.Empty;
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			long remain = heart.GetRemainTick(now, GetData().GetMaxHeart(_type));
			if (remain <= 0) return string.Empty;
			TimeSpan span = TimeSpan.FromMilliseconds(remain);
			return string.Format("{0:00}:{1:00}", (int)span.TotalMinutes, span.Seconds);
		}

		// 챕터
		public int GetChapterClearCount(int _chapterNum) { return GetData().GetChapterClearCount(_chapterNum); }
		public int GetChapterRewardType(int _chapterNum) { return GetData().GetChapterRewardType(_chapterNum); }

		public bool SetChapterClearCount(int _chapterNum, int _count, bool _save)
		{
			bool result = GetData().SetChapterClearCount(_chapterNum, _count);
			if (result) Save(_save);
			return result;
		}

		public bool AddChapterClearCount(int _chapterNum, bool _save)
		{
			bool result = GetData().AddChapterClearCount(_chapterNum);
			if (result) Save(_save);
			return result;
		}

		public bool SetChapterRewardType(int _chapterNum, int _type, bool _save)
		{
			bool result = GetData().SetChapterRewardType(_chapterNum, _type);
			if (result) Save(_save);
			return result;
		}

		// PvP
		public List<int> GetPvpKnightList()
		{
			return new List<int>(GetData().pvpKnightList);
		}

		public void SetPvpKnightList(List<short> _jobList)
		{
			GetData().pvpKnightList.Clear();
			foreach (short job in _jobList)
				GetData().pvpKnightList.Add(job);
			Save(true);
		}

		/// <summary>
		/// What clearing a stage gives: its clear gold, and its reward item (a guild item) when it
		/// has one. Empty for an unknown stage.
		/// </summary>
		public bool GetStageReward(int _stageId, out List<PacketModel.CRewardData> _rewardList)
		{
			_rewardList = new List<PacketModel.CRewardData>();
			GameAsset.AssetStageData stage = Singleton<GameAsset.AssetManager>.Instance.StageList.FindID(_stageId);
			if (stage == null) return false;
			if (stage._clearGold > 0)
			{
				PacketModel.CRewardData gold = new PacketModel.CRewardData();
				gold.type = (int)eMoneyType.GOLD;
				gold.count = stage._clearGold;
				_rewardList.Add(gold);
			}
			if (stage._rewardCode > 0)
			{
				PacketModel.CRewardData item = new PacketModel.CRewardData();
				item.type = GuildItemManager.REWARD_TYPE_ITEM;
				item.assetCode = stage._rewardCode;
				item.count = 1;
				_rewardList.Add(item);
			}
			return true;
		}

		// 기타
		public long GetExploreTime() { return GetData().GetExploreTime(); }
		public int GetClanID() { return GetData().clanID; }
		public string GetRecommendName() { return GetData().recommendName; }
		public int GetRaidRechargeCount() { return GetData().raidRechargeCount; }

		/// <summary>
		/// A defence play's score becomes the defence score (the server's defence ranking, 2013, ranks the saved
		/// guilds by it) and, when higher, the best one; the guild is saved.
		/// </summary>
		public void SetDefenseScore(int _score)
		{
			GetData().SetDefenseScore(_score);
			if (_score > GetData().defenseBestScore)
				GetData().SetDefenseBestScore(_score);
			Save(true);
		}

		public void SetRecommendName(string _name, bool _save)
		{
			GetData().SetRecommendName(_name);
			Save(_save);
		}

		public void SetRaidRechargeCount(int _count)
		{
			GetData().Set_RaidRechargeCount(_count);
			Save(false);
		}

		/// <summary> Quest points: the daily quests cleared today. </summary>
		public int GetQuestClearPoint()
		{
			return GetData().GetQuestClearCount();
		}

		public void AddDispatchClearCount(int _count, bool _save)
		{
			GetData().SetQuestClearCount(GetData().GetQuestClearCount() + _count);
			Save(_save);
		}

		public bool SetHouseEventObj(int _objType, bool _on, bool _save)
		{
			bool result = GetData().SetHouseEventObj(_objType, _on);
			if (result) Save(_save);
			return result;
		}

		public void SetFullHouseObj(bool _save)
		{
			for (int i = 0; i < MAX.HOUSE_EVENT_OBJECT; ++i)
				GetData().SetHouseEventObj(i, true);
			Save(_save);
		}

		/// <summary>
		/// Once the house event time has passed, one missing event object comes back and the next
		/// time is set an hour on.
		/// </summary>
		public void OnCreateHouseEventObject()
		{
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			if ((long)GetData().houseEventTime > now) return;
			for (int i = 0; i < MAX.HOUSE_EVENT_OBJECT; ++i)
			{
				if (GetData().GetHouseEventObj(i) == 0)
				{
					GetData().SetHouseEventObj(i, true);
					break;
				}
			}
			GetData().houseEventTime = now + 60L * 60 * 1000;
			Save(false);
		}

		// 일일 초기화
		public void SetTodayLoginTime(long _tick, bool _save)
		{
			GetData().SetTodayLoginTimeTick(_tick);
			Save(_save);
		}

		/// <summary>
		/// The first login of a day resets the daily counters: quests, daily hearts, defence tries,
		/// ad rewards and raid recharges.
		/// </summary>
		public void OnTodayFirstLogin()
		{
			HiGuildData data = GetData();
			data.SetQuestClearCount(0);
			data.dailyStageHeart = MAX.DAILY_STAGE_HEART;
			data.SetDefenseCount(2);
			data.SetAD_GemReward(0);
			data.SetAD_BreadReward(0);
			data.Set_RaidRechargeCount(0);
			HiHeartData eventHeart = data.GetHeartData((int)eHeartType.EventHeart);
			eventHeart.SetHeart(data.GetMaxHeart((int)eHeartType.EventHeart));
			Save(false);
		}

		/// <summary> Runs the daily reset when the last login was on another (server) day. </summary>
		public void TodayFirstLoginCheck()
		{
			long now = Singleton<UserManager>.Instance.GetServerTimeTick();
			DateTime today = NetTimeUtil.TimeFromTimestamp(now).Date;
			DateTime lastDay = NetTimeUtil.TimeFromTimestamp((long)GetData().todayLoginTime).Date;
			if (lastDay != today)
			{
				OnTodayFirstLogin();
			}
			SetTodayLoginTime(now, false);
		}
	}
}
