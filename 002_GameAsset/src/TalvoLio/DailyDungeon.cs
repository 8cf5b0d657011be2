/*
 * Keeps the daily dungeon list. DailyDungeonData holds one entry's saved fields, and
 * HiDailyDungeon wraps its own copy of that data together with the stage asset found by its code.
 * The DailyDungeonManager singleton owns the list of HiDailyDungeon entries. LoadDungeon restores
 * the list from JSON in prefs or builds one when nothing is stored, and returns early once
 * m_LoadData is set. RenewalDailyDungeon draws random daily dungeon stages up to the VIP-based
 * quest cap and records the server time of that reset. Changes reach storage only through
 * SaveDungeon, which writes prefs and, when asked and online, sends the same JSON to the server.
 */
using System;
using System.Collections.Generic;

using TalvoLio;
using DordeRex;
using LitJson;
using GameAsset;
using UnityEngine;
using PrinoNia;
using Newtonsoft.Json;


namespace TalvoLio
{
    /// <summary>
    /// Saved state of one daily dungeon slot. SaveDungeon writes these public fields with
    /// Newtonsoft, and LoadDungeon reads them back with LitJson, so the field names act as the
    /// stored JSON keys.
    /// </summary>
    public class DailyDungeonData
    {
        public int m_Index;
        public int m_Code;
        public int m_Ticket;
        public int m_Level;
        public bool m_Clear;

        public DailyDungeonData()
        {
            // Resetting through ClearData leaves m_Clear true, so a default-built entry counts as
            // cleared.
            ClearData();
        }

        public DailyDungeonData( int _index , int _code , int _ticket ,int _level , bool _clear)
        {
            m_Index = _index;
            m_Code = _code ;
            m_Ticket = _ticket ;
            m_Level = _level;
            m_Clear = _clear ;
        }

        /// <summary>
        /// This is a field-by-field copy. Every field is a value type, so the new entry shares no
        /// state with _pCopyData.
        /// </summary>
        public DailyDungeonData(DailyDungeonData _pCopyData)
        {
            m_Index = _pCopyData.m_Index ;
            m_Code = _pCopyData.m_Code ;
            m_Ticket = _pCopyData.m_Ticket ;
            m_Level = _pCopyData.m_Level ;
            m_Clear = _pCopyData.m_Clear ;
        }

        public void ClearData()
        {
            m_Index = 0 ;
            m_Code = 0 ;
            m_Ticket = 0 ;
            m_Level = 0 ;
            m_Clear = true ;
        }

        public string ToJson()
        {
            // Newtonsoft writes the public m_ fields by name, which is the same shape SaveDungeon
            // stores for each entry.
            string strSave = JsonConvert.SerializeObject(this);
            return strSave;
        }

        public override string ToString()
        {
            string strInfo = "index:"+ m_Index +",code:"+ m_Code +",ticket:"+ m_Ticket +",level:"+ m_Level +",clear:"+ m_Clear;
            return strInfo;
        }
    }
}

namespace TalvoLio
{
    /// <summary>
    /// Runtime wrapper that pairs an entry's data with its stage asset. m_Assset is null after the
    /// default constructor and after ClearData, until UpdateLocalData runs.
    /// </summary>
    public class HiDailyDungeon
    {
        public DailyDungeonData m_Data;
        public AssetStageData m_Assset {get;private set;}

        public HiDailyDungeon()
        {
            m_Data = new DailyDungeonData();
            m_Assset = null;
        }

        public HiDailyDungeon(DailyDungeonData pData )
        {
            // Copies pData so later ticket or clear changes made here do not touch the caller's
            // object, then resolves the stage asset for the copied code.
            m_Data = new DailyDungeonData(pData);
            UpdateLocalData();
        }

        public HiDailyDungeon(int _index , int _code , int _ticket , int _level, bool _clear)
        {
            m_Data = new DailyDungeonData(_index , _code , _ticket, _level, _clear);
            UpdateLocalData();
        }


        public void ClearData()
        {
            m_Data.ClearData();
            m_Assset = null;
        }

        /// <summary>
        /// Looks the stage up by m_Code, so any change to m_Data.m_Code needs this call again to
        /// keep m_Assset in step.
        /// </summary>
        public void UpdateLocalData()
        {
            m_Assset = AssetManager.Instance.StageList.FindCode( m_Data.m_Code );
        }

        public int GetTicket()
        {
            return m_Data.m_Ticket;
        }

        public void SetTicket( int _ticket )
        {
            m_Data.m_Ticket = _ticket ;
        }

        public bool IsClear()
        {
            return m_Data.m_Clear ;
        }

        public void SetClear( bool _clear )
        {
            m_Data.m_Clear = _clear ;
        }

        /// <summary>
        /// The chapter is one past the slot index, so slot 0 asks BALANCE for chapter 1.
        /// </summary>
        public int GetVipLevel()
        {
            int nChapter = m_Data.m_Index + 1;
            int nCount = BALANCE.GetVipLevelToQuestCount(nChapter);
            return nCount;
        }
        
    }

}

