/*
 * Holds one player's friend lists by type (friends, received, requested, recommended and search
 * results) plus a knight roster for each friend. Adds and deletes go through GetFriendList, which
 * maps an eFriendType value to its list, and GetMax, which gives that list's cap. Adding a
 * MYFRIEND entry also creates its FriendKnightList, and deleting one removes it. NewFriend and
 * DelFriend ask FriendManager to save the change when the save type is not NONE.
 */
using UnityEngine;
using System;

using GameAsset;


namespace TalvoLio
{
	public class FriendDataList
	{
		public	int m_MaxFriend{get;set;}
		public	int m_MaxRequest{get;set;}
		public	int m_MaxReceive{get;set;}
		
		public	BetterList<BaseFriendData>	m_ltMyFriend{get; private set;}
		public	BetterList<BaseFriendData>	m_ltRequest{get; private set;}
		public	BetterList<BaseFriendData>	m_ltReceive{get; private set;}
		public	BetterList<BaseFriendData>	m_ltRecommend{get; private set;}
		public	BetterList<BaseFriendData>	m_ltSearch{get; private set;}
		public	BetterList<FriendKnightList>	m_friendKnightList{get; private set;}

		public	FriendDataList(int maxFriend, int maxRequest, int maxReceive)
		{
			m_MaxFriend = maxFriend;
			m_MaxRequest = maxRequest;
			m_MaxReceive = maxReceive;
			
			m_ltMyFriend = new BetterList<BaseFriendData>();
			m_ltRequest = new BetterList<BaseFriendData>();
			m_ltReceive = new BetterList<BaseFriendData>();
			m_ltRecommend = new BetterList<BaseFriendData>();
			m_ltSearch = new BetterList<BaseFriendData>();
			m_friendKnightList = new BetterList<FriendKnightList>();
		}
		
		public	void	Clear()
		{
			m_ltMyFriend.Clear();
			m_ltRequest.Clear();
			m_ltReceive.Clear();
			m_ltRecommend.Clear();
			m_ltSearch.Clear();
			m_friendKnightList.Clear();
		}	
				
		/// <summary>
		/// Any value outside the five handled types returns null, which callers treat as failure.
		/// </summary>
		public	BetterList<BaseFriendData> GetFriendList(int _friendType)
		{
			switch(_friendType)
			{
			case (int)eFriendType.MYFRIEND:
				return m_ltMyFriend;
			case (int)eFriendType.RECEIVE:
				return m_ltReceive;
			case (int)eFriendType.REQUEST:
				return m_ltRequest;
			case (int)eFriendType.RECOMMEND:
				return m_ltRecommend;
			case (int)eFriendType.SEARCH:
				return m_ltSearch;
			}
			
			return null;
		}
		
		public	BetterList<FriendKnightList> GetKnightList()
		{
			return m_friendKnightList;
		}
		

		public	int		GetFriendCount(int _friendType)
		{
			BetterList<BaseFriendData> friendList = GetFriendList(_friendType);
			if ( friendList == null)
				return 0;
			
			return friendList.size;
		}
		
		/// <summary>
		/// The recommend and search caps are fixed at 12 and 20, and the other three come from the
		/// constructor. An unknown type gives 0, so nothing can be added to it.
		/// </summary>
		public	int		GetMax(int _friendType)
		{
			switch(_friendType)
			{
			case (int)eFriendType.MYFRIEND:
				return m_MaxFriend;
			case (int)eFriendType.RECEIVE:
				return m_MaxReceive;
			case (int)eFriendType.REQUEST:
				return m_MaxRequest;
			case (int)eFriendType.RECOMMEND:
				return 12;
			case (int)eFriendType.SEARCH:
				return 20;
			}
			
			return 0;
		}
	
		public BaseFriendData	Find(int _friendType, int _friendId)
		{
			BetterList<BaseFriendData> friendList = GetFriendList(_friendType);
			if ( friendList == null )
				return null;
			
			return Find(friendList, _friendId);
		}
		
