/*
 * Keeps asset records of one type T in a table that can be searched by three integer keys (ID,
 * code and index) or by a predicate over the records. Two lists run side by side: entry i of
 * m_assetIDList holds the keys for record i of m_assetDataList. Add and Refresh extend both lists
 * together. Subclasses fill the table by overriding RegistryDefaultData, which the constructor
 * calls once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace GameAsset
{
	public class AssetHelper<T> where T : class, new()
	{
		protected class AssetContext
		{
			public int	_ID;
			public int	_Code;
			public int	_Index;

			public AssetContext	(){
				_ID = 0;
				_Code = 0;
				_Index = 0;
			}
		}

		protected List<AssetContext>	m_assetIDList;
		
		/// <summary>
		/// This list is public, so callers can read it directly. Adding to it or removing from it
		/// without also changing m_assetIDList breaks the positional pairing that FindID, FindCode
		/// and FindIndex rely on.
		/// </summary>
		public List<T>	m_assetDataList;

		public AssetHelper	(){
			m_assetIDList = new List<AssetContext>();
			m_assetDataList = new List<T>();

			// This call comes after both lists exist, so an override can call Add. The override
			// runs before any subclass constructor body.
			RegistryDefaultData();
		}

		public virtual void	RegistryDefaultData(){		// 기본 데이터를 등록.
			
		}
		public virtual void	Clear(){
			m_assetIDList.Clear();
			m_assetDataList.Clear();
		}

		public virtual int	GetCount(){
			return m_assetDataList.Count;
		}

		public virtual bool	isExist(int assetCode){
			if(FindCode(assetCode) != null)
				return true;
			return false;
		}
		public virtual bool	isExistID(int assetID){
			if(FindID(assetID) != null)
				return true;
			return false;
		}
		public virtual bool	isExistCode(int assetCode){
			if(FindCode(assetCode) != null)
				return true;
			return false;
		}
		public virtual bool	isExistIndex(int assetIndex){
			if(FindIndex(assetIndex) != null)
				return true;
			return false;
		}


		public virtual bool	Add(int assetID, int assetCode, int assetIndex, T assetData)
		{
			// Only a non-zero code is checked for duplicates. IDs and indexes may repeat, and
			// lookups by them return the first match.
			if( assetCode != 0 && isExist(assetCode) == true)
			{
				Debug.LogError ("Exists in the same asset_data. ID=" + assetID + ", Code=" + assetCode + ", Index=" + assetIndex);
				return false;
			}

			AssetContext tempContext = new AssetContext ();

			tempContext._ID = assetID;
			tempContext._Code = assetCode;
			tempContext._Index = assetIndex;

			m_assetIDList.Add(tempContext);
			m_assetDataList.Add (assetData);

			return true;
		}

		public virtual bool	Refresh(int assetID, int assetCode, int assetIndex, T assetData )
		{
			int tempFindPos = m_assetIDList.FindIndex (delegate (AssetContext item) {
				return (item._ID == assetID);
			});

			// A known ID keeps its slot and has its code, index and record replaced. An unknown ID
			// falls through to Add, which may still refuse it for a duplicate code.
			if (tempFindPos != -1) {
				m_assetIDList [tempFindPos]._Code = assetCode;
				m_assetIDList [tempFindPos]._Index = assetIndex;
				m_assetDataList [tempFindPos] = assetData;
				return true;
			}

			return Add (assetID, assetCode, assetIndex, assetData);
		}

		public virtual T		Find( Predicate<T> match)
		{
			return m_assetDataList.Find( match );
		}
		public virtual List<T>		FindAll( Predicate<T> match)
		{
			return m_assetDataList.FindAll( match );
		}

		public virtual T		FindID(int assetID)
		{
			int tempFindPos = m_assetIDList.FindIndex (delegate (AssetContext item) {
				return (item._ID == assetID);
			});

			if (tempFindPos != -1) {
				return m_assetDataList[tempFindPos];
			}
			return null;
		}

		public virtual T		FindCode(int assetCode)
		{
			int tempFindPos = m_assetIDList.FindIndex (delegate (AssetContext item) {
				return (item._Code == assetCode);
			});

			if (tempFindPos != -1) {
				return m_assetDataList[tempFindPos];
			}
			return null;
		}

		public virtual T		FindIndex(int assetIndex)
		{
			int tempFindPos = m_assetIDList.FindIndex (delegate (AssetContext item) {
				return (item._Index == assetIndex);
			});

			if (tempFindPos != -1) {
				return m_assetDataList[tempFindPos];
			}
			return null;
		}

		public virtual T		this[int index]
		{
			get
			{
				// Only the upper bound is checked. A negative index reaches List<T> and throws
				// ArgumentOutOfRangeException.
				if( index >= m_assetDataList.Count)
					return null;
				
				return m_assetDataList[ index ];
			}
		}

		public virtual List<T>	GetList()
		{
			return m_assetDataList;
		}
	}
}

//End of File
