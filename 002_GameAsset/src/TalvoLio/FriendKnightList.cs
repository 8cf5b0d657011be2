/*
 * Keeps one friend's knight roster as two lists: FriendKnightData records and the KnightPlayer
 * objects built from them, capped by m_MaxCount. Both lists grow only through AddKnight, which
 * NewKnight, NewRandomKnight and SetKnight all call in the end. DelKnight removes the matching
 * entries from both lists. Random rosters draw knight and equipment codes from the AssetManager
 * tables.
 */
using UnityEngine;

using GameAsset;

namespace TalvoLio
{
	public class FriendKnightList
	{
		public FriendKnightList(int _userId, int _maxCount)
		{
			m_UserId = _userId;
			m_MaxCount = _maxCount;
			m_knightList = new BetterList<FriendKnightData>();
			m_playerList = new BetterList<KnightPlayer>();
		}
		
		public	int	m_UserId{get; private set;}
		/// <summary>
		/// This cap limits AddKnight and NewKnight and sets how many knights NewRandomAll
		/// generates.
		/// </summary>
		private	int	m_MaxCount{get; set;}
		
		public	BetterList<FriendKnightData>	m_knightList{get; private set;}
		public	BetterList<KnightPlayer>		m_playerList{get; private set;}
		
		/// <summary>
		/// Also zeroes the user id and the cap, so AddKnight then rejects every knight until SetMax
		/// is called. ClearKnight keeps both values.
		/// </summary>
		public void	Clear()
		{
			m_UserId = 0;
			m_MaxCount = 0;
			
			m_knightList.Clear();
			m_playerList.Clear();
		}	
		
		public	void ClearKnight()
		{
			m_knightList.Clear();
			m_playerList.Clear();
		}
		
		public	int	GetCount()
		{
			return m_knightList.size;
		}
		public	int	GetUserId()
		{
			return m_UserId;
		}	
				
		public	int	GetMax()
		{
			return m_MaxCount;
		}
		
		public	void	SetMax(int _max)
		{
			m_MaxCount = _max;
		}

		public	FriendKnightData	GetData(int _index)
		{
			if ( _index < 0 ||  _index >= m_knightList.size )
				return null;
			return m_knightList[_index];
		}
		
		/// <summary>
		/// Returns null for an index outside the knight-data list; otherwise it reads m_playerList
		/// at that index, whose order follows the sort in AddKnight.
		/// </summary>
		public	KnightPlayer	GetPlayer(int _index)
		{
			if ( _index < 0 ||  _index >= m_knightList.size )
				return null;			
			return m_playerList[_index];
		}

		
		public	FriendKnightData	Find(long _knightId)
		{
			for ( int i = 0; i < m_knightList.size; i++)
			{
				if ( m_knightList[i].knightId == _knightId )
				{
					return m_knightList[i];
				}
			}
			return null;
		}
		