namespace TalvoLio
{

    public class DailyDungeonManager : Singleton<DailyDungeonManager>
    {
        /// <summary>
        /// Set once LoadDungeon or SetDefaultData has filled the list. LoadDungeon returns early
        /// while it is true, and ClearDungeon drops it so the next load runs again.
        /// </summary>
        public bool     m_LoadData  { get; protected set;    }
	    /// <summary>
	    /// Server time tick of the last completed renewal, mirrored in prefs under
	    /// dailyDungeonTime. It stays 0 after SetDefaultData when renewal adds no slots.
	    /// </summary>
	    long    m_dailyResetTime;
	    int		m_DailyIndex;

        public DailyDungeonManager()
        {
            m_LoadData = false;
		    m_ltDailyDungeon = new List<HiDailyDungeon>();

		    m_dailyResetTime = 0;
		    m_DailyIndex = 0 ;
        }
	
        public List<HiDailyDungeon>  m_ltDailyDungeon { get; private set;   }

        public int GetCount() { return m_ltDailyDungeon.Count;  }

        public long      GetDailyResetTime()  {  return m_dailyResetTime; }

	    public int		GetDailyIndex()      {  return m_DailyIndex; }

        public void SetDailyIndex( int _dunIndex )
        {
            // Only 0 through 9 are accepted; any other value is ignored and the current index is
            // kept.
            if(0 > _dunIndex || 10 <= _dunIndex)
                return ;
            m_DailyIndex = _dunIndex;
        }

        public void SetDefaultData( bool _serverUpdate )
        {
            // Stamps the same version tag that LoadDungeon checks before it trusts offline prefs.
            VersionManager.Instance.Save( "dungeon_data_ver" , "151030a" );
            m_dailyResetTime = 0;
            // The reset time is persisted as zero, and RenewalDailyDungeon below stores its new
            // value.
            Crypto.SetPrefsLong("dailyDungeonTime" , m_dailyResetTime);
            m_ltDailyDungeon.Clear();
            
            // Build a daily dungeon list.
            RenewalDailyDungeon( false );

            // Save
            SaveDungeon( _serverUpdate );
		
            m_LoadData = true ;
        }
	
	    public void ClearDungeon()
	    {
            // Only the flag is cleared. The list stays in memory until the next LoadDungeon
            // rebuilds it.
            m_LoadData = false;		
	    }


        // 데일리 던전을 돌수 있는 갯수.
        public int GetQuestMaxCount()
        {
            int nVipLevel = GuildManager.Instance.GetVIPLevel();
            // The VIP level comes from GuildManager, and the resulting cap also bounds
            // AddDailyDungeon.
            int nMaxCount = BALANCE.GetQuestMaxCount(nVipLevel);
            return nMaxCount;
        }

        public void LoadDungeon()
        {
            if (IsLoadedData())
                return;

            // During offline play, a stored version that fails the check throws away the saved
            // prefs and rebuilds defaults without a server update.
            if (false == NetManager.Instance.IsNetworkPlay() &&
                false == VersionManager.Instance.Check("dungeon_data_ver" , "151030a"))
            {
		        SetDefaultData( /*do not update server*/false );
                return;
            }

            m_dailyResetTime = Crypto.GetPrefsLong("dailyDungeonTime", 0);
            m_ltDailyDungeon.Clear();

            string strDailyDungeonList = Crypto.GetPrefsString("Data_DailyDungeon", string.Empty);

            Debug.Log("-- strDailyDungeonList : "+ strDailyDungeonList);
            List<DailyDungeonData> ltDungeonData = new List<DailyDungeonData>();
            // Stored JSON is turned back into entries, and each entry gets its stage asset
            // resolved. An empty string means nothing was saved, so a fresh list is built and
            // saved with a server update.
            if (strDailyDungeonList.Length > 0)
	        {
                ltDungeonData = JsonMapper.ToObject<List<DailyDungeonData>>( strDailyDungeonList );
                foreach( DailyDungeonData pData in ltDungeonData )
                {
                    HiDailyDungeon pDun = new HiDailyDungeon(pData);
                    m_ltDailyDungeon.Add( pDun );
                }

            }else
            {
                RenewalDailyDungeon(true);
	        }

            m_LoadData = true;
        }

        public void SaveDungeon( bool _serverUpdate )
        {
            // The list holds the entries' own m_Data objects, not copies, so what gets serialized
            // is the current state of each slot.
            List<DailyDungeonData> jsonSave = new List<DailyDungeonData>();
            foreach (var item in m_ltDailyDungeon)
            {
                jsonSave.Add(item.m_Data);
            }

	        string strKey = "Data_DailyDungeon";
            string strSave = JsonConvert.SerializeObject(jsonSave);
            Crypto.SetPrefsString( strKey , strSave);     

            // update server
            if (true == _serverUpdate && true == NetManager.Instance.IsNetworkPlay())
            {
                // The server receives the exact string stored locally, under the same key.
                NetUser.Send_SaveGameData(2, strKey, strSave);
            }
        }
	
