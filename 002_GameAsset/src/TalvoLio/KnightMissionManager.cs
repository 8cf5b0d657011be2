using System;
using System.Collections.Generic;
using UnityEngine;
using DordeRex;
using GameAsset;
using PacketModel;
using PrinoNia;

namespace TalvoLio
{
	/// <summary>
	/// Progress of the knights' missions in this session: how often each kind was achieved.
	/// </summary>
	public class KnightMissionManager : Singleton<KnightMissionManager>
	{
		Dictionary<int, int> m_achieve = new Dictionary<int, int>();

		public void ClearData()
		{
			m_achieve.Clear();
		}

		public void MissionAchieve(int _missionKind, int _count)
		{
			m_achieve[_missionKind] = GetAchieve(_missionKind) + _count;
		}

		public int GetAchieve(int _missionKind)
		{
			int count;
			m_achieve.TryGetValue(_missionKind, out count);
			return count;
		}
	}
}
