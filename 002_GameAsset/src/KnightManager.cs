using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PrinoNia;
using TalvoLio;

/// <summary>
/// The user's knights (at most MAX.KNIGHTS) and the teams made of them. The knights are kept
/// in prefs through Crypto under "Data_Knight" and the teams under "Data_KnightTeam"; in
/// network play each saved knight also goes to the server (NetKnight.Send_UpdateKnight) and a
/// server load replaces the local list (LoadNetData).
/// </summary>
public class KnightManager : Singleton<KnightManager>
{
	const string PREFS_KNIGHT = "Data_Knight";
	const string PREFS_TEAM = "Data_KnightTeam";
	const string PREFS_ID = "ID_Knight";
	/// <summary> One action energy comes back every this many milliseconds. </summary>
	public const long ENERGY_CHARGE_TICK = 6L * 60 * 1000;

	/// <summary> Team settings saved beside the knights. </summary>
	public class SaveTeamData
	{
		public long mainKnightId;
		public int rideKnightCode;
		public List<long> gameTeam = new List<long>();
		public List<long> dispatchTeam = new List<long>();
		public List<int> raidJob = new List<int>();
		public List<int> defenceJob = new List<int>();
	}

	public List<KnightPlayer> ltKnightPlayer { get; private set; }
	public KnightPlayer selectPlayer;

	bool m_LoadData;
	long m_mainKnightId;
	int m_rideKnightCode;
	long[] m_gameTeam = new long[MAX.GAME_KNIGHTS];
	long[] m_dispatchTeam = new long[MAX.DISPATCH_PEOPLE];
	KnightPlayer[] m_weeklyTeam = new KnightPlayer[MAX.GAME_KNIGHTS];
	List<int> m_raidJob = new List<int>();
	List<int> m_defenceJob = new List<int>();
	List<KnightPlayer> m_tempPlayer = new List<KnightPlayer>();

	public KnightManager()
	{
		ltKnightPlayer = new List<KnightPlayer>();
		m_LoadData = false;
	}

	public int GetCount()
	{
		return ltKnightPlayer.Count;
	}

	public bool IsLoadedData()
	{
		return m_LoadData;
	}

	long GenerateId()
	{
		long id = Crypto.GetPrefsLong(PREFS_ID, 0) + 1;
		Crypto.SetPrefsLong(PREFS_ID, id);
		return id;
	}

	/// <summary>
	/// A new user starts with the first knight of the table (BALANCE.StartCharacterSlot knights),
	/// which is the main knight and alone in the game team.
	/// </summary>
	public void SetDefaultData(bool _serverUpdate)
	{
		Crypto.SetPrefsLong(PREFS_ID, 0);
		ltKnightPlayer.Clear();
		ClearTeams();
		for (int i = 0; i < BALANCE.StartCharacterSlot; ++i)
		{
			KnightData data = new KnightData();
			data.SetID(GenerateId());
			KnightPlayer player = new KnightPlayer(data);
			player.ChangeWeaponLevel(BALANCE.StartKnightWeaponLevel);
			ltKnightPlayer.Add(player);
			if (i < MAX.GAME_KNIGHTS)
				m_gameTeam[i] = player.GetID();
		}
		if (ltKnightPlayer.Count > 0)
			SetMainKnight(ltKnightPlayer[0]);
		m_LoadData = true;
		SaveLocal();
		if (_serverUpdate)
			SendAll();
	}

	void ClearTeams()
	{
		m_mainKnightId = 0;
		m_rideKnightCode = 0;
		m_gameTeam = new long[MAX.GAME_KNIGHTS];
		m_dispatchTeam = new long[MAX.DISPATCH_PEOPLE];
		m_weeklyTeam = new KnightPlayer[MAX.GAME_KNIGHTS];
		m_raidJob.Clear();
		m_defenceJob.Clear();
		selectPlayer = null;
	}

	public void ClearData()
	{
		ltKnightPlayer.Clear();
		ClearTeams();
		m_LoadData = false;
	}