		/// <summary>
		/// Scans the list in order and returns the first entry with a matching userId, or null.
		/// </summary>
		public BaseFriendData	Find(BetterList<BaseFriendData> _friendList, int _friendId)
		{
			if ( _friendList == null )
				return null;
			
			for ( int i = 0; i < _friendList.size; i++)
			{
				if ( _friendList[i].userId == _friendId )
				{
					return _friendList[i];
				}
			}
			return null;
		}
		
		public	bool	AddFriend(BaseFriendData pFriendData)
		{
			// Checks run in this order: known type, room under the cap, and no entry with the same
			// userId already in that type's list. The same user can still appear in lists of
			// different types.
			int friendType = pFriendData.friendType;
			BetterList<BaseFriendData> friendList = GetFriendList(friendType);
			if ( friendList == null )
				return false;
			
			if ( friendList.size >= GetMax(friendType) )
				return false;
			if ( Find(friendType, pFriendData.userId) != null )
				return false;

			
			
			// 추가하고..
			friendList.Add(pFriendData);
			// Every list is sorted with SortMyFriendFunc after an add, whatever its type.
			friendList.Sort(SortMyFriendFunc);
			

			// 친구면.
			if ( friendType == (int)eFriendType.MYFRIEND )
			{
				// Each new friend gets an empty roster whose capacity is the eFriendPartyPos.END
				// value.
				FriendKnightList knightList = new FriendKnightList(pFriendData.userId, (int)eFriendPartyPos.END);
				m_friendKnightList.Add( knightList );	
			
			}

			return true;
		}
		
		
		

		public	bool	NewFriend(BaseFriendData _newFriendData, int _saveType)
		{
			if ( _newFriendData.userId == 0 )
			{
				// The generated id is written into the caller's object before AddFriend runs, so
				// it stays even if the add is rejected.
				_newFriendData.userId = (int)(DordeRex.Singleton<TalvoLio.FriendManager>.Instance.GenerateItemIndex());
			}
	
			
			
			bool ret = AddFriend(_newFriendData);
			// A save happens only after a successful add.
			if ( ret == true && _saveType != (int)eFriendSave.NONE )
			{
				DordeRex.Singleton<TalvoLio.FriendManager>.Instance.SaveData(_saveType, _newFriendData.friendType, _newFriendData.userId);
			}
			
			return ret;
		}
	
		
		public	bool	DelFriend( int friendType, int friendId, int _saveType )
		{		
			bool ret = false;
			
			// 1) 친구 슬롯을 검색한다.
			BetterList<BaseFriendData> friendList = GetFriendList(friendType);
			if ( friendList == null ) // 친구타입이 잘못되었음. 서버에서는 체크하고 있으나.. 클라이언트에서도 체크함.
				return false;
			
			BaseFriendData	pDelData = Find(friendList, friendId);
			if ( pDelData == null ) // 해당 친구가 없음.	
				return false;
			
			// The roster is removed only for MYFRIEND, which is the only type for which AddFriend
			// creates one.
			if ( friendList.Remove( pDelData ) )
			{
				if (friendType == (int)eFriendType.MYFRIEND)
				{
					FriendKnightList knightList = FindKnightList(friendId);
					if ( knightList != null )
						m_friendKnightList.Remove( knightList );
				}
				
				ret = true;
			}
			else
				ret = false;
			
			// 3) 서버에 저장한다.
			if ( ret && _saveType != (int)eFriendSave.NONE ) 
			{
				DordeRex.Singleton<TalvoLio.FriendManager>.Instance.SaveData(_saveType, friendType, friendId);
			}
			
			return ret;
		}

		
		

			
		public	FriendKnightList	FindKnightList(int _userId)
		{
			for ( int i = 0; i < m_friendKnightList.size; i++)
			{
				if ( m_friendKnightList[i].m_UserId == _userId )
				{
					return m_friendKnightList[i];
				}
			}
			return null;
		}
			
