using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PrinoNia;

namespace TalvoLio
{
	/// <summary> Kinds of house buildings (AssetBuildData._buildType). </summary>
	public enum eBuildType
	{
		NONE = 0,
		WORK = 1,
		FOOD = 2,
		REST = 3,
	}

	/// <summary> Saved record of one house building. </summary>
	public class BuildData
	{
		public int m_code;
		public int m_level;
		public int m_point;
		public int m_exp;
		public long m_chargeCount;
		public long m_chargeTime;

		public BuildData()
		{
		}

		public BuildData(int _code, int _level)
		{
			m_code = _code;
			m_level = _level;
			m_point = 0;
			m_exp = 0;
			m_chargeCount = 0;
			m_chargeTime = 0;
		}
	}

	/// <summary> A house building with its row of the build table. </summary>
	public class HiBuildData
	{
		public BuildData m_Data;
		public AssetBuildData m_Assset { get; private set; }

		public HiBuildData() : this(new BuildData())
		{
		}

		public HiBuildData(BuildData _data)
		{
			m_Data = _data;
			UpdateLocalData();
		}

		public void UpdateLocalData()
		{
			m_Assset = Singleton<AssetManager>.Instance.BuildList.FindCode(m_Data.m_code);
		}

		public int GetPoint()
		{
			return m_Data.m_point;
		}

		/// <summary> Work points a building holds: BALANCE.PointBuild_Base more per level. </summary>
		public int GetMaxPoint()
		{
			return Mathf.Min(BALANCE.ProductBuild_MAX, (BALANCE.PointBuild_Base + BALANCE.PointBuild_Add_Level) * Mathf.Max(1, m_Data.m_level) * MAX.PRODUCTPOINT);
		}
	}

	/// <summary>
	/// The house buildings: one per row of the build table, each with a level (up to
	/// MAX.BUILD_LEVEL), experience and a work point gauge. Saved to prefs through Crypto under
	/// "Data_Build"; in network play the same text goes to the server as game data entry 5.
	/// </summary>
	public class BuildManager : Singleton<BuildManager>
	{
		const string PREFS_BUILD = "Data_Build";
		public const int GAMEDATA_CODE = 5;

		public List<HiBuildData> m_ltBuildData { get; private set; }
		bool m_LoadData;

		public BuildManager()
		{
			m_ltBuildData = new List<HiBuildData>();
			m_LoadData = false;
		}

		public bool IsLoadedData()
		{
			return m_LoadData;
		}

		/// <summary> Every building of the table at level 1 with BALANCE.StartGuildBuildPoint points. </summary>
		public void SetDefaultBuild(bool _serverUpdate)
		{
			m_ltBuildData.Clear();
			AssetBuildData_Helper buildList = Singleton<AssetManager>.Instance.BuildList;
			for (int i = 0; i < buildList.GetCount(); ++i)
			{
				BuildData data = new BuildData(buildList[i]._code, 1);
				data.m_point = BALANCE.StartGuildBuildPoint;
				m_ltBuildData.Add(new HiBuildData(data));
			}
			m_LoadData = true;
			Save(_serverUpdate);
		}

		public void ClearBuildData()
		{
			m_ltBuildData.Clear();
			m_LoadData = false;
		}

		public void LoadBuildData()
		{
			if (m_LoadData)
				return;
			string strBuild = Crypto.GetPrefsString(PREFS_BUILD, string.Empty);
			if (strBuild.Length == 0)
			{
				SetDefaultBuild(true);
				return;
			}
			m_ltBuildData.Clear();
			foreach (BuildData data in LitJson.JsonMapper.ToObject<List<BuildData>>(strBuild))
			{
				m_ltBuildData.Add(new HiBuildData(data));
			}
			m_LoadData = true;
		}

		public void SaveBuildData(int _saveType)
		{
			Save(_saveType != 0);
		}

		void Save(bool _serverUpdate)
		{
			List<BuildData> ltData = new List<BuildData>();
			foreach (HiBuildData build in m_ltBuildData)
				ltData.Add(build.m_Data);
			string strBuild = Newtonsoft.Json.JsonConvert.SerializeObject(ltData);
			Crypto.SetPrefsString(PREFS_BUILD, strBuild);
			if (_serverUpdate && Singleton<NetManager>.Instance.IsNetworkPlay())
				NetUser.Send_SaveGameData(GAMEDATA_CODE, PREFS_BUILD, strBuild);
		}