	/// <summary>
	/// Reads the knights from prefs once; nothing saved yet gives the default knights.
	/// </summary>
	public void LoadData()
	{
		if (m_LoadData)
			return;
		string strKnight = Crypto.GetPrefsString(PREFS_KNIGHT, string.Empty);
		if (strKnight.Length == 0)
		{
			SetDefaultData(true);
			return;
		}
		ltKnightPlayer.Clear();
		List<SaveKnightData> ltData = LitJson.JsonMapper.ToObject<List<SaveKnightData>>(strKnight);
		foreach (SaveKnightData data in ltData)
		{
			ltKnightPlayer.Add(new KnightPlayer(new KnightData(data)));
		}
		LoadTeams();
		selectPlayer = GetMainKnight();
		m_LoadData = true;
	}

	/// <summary> The teams saved on this device (the server keeps only the knights). </summary>
	void LoadTeams()
	{
		ClearTeams();
		string strTeam = Crypto.GetPrefsString(PREFS_TEAM, string.Empty);
		if (strTeam.Length > 0)
		{
			SaveTeamData team = LitJson.JsonMapper.ToObject<SaveTeamData>(strTeam);
			m_mainKnightId = team.mainKnightId;
			m_rideKnightCode = team.rideKnightCode;
			for (int i = 0; i < team.gameTeam.Count && i < m_gameTeam.Length; ++i)
				m_gameTeam[i] = team.gameTeam[i];
			for (int i = 0; i < team.dispatchTeam.Count && i < m_dispatchTeam.Length; ++i)
				m_dispatchTeam[i] = team.dispatchTeam[i];
			m_raidJob.AddRange(team.raidJob);
			m_defenceJob.AddRange(team.defenceJob);
		}
	}

	/// <summary>
	/// Writes every knight and the teams to prefs; with a save type other than 0 in network
	/// play every knight is also sent to the server.
	/// </summary>
	public void SaveData(int _saveType)
	{
		SaveLocal();
		if (_saveType != 0)
			SendAll();
	}

	/// <summary>
	/// Saves after a change of one knight; the server gets that knight with the request type.
	/// </summary>
	public void Save_KnightData(int _reqType, int _knightCode)
	{
		SaveLocal();
		KnightPlayer player = FindCode(_knightCode);
		if (player != null && Singleton<NetManager>.Instance.IsNetworkPlay())
		{
			NetKnight.Send_UpdateKnight(_reqType, _knightCode, 0, 0L, ToJson(player), null, null);
		}
	}

	void SaveLocal()
	{
		List<SaveKnightData> ltData = new List<SaveKnightData>();
		foreach (KnightPlayer player in ltKnightPlayer)
		{
			ltData.Add(new SaveKnightData(player));
		}
		Crypto.SetPrefsString(PREFS_KNIGHT, Newtonsoft.Json.JsonConvert.SerializeObject(ltData));

		SaveTeamData team = new SaveTeamData();
		team.mainKnightId = m_mainKnightId;
		team.rideKnightCode = m_rideKnightCode;
		team.gameTeam.AddRange(m_gameTeam);
		team.dispatchTeam.AddRange(m_dispatchTeam);
		team.raidJob.AddRange(m_raidJob);
		team.defenceJob.AddRange(m_defenceJob);
		Crypto.SetPrefsString(PREFS_TEAM, Newtonsoft.Json.JsonConvert.SerializeObject(team));
	}

	void SendAll()
	{
		if (!Singleton<NetManager>.Instance.IsNetworkPlay())
			return;
		foreach (KnightPlayer player in ltKnightPlayer)
		{
			NetKnight.Send_UpdateKnight(0, (int)player.code, 0, 0L, ToJson(player), null, null);
		}
	}