		/// <summary>
		/// Returns null if the user has no roster or the index is out of range.
		/// </summary>
		public	FriendKnightData	GetKnightData(int _userId, int _index)
		{
			FriendKnightList knightList = FindKnightList(_userId);
			if ( knightList == null )
				return null;

			return knightList.GetData(_index);
		}
		
		public	KnightPlayer	GetKnightPlayer(int _userId, int _index)
		{
			FriendKnightList knightList = FindKnightList(_userId);
			if ( knightList == null )
				return null;
			
			return knightList.GetPlayer(_index);
		}
		
		public	bool	AddKnightData(int _userId, int _index, FriendKnightData newKnightData)
		{
			FriendKnightList knightList = FindKnightList(_userId);
			if ( knightList == null )
				return false;
			
			// Goes through FriendKnightList.SetKnight by index, which removes the knight at that
			// index and appends the new one.
			return knightList.SetKnight(_index, newKnightData);
		}
		
		
		public	bool	AddRandomKnight(int _userId, int _guildLevel)
		{
			FriendKnightList knightList = FindKnightList(_userId);
			if ( knightList == null )
				return false;

			// Clears the roster and refills it with random knights scaled to _guildLevel; true
			// only means that a roster was found.
			knightList.NewRandomAll(_guildLevel);
			
			return true;
		}
		
		
		
	
		
		// 파티데이터 등등에는 사용하지 마세요.
		public	bool	SetSortFriend(int _friendType, int _sortType)
		{
			// 친구타입별 리스트.
			BetterList<BaseFriendData> friendList = GetFriendList(_friendType);
			if ( friendList == null)
				return false;
			
			// An unrecognised sort type leaves the order unchanged and still returns true.
			if ( _sortType == (int)eFriendSort.FRIEND_LEVEL )
				friendList.Sort(SortMyFriendFunc);
			else if ( _sortType == (int)eFriendSort.LOGIN_TIME )
				friendList.Sort(SortMyFriendLoginTimeFunc);

			return true;
		}	
		
		
		/// <summary>
		/// 정렬방식 2가지라서 이렇게 처리. (콜렉션 하던 방식으로)
		/// </summary>
		public	int	SortMyFriendFunc(BaseFriendData leftData, BaseFriendData rightData)
		{
			// Sorts by guild level high to low, then knight level high to low, then larger
			// loginDate first. Example: guild 5 against guild 3 returns -1, so the guild 5 friend
			// comes first. With equal guild and knight levels, a loginDate of 200 sorts before one
			// of 100.
			if ( leftData.guildLevel > rightData.guildLevel )
				return -1;
			if ( leftData.guildLevel < rightData.guildLevel )
				return 1;

			
			if ( leftData.knightLevel > rightData.knightLevel )
				return -1;
			if ( leftData.knightLevel < rightData.knightLevel )
				return 1;
			
			if ( leftData.loginDate > rightData.loginDate )
				return -1;
			if ( leftData.loginDate < rightData.loginDate )
				return 1;
			
			return 0;
		}		
		
		
		public	int		SortMyFriendLoginTimeFunc(BaseFriendData leftData, BaseFriendData rightData)
		{	
			// Here loginDate decides first and smaller values come first; ties fall back to guild
			// level, then knight level, both high to low. Example: loginDate 100 against 200
			// returns -1, so the 100 entry comes first whatever the levels.
			if ( leftData.loginDate < rightData.loginDate )
				return -1;
			if ( leftData.loginDate > rightData.loginDate )
				return 1;
			
			if ( leftData.guildLevel > rightData.guildLevel )
				return -1;
			if ( leftData.guildLevel < rightData.guildLevel )
				return 1;
			
			if ( leftData.knightLevel > rightData.knightLevel )
				return -1;
			if ( leftData.knightLevel < rightData.knightLevel )
				return 1;
			
			return 0;
		}

	}
}