		public	KnightPlayer	FindPlayer(long _knightId)
		{
			for ( int i = 0; i < m_playerList.size; i++)
			{
				if ( m_playerList[i].id == _knightId )
				{
					return m_playerList[i];
				}
			}
			return null;
		}		
		
		
		/// <summary>
		/// Rejects the knight when the roster is full or when a knight with the same knightId is
		/// already present.
		/// </summary>
		public	bool	AddKnight(FriendKnightData pData)
		{
			if ( m_knightList.size >= m_MaxCount )
				return false;
			if ( Find(pData.knightId) != null )
				return false;
			
			m_knightList.Add( pData );
	
			KnightPlayer NewPlayer = new KnightPlayer(
				/* _id        */ 	(int)eMY_KNIGHT.MAIN,
				/* _userId    */ 	pData.knightId,
				/* _code      */ 	pData.knightCode,
				/* _title     */ 	string.Empty,
				/* _actLevel  */ 	(short)pData.knightLevel );
			
			
			// An equip code of 0 leaves its slot empty. An upgrade is applied only when it is
			// above 0 and the slot was actually created.
			if ( pData.equipCode1 != 0 )
			{
				NewPlayer.myEquip.NewEquipItem(0, (int)eSLOT_TYPE.HAIR, pData.equipCode1, false);
				if ( pData.equipUpgrade1 > 0 )
				{
					HiEquipItemData	item_slot =	NewPlayer.myEquip.GetItemSlot((int)eSLOT_TYPE.HAIR);
					if ( item_slot != null )
						item_slot.Data.SetUpgrade(pData.equipUpgrade1);
				}
			}
			
			if ( pData.equipCode2 != 0 )
			{
				NewPlayer.myEquip.NewEquipItem(0, (int)eSLOT_TYPE.BODY, pData.equipCode2, false);
				if ( pData.equipUpgrade2 > 0 )
				{
					HiEquipItemData	item_slot =	NewPlayer.myEquip.GetItemSlot((int)eSLOT_TYPE.BODY);
					if ( item_slot != null )
						item_slot.Data.SetUpgrade(pData.equipUpgrade2);					
				}
			}
			
			if ( pData.equipCode3 != 0 )
			{
				NewPlayer.myEquip.NewEquipItem(0, (int)eSLOT_TYPE.ACCESSORY, pData.equipCode3, false);
				if ( pData.equipUpgrade3 > 0 )
				{
					HiEquipItemData	item_slot =	NewPlayer.myEquip.GetItemSlot((int)eSLOT_TYPE.ACCESSORY);
					if ( item_slot != null )
						item_slot.Data.SetUpgrade(pData.equipUpgrade3);					
				}
			}
			
			if ( pData.equipCode4 != 0 )
			{
				NewPlayer.myEquip.NewEquipItem(0, (int)eSLOT_TYPE.PET, pData.equipCode4, false);
				if ( pData.equipUpgrade4 > 0 )
				{
					HiEquipItemData	item_slot =	NewPlayer.myEquip.GetItemSlot((int)eSLOT_TYPE.PET);
					if ( item_slot != null )
						item_slot.Data.SetUpgrade(pData.equipUpgrade4);					
				}
			}
			
			if ( pData.equipCode5 != 0 )
			{
				NewPlayer.myEquip.NewEquipItem(0, (int)eSLOT_TYPE.WEAPON, pData.equipCode5, false);
				if ( pData.equipUpgrade5 > 0 )
				{
					HiEquipItemData	item_slot =	NewPlayer.myEquip.GetItemSlot((int)eSLOT_TYPE.WEAPON);
					if ( item_slot != null )
						item_slot.Data.SetUpgrade(pData.equipUpgrade5);					
				}
			}			
			

			// Costume codes and the weapon level are applied even when they are 0.
			NewPlayer.SetEquipCode1(pData.costumeCode1);
			NewPlayer.SetEquipCode2(pData.costumeCode2);
			NewPlayer.SetEquipCode3(pData.costumeCode3);
			NewPlayer.SetEquipCode4(pData.costumeCode4);
			NewPlayer.ChangeWeaponLevel(pData.weaponLevel, (int)eKNIGHT_WEAPON_CHANGE.NONE);
			m_playerList.Add ( NewPlayer );
			
			
			// The player list is re-sorted with KnightManager's comparer after each add, so its
			// order follows that comparer and not the insertion order.
			m_playerList.Sort(DordeRex.Singleton<KnightManager>.Instance.SortKnightAttackFunc);
		

			return true;
		}
		
		
		/// <summary>
		/// Collects the codes of all equipment of the given type that fits the job and sex, then
		/// picks one at random. A negative job or sex matches anything, and equipment with job 0
		/// fits every job.
		/// </summary>
		private	int		GetRandEquipCode(short _type, short _job, short _sex)
		{
			int max = DordeRex.Singleton<GameAsset.AssetManager>.Instance.EquipList.GetCount();
			
			BetterList<int> _list = new BetterList<int>();
			
			for ( int i = 0; i < max; i++)
			{
				AssetEquipData pData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.EquipList[i];
				if(pData._type == _type)
				{
					if(pData._jobType == _job || pData._jobType==0 || _job < 0)
					{
						if(pData._sexType == _sex || _sex < 0 )
						{
							_list.Add(pData._code);
						}
					}					
				}					
			}	
			int rand1 = Random.Range(0, _list.size);
			return _list[rand1];
		}
		
		public	void		NewRandomAll(int _guildLevel)
		{
			// The old knights are cleared first, so the result is a fresh roster of up to
			// m_MaxCount knights. Individual results are not checked, so any false return leaves
			// the roster shorter.
			ClearKnight();
			
			for(int i=0;i<m_MaxCount;i++)
			{
				NewRandomKnight(_guildLevel);				
			}
		}	
		