	/// <summary> The knight's fields under the names the server's knight list uses. </summary>
	static string ToJson(KnightData _data)
	{
		Dictionary<string, object> fields = new Dictionary<string, object>();
		fields["Id"] = (long)_data.id;
		fields["Name"] = _data.name ?? string.Empty;
		fields["Level"] = (short)_data.level;
		fields["ActionEnergy"] = (int)_data.actionEnergy;
		fields["ActionChargeTime"] = (long)_data.actionChargeTime;
		fields["LevelGrade"] = (int)_data.levelGrade;
		fields["WeaponLevel"] = (int)_data.weaponLevel;
		fields["MissionReward"] = (bool)_data.missionReward;
		fields["EnterRaid"] = (bool)_data.enterRaid;
		fields["UpdateTime"] = (long)_data.updateTime;
		fields["equipCode1"] = (int)_data.equipCode1;
		fields["equipCode2"] = (int)_data.equipCode2;
		fields["equipCode3"] = (int)_data.equipCode3;
		fields["equipCode4"] = (int)_data.equipCode4;
		return Newtonsoft.Json.JsonConvert.SerializeObject(fields);
	}

	/// <summary>
	/// Applies the server's knight list: a full load replaces the local knights (the teams are
	/// the ones this device keeps), an update changes or adds the knights it lists. The result is
	/// saved to prefs.
	/// </summary>
	public void LoadNetData(ActionResult[] _childList, bool _fullLoad)
	{
		if (_childList == null)
			return;
		if (_fullLoad)
		{
			ltKnightPlayer.Clear();
			if (!m_LoadData)
				LoadTeams();
		}
		foreach (ActionResult child in _childList)
		{
			long id = (long)child["Id"];
			int knightCode = (int)child["Code"];
			KnightPlayer player = FindId(id);
			if (player == null)
			{
				player = new KnightPlayer(new KnightData(id, knightCode, child));
				ltKnightPlayer.Add(player);
			}
			else
			{
				player.SetData(child);
			}
			player.UpdateStatus();
			if (Crypto.GetPrefsLong(PREFS_ID, 0) < id)
				Crypto.SetPrefsLong(PREFS_ID, id);
		}
		if (GetMainKnight() == null && ltKnightPlayer.Count > 0)
			m_mainKnightId = ltKnightPlayer[0].GetID();
		// No team kept on this device: the first knights make it, as a new user's do.
		if (_fullLoad && GetGameTeamCount() == 0)
		{
			for (int i = 0; i < ltKnightPlayer.Count && i < MAX.GAME_KNIGHTS; ++i)
				m_gameTeam[i] = ltKnightPlayer[i].GetID();
		}
		if (selectPlayer == null)
			selectPlayer = GetMainKnight();
		m_LoadData = true;
		SaveLocal();
	}

	/// <summary>
	/// Adds a new knight; refused when MAX.KNIGHTS are owned or the code is owned already.
	/// </summary>
	public bool CreateKnight(KnightPlayer _player)
	{
		if (_player == null) return false;
		if (ltKnightPlayer.Count >= MAX.KNIGHTS) return false;
		if (FindCode((int)_player.code) != null) return false;
		_player.SetID(GenerateId());
		_player.UpdateStatus();
		ltKnightPlayer.Add(_player);
		SaveLocal();
		return true;
	}

	public KnightPlayer GetCreatePlayer(long _id, int _code)
	{
		return new KnightPlayer(new KnightData(_id, _code));
	}

	/// <summary>
	/// A knight shown outside the user's list (a preview); a slot of 0 or more keeps it there.
	/// </summary>
	public KnightPlayer GetCreateTempPlayer(long _id, int _code, int _slot = -1, bool _thumbnail = false)
	{
		KnightPlayer player = GetCreatePlayer(_id, _code);
		player.SetThumbnail(_thumbnail);
		if (_slot >= 0)
		{
			while (m_tempPlayer.Count <= _slot)
				m_tempPlayer.Add(null);
			m_tempPlayer[_slot] = player;
		}
		return player;
	}

	public void SetTempKnightPlayer(int _slot, int _code)
	{
		GetCreateTempPlayer(0, _code, _slot);
	}

	public KnightPlayer GetTempKnightPlayer(int _slot)
	{
		if (_slot < 0 || _slot >= m_tempPlayer.Count) return null;
		return m_tempPlayer[_slot];
	}

