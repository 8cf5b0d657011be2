using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PrinoNia;

namespace TalvoLio
{
	/// <summary> Which knights a user search brings back. </summary>
	public enum eFriendKnightData
	{
		None = 0,
		All = 1,
	}

	/// <summary> The opponent of a pvp match: the user found and the knights that fight for it. </summary>
	public class PvpEnemyKnight
	{
		public BaseFriendData m_FriendData { get; private set; }
		List<KnightPlayer> m_playerList = new List<KnightPlayer>();

		public PvpEnemyKnight()
		{
			m_FriendData = new BaseFriendData();
		}

		public void SetFriendData(BaseFriendData _data)
		{
			m_FriendData = _data ?? new BaseFriendData();
		}

		public void Clear()
		{
			m_FriendData = new BaseFriendData();
			m_playerList.Clear();
		}

		public int GetCount()
		{
			return m_playerList.Count;
		}

		public void AddPlayer(KnightPlayer _player)
		{
			m_playerList.Add(_player);
		}

		public KnightPlayer GetPvpPlayer(int _index)
		{
			if (_index < 0 || _index >= m_playerList.Count) return null;
			return m_playerList[_index];
		}

		public List<KnightPlayer> GetPvpPlayerList()
		{
			return new List<KnightPlayer>(m_playerList);
		}
	}

	/// <summary>
	/// Pvp (league) play: the opponent, the pvp hearts that a match costs, the damage rate that
	/// evens out the two teams, and the league the user reached. The league is saved to prefs
	/// through Crypto under "Data_Pvp".
	/// </summary>
	public class PvpManager : Singleton<PvpManager>
	{
		const string PREFS_PVP = "Data_Pvp";

		public PvpEnemyKnight enemyKnight { get; private set; }
		float m_damageRate;
		int m_league;
		object m_uiScript;
		bool m_LoadData;

		public PvpManager()
		{
			enemyKnight = new PvpEnemyKnight();
			m_damageRate = 1f;
			m_league = 1;
		}

		public void SetDefaultData(bool _serverUpdate)
		{
			enemyKnight.Clear();
			m_damageRate = 1f;
			m_league = BALANCE.GetPvpLeague(Singleton<GuildManager>.Instance.GetData().GetPvpPoint());
			m_LoadData = true;
			Crypto.SetPrefsInt(PREFS_PVP, m_league);
		}

		public void LoadData()
		{
			if (m_LoadData)
				return;
			m_league = Crypto.GetPrefsInt(PREFS_PVP, 1);
			m_LoadData = true;
		}

		public void SetUIScript(object _script)
		{
			m_uiScript = _script;
		}

		/// <summary> Pvp matches the hearts still allow. </summary>
		public int GetCountPvp()
		{
			return Singleton<GuildManager>.Instance.GetPvpHeart();
		}

		public float GetPvpDamageRate()
		{
			return m_damageRate;
		}

		public void ChangePvpDamageRate(float _change)
		{
			m_damageRate = Mathf.Max(0.1f, m_damageRate + _change);
		}

		/// <summary>
		/// The damage rate evens the teams: the opponent's attack over the user's (the given
		/// attack), within 0.5 .. 2.
		/// </summary>
		public void SetPvpDamageRate(int _myAttack)
		{
			int enemyAttack = 0;
			for (int i = 0; i < enemyKnight.GetCount(); ++i)
				enemyAttack += Singleton<KnightManager>.Instance.AttackPointUI(enemyKnight.GetPvpPlayer(i));
			if (_myAttack <= 0 || enemyAttack <= 0)
			{
				m_damageRate = 1f;
				return;
			}
			float teamAttack = enemyAttack / (float)Mathf.Max(1, enemyKnight.GetCount());
			m_damageRate = Mathf.Clamp(teamAttack / _myAttack, 0.5f, 2f);
		}

		/// <summary>
		/// An opponent of _count random knights of the table at the level of the user's main knight.
		/// </summary>
		public void NewRandomTeamEnemy(int _count)
		{
			enemyKnight.Clear();
			AssetKnightData_Helper knightList = Singleton<AssetManager>.Instance.KnightList;
			if (knightList.GetCount() == 0) return;
			KnightPlayer main = Singleton<KnightManager>.Instance.GetMainKnight();
			short level = main != null ? (short)main.level : (short)1;
			for (int i = 0; i < _count; ++i)
			{
				AssetKnightData asset = knightList[UnityEngine.Random.Range(0, knightList.GetCount())];
				KnightPlayer player = new KnightPlayer(SceneControlType.Enemy, i + 1, asset._code, string.Empty, level);
				enemyKnight.AddPlayer(player);
			}
		}

		/// <summary> A new opponent (the search of the pvp screen), drawn on the screen. </summary>
		public void RefreshPvpUser()
		{
			NewRandomTeamEnemy(3);
			((UIStage_Pvp)m_uiScript).RefreshEnemyUI();
		}

		/// <summary> Looks the opponent up by user id (the FindUserInfo request). </summary>
		public void Send_FindUserId(int _userId, eFriendKnightData _knightData)
		{
			ActionParam param = new ActionParam();
			param["friendUserId"] = _userId;
			param["friendNickName"] = string.Empty;
			param["RequestType"] = (int)eSearchType.ID;
			param["KnightDataType"] = (int)_knightData;
			GameAction.Send(defActionType.FindUserInfo, param, true, Recv_FindUserId);
		}

		public void Recv_FindUserId(eNetReceiveType type, GameAction gameAction)
		{
			ActionResult response = gameAction.GetResponseData();
			if ((int)response["resultCode"] != 0) return;
			BaseFriendData data = new BaseFriendData();
			data.userId = (int)response["UserId"];
			data.strNickName = (string)response["NickName"];
			data.iconIndex = (int)response["IconIndex"];
			data.guildLevel = (int)response["GuildLevel"];
			data.ClanName = (string)response["ClanName"];
			data.pvpPoint = (int)response["PvpPoint"];
			data.loginDate = (long)response["LoginDate"];
			data.knightJobType = (int)response["KnightJobType"];
			data.knightLevel = (int)response["KnightLevel"];
			data.vipPoint = (int)response["VipPoint"];
			enemyKnight.SetFriendData(data);
		}

		/// <summary>
		/// Notes a league reached; a higher league than the last one noted shows the league-up
		/// message and is saved.
		/// </summary>
		public bool LeagueUpMessage(int _league)
		{
			if (_league <= m_league)
				return false;
			m_league = _league;
			Crypto.SetPrefsInt(PREFS_PVP, m_league);
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, string.Format(Localization.Get("pvp_leagueUp"), _league));
			return true;
		}
	}
}