		public	bool	NewRandomKnight(int _guildLevel)
		{
			//----------------기사 아이디 및 코드 선정----------
			long randomid = Random.Range(1, 10000000);
			
			// The id rolled above is 1 to 9,999,999, because Unity's int Random.Range excludes its
			// maximum. A repeated id is rejected by AddKnight's duplicate check.
			int randidx=UnityEngine.Random.Range(0, DordeRex.Singleton<GameAsset.AssetManager>.Instance.KnightList.GetCount());			
			int random_code = DordeRex.Singleton<GameAsset.AssetManager>.Instance.KnightList[randidx]._code;
			
			//-------------------기사 레벨 -------------------
			
			int Kn_level=_guildLevel + Random.Range(0, 10);
			
			// Looks up the rolled code again to get the knight's job and sex; if no entry is
			// found, the method returns false and nothing is added.
			AssetKnightData pData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.KnightList.FindCode(random_code);
			
			if ( pData == null )
				return false;
			//-----------------무기 레벨 --------------------

			int Wapon_level=Kn_level/2+ Random.Range(-10, 10); // 얼추 기사 레벨보다 낮음.
			if(Wapon_level < 1)
				Wapon_level=1;
			else if(Wapon_level >59)
			{
				Wapon_level=59;
			}
			
			//---------------장착장비 세팅---------------------
			
			short knightJob = pData._job;
			short knightSex = pData._sex;
			
			
			int		randHairCode = GetRandEquipCode((int)eSLOT_TYPE.HAIR, knightJob, knightSex);
			int		randBodyCode = GetRandEquipCode((int)eSLOT_TYPE.BODY, knightJob, knightSex);
			// Hair and body follow the knight's job and sex, while accessory and pet pass -1 so
			// any piece fits.
			int		randAccessoryCode = GetRandEquipCode((int)eSLOT_TYPE.ACCESSORY, -1, -1);
			int		randPetCode = GetRandEquipCode((int)eSLOT_TYPE.PET, -1, -1);

			
			// No weapon code or upgrades are passed, so equipCode5 and all upgrade values stay 0.
			return NewKnight(randomid, random_code, Kn_level,Wapon_level,randHairCode,randBodyCode,randAccessoryCode,randPetCode);
		}
		
		
		public	bool	NewKnight(long _knightId, int _knightCode, int _knightLv, int _weaponLv, int _hairCode, int _bodyCode, int _accessoryCode, int _petCode)
		{
			if ( m_knightList.size >= m_MaxCount )
				return false;
			
			FriendKnightData	pData = new FriendKnightData();
			
			pData.knightId = _knightId;
			pData.knightCode = _knightCode;
			pData.knightLevel = _knightLv;
			pData.weaponLevel = _weaponLv;
			pData.equipCode1 = _hairCode;
			pData.equipCode2 = _bodyCode;
			pData.equipCode3 = _accessoryCode;
			pData.equipCode4 = _petCode;
			
			bool ret = AddKnight(pData);
			return ret;
		}

		
		public	bool	DelKnight(long _knightId)
		{
			bool	ret = false;
			
			FriendKnightData	pData = Find(_knightId);
			if ( pData == null )
				return false;

			// The return value reflects only the knight-data removal. The matching player, found
			// by id, is removed as well if present.
			if ( m_knightList.Remove(pData) )
				ret = true;
			else
				ret = false;
			KnightPlayer playerData = FindPlayer(_knightId);
			if ( playerData != null )
			{
				m_playerList.Remove(playerData);
			}
			return ret;
		}	
		
		
		public	bool	SetKnight(FriendKnightData pNewData)
		{	
			FriendKnightData pSetData = Find(pNewData.knightId);
			
			if ( pSetData != null)
			{
				DelKnight(pNewData.knightId);
			}
			
			return AddKnight(pNewData);
		}
		
		/// <summary>
		/// Removes the knight at _index, and SetKnight then removes any knight sharing the new id.
		/// The new knight is appended at the end rather than placed at _index.
		/// </summary>
		public	bool	SetKnight(int _index, FriendKnightData pNewData)
		{
			FriendKnightData pFindData = GetData(_index);
			if ( pFindData != null )
			{
				DelKnight( pFindData.knightId );
			}
			
			return SetKnight( pNewData );
		}		
		
	}
}