	public void ClearTempKnightPlayer()
	{
		m_tempPlayer.Clear();
	}

	// 검색
	public KnightPlayer Find(int _knightCode)
	{
		return FindCode(_knightCode);
	}

	public KnightPlayer FindCode(int _knightCode)
	{
		return ltKnightPlayer.Find(item => (int)item.code == _knightCode);
	}

	public KnightPlayer FindId(long _id)
	{
		return ltKnightPlayer.Find(item => (long)item.id == _id);
	}

	public int FindIndex(long _id)
	{
		return ltKnightPlayer.FindIndex(item => (long)item.id == _id);
	}

	public KnightPlayer FindJob(short _jobIndex)
	{
		return ltKnightPlayer.Find(item => item.GetJobIndex() == _jobIndex);
	}

	public KnightPlayer FindSlot(int _index)
	{
		if (_index < 0 || _index >= ltKnightPlayer.Count) return null;
		return ltKnightPlayer[_index];
	}

	// 대표 기사
	public KnightPlayer GetMainKnight()
	{
		KnightPlayer player = FindId(m_mainKnightId);
		if (player == null && ltKnightPlayer.Count > 0)
			player = ltKnightPlayer[0];
		return player;
	}

	public int GetMainKnightIndex()
	{
		KnightPlayer player = GetMainKnight();
		return player == null ? -1 : ltKnightPlayer.IndexOf(player);
	}

	public void SetMainKnight(KnightPlayer _player)
	{
		if (_player == null) return;
		m_mainKnightId = _player.GetID();
		selectPlayer = _player;
		SaveLocal();
	}

	public int GetRideKnightCode()
	{
		return m_rideKnightCode;
	}

	public void SetRideKnightCode(int _knightCode)
	{
		m_rideKnightCode = _knightCode;
		SaveLocal();
	}

	// 출전 팀
	public KnightPlayer GetGameTeamPlayer(int _slot)
	{
		if (_slot < 0 || _slot >= m_gameTeam.Length) return null;
		if (m_gameTeam[_slot] == 0) return null;
		return FindId(m_gameTeam[_slot]);
	}

	public int GetGameTeamCount()
	{
		int count = 0;
		for (int i = 0; i < m_gameTeam.Length; ++i)
		{
			if (GetGameTeamPlayer(i) != null) count++;
		}
		return count;
	}

	/// <summary> Slot of the knight in the game team, -1 when it is in none. </summary>
	public int GetGameTeamIndex(long _id)
	{
		if (_id == 0) return -1;
		return Array.IndexOf(m_gameTeam, _id);
	}

	/// <summary>
	/// Puts a knight id into a team slot (0 empties it); a knight stands in one slot only.
	/// </summary>
	public bool SetGameTeamId(int _slot, long _id)
	{
		if (_slot < 0 || _slot >= m_gameTeam.Length) return false;
		if (_id != 0)
		{
			if (FindId(_id) == null) return false;
			int oldSlot = GetGameTeamIndex(_id);
			if (oldSlot >= 0) m_gameTeam[oldSlot] = 0;
		}
		m_gameTeam[_slot] = _id;
		SaveLocal();
		return true;
	}

	public bool SetDispatchTeamId(int _slot, long _id)
	{
		if (_slot < 0 || _slot >= m_dispatchTeam.Length) return false;
		m_dispatchTeam[_slot] = _id;
		SaveLocal();
		return true;
	}

	public KnightPlayer GetWeeklyTeamPlayer(int _slot)
	{
		if (_slot < 0 || _slot >= m_weeklyTeam.Length) return null;
		return m_weeklyTeam[_slot];
	}

	public void SetWeeklyTeamPlayer(int _slot, KnightPlayer _player)
	{
		if (_slot < 0 || _slot >= m_weeklyTeam.Length) return;
		m_weeklyTeam[_slot] = _player;
	}

	public List<int> GetRaidJobIndex()
	{
		return new List<int>(m_raidJob);
	}

	public void SetRaidJobIndex(List<int> _jobList)
	{
		m_raidJob.Clear();
		m_raidJob.AddRange(_jobList);
		SaveLocal();
	}

