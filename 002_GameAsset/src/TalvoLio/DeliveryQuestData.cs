/*
 * Holds one delivery quest as an id, a life type, a last-update tick and a list of required items
 * with counts. The (id, lifetype) constructor stamps the current server time and then fills the
 * item list. It adds one entry per delivery item asset of that life type, each with a random count
 * scaled by the player's level for that item. The copy constructor and SetData only store the
 * values they are given, and ClearData resets everything to zero with an empty list.
 */
using System;
using System.Collections.Generic;
using GameAsset;

namespace TalvoLio
{
    /// <summary>
    /// 서버에서 가지고 있을 퀘스트 데이터.
    /// 적당한 아이템이 있는지 서버에서 탐색할수 있도록 아이템의 리스트가 존재.
    /// </summary>
    public class DeliveryQuestData
    {
        public long m_Id { get; private set; }                 // 1000001
        public short m_lifeType { get; private set; }
        public long m_UpdateTime { get; private set; }
        public List<CQuestItemData> m_ltItem { get; private set; }   // 퀘스트에 필요한 아이템 정보

        public DeliveryQuestData() { ClearData(); }

        public DeliveryQuestData(DeliveryQuestData pQuestData)
        {
            m_Id = pQuestData.m_Id;
            m_lifeType = pQuestData.m_lifeType;
            m_UpdateTime = pQuestData.m_UpdateTime;
            // The item list is assigned by reference, so the copy and the source share one list
            // and item edits through either object show in both.
            m_ltItem = pQuestData.m_ltItem;
        }

        public DeliveryQuestData(long id, short lifetype)
        {
            // SetData runs before SetQuestItem, giving the new quest the current server tick as
            // its update time.
            SetData(id, lifetype, DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick());

            SetQuestItem(lifetype);
        }

        public long GetID()
        {
            return m_Id;
        }

        public void SetData(long id, short lifetype, long updateTime)
        {
            m_Id = id;
            m_lifeType = lifetype;
            m_UpdateTime = updateTime;
        }

        private bool SetQuestItem(int index, int itemCode, short itemCount)
        {
            // An index outside the current list is rejected, so this only edits entries that
            // SetQuestItem(short) already created; it never grows the list.
            if (index < 0 || index >= m_ltItem.Count)
            {
                return false;
            }

            m_ltItem[index].itemCode = itemCode;
            m_ltItem[index].Count = itemCount;

            return true;
        }

        private void RefreshUpdateTime()
        {
            m_UpdateTime = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
        }

        public void ClearData()
        {
            m_Id = 0;
            m_lifeType = 0;
            m_UpdateTime = 0;
            // An empty list rather than null, so callers can loop over m_ltItem right after
            // construction.
            m_ltItem = new List<CQuestItemData>();
        }

        private void SetQuestItem(short lifeType)
        {
            // 해당 직업에 맞는 아이템이 존재한다면 랜덤하게 세팅
            m_ltItem = new List<CQuestItemData>();

            List<AssetDeliveryItem> ltAsset;
            DordeRex.Singleton<AssetManager>.Instance.DeliveryItem.FindLifeTypeList(lifeType, out ltAsset);

            for (int i = 0; i < ltAsset.Count; ++i)
            {
                AssetDeliveryItem tmpItemAsset = ltAsset[i];

                // Level 1 is used when the player holds no item with this code.
                short itemLevel = 1;
                HiDeliveryItem tmpHiItem = DordeRex.Singleton<DeliveryManager>.Instance.GetItemCode(tmpItemAsset._code);
                if (tmpHiItem != null)
                {
                    itemLevel = tmpHiItem.Data.m_Level;
                }

                CQuestItemData data = new CQuestItemData();
                data.itemCode = tmpItemAsset._code;

                // The upper bound is ten times the item level, capped at 999. Integer Random.Range
                // excludes its max, so level 3 gives max 30 and counts 1 to 29, while level 150
                // gives 999 and counts 1 to 998.
                int max = itemLevel * 10;
                if (max > 999)
                {
                    max = 999;
                }
                data.Count = UnityEngine.Random.Range(1, max);

                m_ltItem.Add(data);
            }
        }
    }
}
