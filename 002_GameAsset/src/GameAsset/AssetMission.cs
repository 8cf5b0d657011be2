/*
 * Defines the mission row type and the table helper that registers and queries it. One constructor
 * of AssetMissionData zeroes every field and the other copies fourteen arguments in order.
 * AssetMissionData_Helper.RegistData builds a row and passes it to the inherited Add, keyed by ID,
 * code and index. RegistryDefaultData registers 22 missions spread over groups 1 to 7, and
 * FindGroupList filters whatever is already in m_assetDataList by group.
 */
using System.Collections.Generic;


namespace GameAsset
{
	//! @brief 미션 아이템.
	public class AssetMissionData
	{
		public int ID;
		public int	_code;
		/// <summary>
		/// This is declared short, so an index above 32767 does not fit; the default rows use 0 to
		/// 21.
		/// </summary>
		public short _index;
		public int _type;
		public string _name;
		public int _level;
		public int _group;
		public int _missionId;
		public int _assetCode;
		public int _archiveCount;
		public int _rewardPoint;
		public int _rewardType;
		public int _rewardCode;
		public int _rewardValue;

		/// <summary>
		/// Every number starts at 0, and _name is set to an empty string rather than left null.
		/// </summary>
		public AssetMissionData()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_type = 0;
			_name = string.Empty;
			_level = 0;
			_group = 0;
			_missionId = 0;
			_assetCode = 0;
			_archiveCount = 0;
			_rewardPoint = 0; ;
			_rewardType = 0;
			_rewardCode = 0;
			_rewardValue = 0;


		}

		public AssetMissionData( int ID,
					int _code,
					short _index,
					int _type,
					string _name,
					int _level,
					int _group,
					int _missionId,
					int _assetCode,
					int _archiveCount,
					int _rewardPoint,
					int _rewardType,
					int _rewardCode,
					int _rewardValue)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._type = _type;
			this._name = _name;
			this._level = _level;
			this._group = _group;
			this._missionId = _missionId;
			this._assetCode = _assetCode;
			this._archiveCount = _archiveCount;
			this._rewardPoint = _rewardPoint;
			this._rewardType = _rewardType;
			this._rewardCode = _rewardCode;
			this._rewardValue = _rewardValue;

		}

		~AssetMissionData()
		{
		}
	}


	public class AssetMissionData_Helper : AssetHelper<AssetMissionData>
	{
		public AssetMissionData_Helper()
		{
		}

		/// <summary>
		/// _index is short here as well, so an int variable needs a cast. Constant literals in
		/// range, like those below, convert implicitly. The method returns the result of Add for
		/// this row.
		/// </summary>
		public bool RegistData (
					int ID,
					int _code,
					short _index,
					int _type,
					string _name,
					int _level,
					int _group,
					int _missionId,
					int _assetCode,
					int _archiveCount,
					int _rewardPoint,
					int _rewardType,
					int _rewardCode,
					int _rewardValue )
		{
			AssetMissionData data = new AssetMissionData ( ID,
				_code,
				_index,
				_type,
				_name,
				_level,
				_group,
				_missionId,
				_assetCode,
				_archiveCount,
				_rewardPoint,
				_rewardType,
				_rewardCode,
				_rewardValue);
			return Add (ID, _code, _index, data);
		}

		/// <summary>
		/// Each row follows the pattern ID n, code 600000000 plus n, index n minus 1. Asset code is
		/// 0, archive count 1, reward point 100, reward type 1 and reward code 0 in every row. Only
		/// type, name, level, group, mission ID and reward value differ.
		/// </summary>
		public override void RegistryDefaultData()
		{
			RegistData(1, 600000001, 0, 1, "침대 Point 획득.", 1, 1, 111, 0,1,100,1,0,100);
			RegistData(2, 600000002, 1, 1, "소파 Point 획득.", 1, 1, 112, 0,1, 100, 1, 0, 100);
			RegistData(3, 600000003, 2, 1, "책상 Point 획득.", 1, 1, 113, 0,1, 100, 1, 0, 100);
			RegistData(4, 600000004, 3, 1, "벽난로 Point 획득.", 1, 1, 114, 0,1, 100, 1, 0, 100);
			RegistData(5, 600000005, 4, 1, "상자 이용횟수.", 1, 1, 105, 0,1,100,1,0,100);

			RegistData(6, 600000006, 5, 0, "기사 레벨업.(조리대 이용)", 1, 2, 201, 0,1,100,1,0,1000);
			RegistData(7, 600000007, 6, 0, "기사 장비업.(제작대 이용)", 1, 2, 202, 0,1,100,1,0,1000);

			RegistData(8, 600000008, 7, 1, "채굴장 이용 횟수", 1, 3, 301, 0,1,100,1,0,500);
			RegistData(9, 600000009, 8, 1, "나무숲 이용 횟수", 1, 3, 302, 0,1,100,1,0,500);
			RegistData(10, 600000010, 9, 1, "낚시터 이용 횟수", 1, 3, 303, 0,1,100,1,0,500);
			RegistData(11, 600000011, 10, 1, "텃밭 이용 횟수", 1, 3, 304, 0,1,100,1,0,500);

			RegistData(12, 600000012, 11, 1, "모험 참여 횟수.", 1, 4, 401, 0,1,100,1,0,500);
			RegistData(13, 600000013, 12, 0, "던전 참여 횟수.", 1, 4, 402, 0,1,100,1,0,500);
			RegistData(14, 600000014, 13, 0, "Pvp 참여 횟수.", 1, 4, 403, 0,1,100,1,0,500);

			RegistData(15, 600000015, 14, 2, "모험 클리어 횟수.", 1, 5, 501, 0,1,100,1,0,1000);
			RegistData(16, 600000016, 15, 2, "던전 클리어 횟수.", 1, 5, 502, 0,1,100,1,0,1000);
			RegistData(17, 600000017, 16, 2, "Pvp 클리어 횟수.", 1, 5, 503, 0,1,100,1,0,1000);

			RegistData(18, 600000018, 17, 2, "생산재료 아이템 얻기.", 1, 6, 601, 0,1,100,1,0,100);
			RegistData(19, 600000019, 18, 2, "장착 아이템 얻기.", 1, 6, 602, 0,1,100,1,0,100);
			RegistData(20, 600000020, 19, 2, "펫 아이템 얻기.", 1, 6, 603, 0,1,100,1,0,100);

			// The two group 7 rows are the only ones registered with level 0.
			RegistData(21, 600000021, 20, 2, "길드 레벨업.", 0, 7, 701, 0,1,100,1,0,100);
			RegistData(22, 600000022, 21, 2, "길드 스킬 레벨업.", 0, 7, 702, 0,1,100,1,0,100);


		}

		/// <summary>
		/// This returns a new list from List.FindAll, which is empty when no row has that group.
		/// With the default data, group 3 gives IDs 8 to 11 and group 2 gives IDs 6 and 7.
		/// </summary>
		public void FindGroupList( int group, out List<AssetMissionData> outList )
		{
			outList = m_assetDataList.FindAll(item => item._group == group);
		}
	}
}