	public List<int> GetDefenceJobIndex()
	{
		return new List<int>(m_defenceJob);
	}

	public void SetDefenceJobIndex(List<int> _jobList)
	{
		m_defenceJob.Clear();
		m_defenceJob.AddRange(_jobList);
		SaveLocal();
	}

	public KnightPlayer GetRaidPlayer(int _slot)
	{
		if (_slot < 0 || _slot >= m_raidJob.Count) return null;
		return FindJob((short)m_raidJob[_slot]);
	}

	public KnightPlayer GetDefencePlayer(int _slot)
	{
		if (_slot < 0 || _slot >= m_defenceJob.Count) return null;
		return FindJob((short)m_defenceJob[_slot]);
	}

	public KnightPlayer GetPvpPlayer(int _slot)
	{
		List<int> pvpList = Singleton<GuildManager>.Instance.GetPvpKnightList();
		if (_slot < 0 || _slot >= pvpList.Count) return null;
		return FindJob((short)pvpList[_slot]);
	}

	// 상태
	public void ChangeKnightState(KnightPlayer _player, eKnightActionType _state)
	{
		if (_player == null) return;
		_player.SetKnightAction((int)_state);
	}

	/// <summary>
	/// A tired knight (energy below BALANCE.HungryLimit) goes to eat or rest; others pick any
	/// action.
	/// </summary>
	public int RandomActionState(KnightPlayer _player)
	{
		if (_player != null && _player.GetActionEnergy() < BALANCE.HungryLimit)
		{
			return UnityEngine.Random.Range((int)eKnightActionType.EATING, (int)eKnightActionType.MAX);
		}
		return UnityEngine.Random.Range((int)eKnightActionType.WALKING, (int)eKnightActionType.MAX);
	}

	/// <summary>
	/// Gives back the action energy earned since each knight's charge time, one per
	/// ENERGY_CHARGE_TICK, up to MAX.ACTION_ENERGY.
	/// </summary>
	public void CheckEnergyTime(bool _save)
	{
		long now = Singleton<UserManager>.Instance.GetServerTimeTick();
		bool changed = false;
		foreach (KnightPlayer player in ltKnightPlayer)
		{
			if (player.GetActionEnergy() >= MAX.ACTION_ENERGY)
			{
				player.SetActionChargeTime(now, false);
				continue;
			}
			long passed = now - (long)player.actionChargeTime;
			if (passed < ENERGY_CHARGE_TICK) continue;
			int gain = (int)(passed / ENERGY_CHARGE_TICK);
			player.SetActionEnergy(player.GetActionEnergy() + gain, 0);
			player.SetActionChargeTime((long)player.actionChargeTime + gain * ENERGY_CHARGE_TICK, false);
			changed = true;
		}
		if (changed && _save)
			SaveData(1);
	}

	public int AttackPointUI(KnightPlayer _player)
	{
		if (_player == null) return 0;
		_player.UpdateStatus();
		return _player.attackUI;
	}

	/// <summary>
	/// The level grade medicine of a knight's attribute: item 10001100 + attribute; the item
	/// 100 codes below it is the piece it is combined from.
	/// </summary>
	public int GetNeedItemCodeLevelGrade(int _attribute)
	{
		return 10001100 + _attribute;
	}

	public int SortKnightAttackFunc(KnightPlayer _left, KnightPlayer _right)
	{
		return AttackPointUI(_right).CompareTo(AttackPointUI(_left));
	}

	/// <summary> Strongest first; the main knight keeps the head of the list. </summary>
	public void SortKnightList()
	{
		KnightPlayer main = GetMainKnight();
		ltKnightPlayer.Sort(SortKnightAttackFunc);
		if (main != null)
		{
			ltKnightPlayer.Remove(main);
			ltKnightPlayer.Insert(0, main);
		}
	}

	public void UpdateThumbnail(bool _on)
	{
		foreach (KnightPlayer player in ltKnightPlayer)
		{
			player.SetThumbnail(_on);
		}
	}
}