		/// <summary> The server's building list (Code, Level, Point, ChargeTime). </summary>
		public void LoadNetData(bool _save, ActionResult[] _childList)
		{
			if (_childList == null)
				return;
			foreach (ActionResult child in _childList)
			{
				int buildCode = (int)child["Code"];
				HiBuildData build = FindCode(buildCode);
				if (build == null)
				{
					build = new HiBuildData(new BuildData(buildCode, 1));
					m_ltBuildData.Add(build);
				}
				if (child.IsExist("Level")) build.m_Data.m_level = (int)child["Level"];
				if (child.IsExist("Point")) build.m_Data.m_point = (int)child["Point"];
				if (child.IsExist("ChargeTime")) build.m_Data.m_chargeTime = (long)child["ChargeTime"];
			}
			m_LoadData = true;
			Save(_save);
		}

		// 검색
		public HiBuildData FindCode(int _buildCode)
		{
			return m_ltBuildData.Find(item => item.m_Data.m_code == _buildCode);
		}

		public HiBuildData FindID(int _buildId)
		{
			return m_ltBuildData.Find(item => item.m_Assset != null && item.m_Assset.ID == _buildId);
		}

		public HiBuildData FindIndex(int _index)
		{
			return m_ltBuildData.Find(item => item.m_Assset != null && item.m_Assset._index == _index);
		}

		/// <summary> The building where a knight does the action (AssetBuildData._knightAction). </summary>
		public HiBuildData FindActionType(int _actionType)
		{
			return m_ltBuildData.Find(item => item.m_Assset != null && item.m_Assset._knightAction == _actionType);
		}

		public HiBuildData FindNpcByBuildType(int _buildType)
		{
			return m_ltBuildData.Find(item => item.m_Assset != null && item.m_Assset._buildType == _buildType);
		}

		/// <summary> Index of the building of the type with the most points, -1 when none. </summary>
		public int GetIndexBiggestPoint(int _buildType)
		{
			HiBuildData best = null;
			foreach (HiBuildData build in m_ltBuildData)
			{
				if (build.m_Assset == null || build.m_Assset._buildType != _buildType) continue;
				if (best == null || build.m_Data.m_point > best.m_Data.m_point) best = build;
			}
			return best == null ? -1 : best.m_Assset._index;
		}

		// 레벨
		public int GetBuildLevel(int _index)
		{
			HiBuildData build = FindIndex(_index);
			return build == null ? 0 : build.m_Data.m_level;
		}

		public int GetBuildExp(int _index)
		{
			HiBuildData build = FindIndex(_index);
			return build == null ? 0 : build.m_Data.m_exp;
		}

		/// <summary> Experience for the next level: BALANCE.BuildExp_Unit per level. </summary>
		public int GetBuildLevelupExp(int _index)
		{
			return (int)(BALANCE.BuildExp_Unit * BALANCE.BuildExp_AddRate * Mathf.Max(1, GetBuildLevel(_index)));
		}

		public void AddBuildExp(int _index, int _exp)
		{
			HiBuildData build = FindIndex(_index);
			if (build == null || _exp <= 0) return;
			build.m_Data.m_exp += _exp;
			Save(false);
		}

		/// <summary>
		/// One level up, refused at MAX.BUILD_LEVEL; with _needExp the building must have the
		/// level-up experience (GetBuildLevelupExp), which it uses up.
		/// </summary>
		public bool SetBuildLevelup(int _index, bool _needExp, int _saveType)
		{
			HiBuildData build = FindIndex(_index);
			if (build == null || build.m_Data.m_level >= MAX.BUILD_LEVEL) return false;
			if (_needExp)
			{
				int needExp = GetBuildLevelupExp(_index);
				if (build.m_Data.m_exp < needExp) return false;
				build.m_Data.m_exp -= needExp;
			}
			else
			{
				build.m_Data.m_exp = 0;
			}
			build.m_Data.m_level++;
			Save(_saveType != 0);
			return true;
		}

		/// <summary> Work points stay at 0 or more (a new guild's buildings start above GetMaxPoint). </summary>
		public void SetBuildPoint(HiBuildData _build, int _point, int _saveType)
		{
			if (_build == null) return;
			_build.m_Data.m_point = Mathf.Max(_point, 0);
			Save(_saveType != 0);
		}
	}
}