	    public bool	IsLoadedData()
	    {
		    return m_LoadData;
	    }

        public int GetDungeonLevel()
        {
            // Returns the first slot's ticket, which RenewalDailyDungeon sets to the high chapter
            // for every slot. An empty list gives 1, and the cap turns a ticket of 40 into 33.
            int nLevel = 1;
            if( m_ltDailyDungeon.Count > 0 )
            {
                nLevel = m_ltDailyDungeon[0].m_Data.m_Ticket;
            }

            nLevel = Math.Min( nLevel , 33);

            return nLevel;
        }

        public HiDailyDungeon FindIndex(int _index )
        {
            // Matches on the stored slot index, not the list position, and returns null when no
            // slot has that index.
            return m_ltDailyDungeon.Find( item => item.m_Data.m_Index == _index );
        }
	
	    public void RenewalDailyDungeon( bool _save )
	    {
            int nCount = GetQuestMaxCount();

            // Rebuild the list from scratch.
            m_ltDailyDungeon.Clear();

            List<int> ltRandomMapList = GetRandomMapList(nCount);
            // With no stage candidates, the list is left empty and both the reset-time update and
            // the save are skipped.
            if (ltRandomMapList.Count <= 0)
            {
                return;
            }

            int nChapter = ScoreManager.Instance.GetHighChapter();
            int nLowChapter = nChapter - 6;
            for (int i = 0; i < ltRandomMapList.Count; i++)
            {
                int nCode = ltRandomMapList[i];
                int nTicket = nChapter;
                // Unity's int Random.Range excludes its upper bound, so levels span nChapter-6 to
                // nChapter before clamping. A high chapter of 3 gives -3..3, clamped to 1..3, and
                // a chapter of 40 gives 34..40, clamped to 32.
                int nLevel = UnityEngine.Random.Range(nLowChapter, nChapter + 1);
                nLevel = Mathf.Clamp(nLevel, 1, 32);

                // A rejected add stops renewal with a partial list and skips the reset-time record
                // and the save below.
                if (false == AddDailyDungeon(i, nCode, nTicket, nLevel, false))
                {
                    return;
                }
            }

            // The reset time is recorded only after every slot has been added.
            m_dailyResetTime = UserManager.Instance.GetServerTimeTick();
            Crypto.SetPrefsLong("dailyDungeonTime" , m_dailyResetTime);

		    if( _save )
		    {
                SaveDungeon(/*update server save*/true);
		    }
	    }


        private int GetRandomCode( int _stageGrade )
        {
            List<AssetStageData> listClass;
            // Candidates are daily dungeon stages of the given grade. An empty list gives 0, and
            // the exclusive upper bound of Range keeps the index inside the list.
            AssetManager.Instance.StageList.FindStageList((int)EnumData.MapType.DAILY_DUNGEON, _stageGrade, out listClass);

            int nCount = listClass.Count;

            if (nCount <= 0)
            {
                return 0;
            }

            int nindex = UnityEngine.Random.Range(0, nCount);
            int nCode = listClass[nindex]._code;

            return nCode;
        }

        private List<int> GetRandomMapList(int _stageCount)
        {
            List<int> pList = new List<int>();

            List<AssetStageData> listClass;
            AssetManager.Instance.StageList.FindStageList((int)EnumData.MapType.DAILY_DUNGEON, out listClass);

            // When the request covers all candidates, every code is returned in asset order
            // without a random draw.
            if (_stageCount >= listClass.Count)
            {
                foreach (var pStage in listClass)
                {
                    pList.Add(pStage._code);
                }
                return pList;
            }


    	    List<int> nRandomList;
            // Otherwise, indices in 0..Count-1 are drawn through HiStdUtil. If that call fails, an
            // empty list comes back and renewal builds nothing.
            if (false == HiStdUtil.OutRandomRangeNumber(0, listClass.Count - 1, _stageCount, out nRandomList))
            {
    		    return pList;
            }

            foreach( var nIndex in nRandomList )
            {
                pList.Add(listClass[nIndex]._code);
            }
            return pList;
        }
	
	    private bool AddDailyDungeon( int _index ,  int _code , int _ticket , int _level , bool _clear)
	    {
		    // Rejects the add once the list holds the quest cap, or when the code has no stage
		    // asset.
		    if (m_ltDailyDungeon.Count >= GetQuestMaxCount())
		    {
			    return false;
		    }

            if (null == AssetManager.Instance.StageList.FindCode(_code))
            {
			    return false;
            }

            HiDailyDungeon pData = new HiDailyDungeon(_index , _code , _ticket , _level, _clear);

		    m_ltDailyDungeon.Add(pData);
		    return true;
	    }

        public void SetFullTicket( bool _save  )
        {
            // Marks every slot as not cleared, then saves with a server update when _save is true.
            for (int i=0; i < m_ltDailyDungeon.Count; i ++)
            {
                HiDailyDungeon pData = m_ltDailyDungeon[i];
                pData.SetClear(false);
            }

		    if( _save )
		    {
                SaveDungeon(/*update server save*/true);
		    }
        }
    }
}
