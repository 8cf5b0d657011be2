/*
 * Wraps a DeliveryQuestData together with values derived for the client: the matching item assets,
 * the total reward point and a completion flag. Both data-taking constructors build Data first and
 * then call UpdateLocalData, which recomputes those values from the item list. IsPossibleComplete
 * compares each required count with the held count that DeliveryManager reports.
 */
using System.Collections.Generic;
using GameAsset;

namespace TalvoLio
{
    public class CQuestItemData
    {
        public int itemCode;
        public int Count;
    }

    public class HiDeliveryQuest
    {
        public DeliveryQuestData Data { get; private set; }

        //퀘스트 완료시 지급될 마일리지
        public int rewardPoint { get; private set; }

        public HiDeliveryQuest()
        {
            Data = new DeliveryQuestData();

            itemAssetList = new List<AssetDeliveryItem>();
            rewardPoint = 0;
            is_complete = false;
        }

        public HiDeliveryQuest(DeliveryQuestData pQuestData)
        {
            Data = new DeliveryQuestData(pQuestData);

            // The new Data shares the source's item list, because the DeliveryQuestData copy
            // constructor assigns it by reference.
            UpdateLocalData();
        }

        public HiDeliveryQuest(long id, short lifeType)
        {
            Data = new DeliveryQuestData(id, lifeType);

            UpdateLocalData();
        }

        public List<AssetDeliveryItem> itemAssetList { get; private set; }   // 사용할 아이템 목록. assetData가 셋팅됨.

        public bool is_complete { get; private set; }

        void UpdateLocalData()
        {
            itemAssetList = new List<AssetDeliveryItem>();
            rewardPoint = 0;

            for (int i = 0; i < Data.m_ltItem.Count; ++i)
            {
                CQuestItemData questData = Data.m_ltItem[i];

                AssetDeliveryItem itemAsset = DordeRex.Singleton<AssetManager>.Instance.DeliveryItem.FindCode(questData.itemCode);
                if (itemAsset == null)
                {
                    // Items without an asset are logged and skipped. They add no points, and
                    // itemAssetList can end up shorter than Data.m_ltItem, so the two lists'
                    // indexes no longer match.
                    UnityEngine.Debug.LogError("HiDeliveryQuest.UpdateLocalData ItemAsset Error!! itemCode=" + questData.itemCode);
                    continue;
                }

                // Example: an asset point of 5 and a required count of 7 add 35 to the reward.
                rewardPoint += (itemAsset._point * questData.Count);

                itemAssetList.Add(itemAsset);
            }

            is_complete = false;
        }

        public void SetComplete(bool on)
        {
            is_complete = on;
        }

        public bool IsPossibleComplete()
        {
            // A quest already flagged complete cannot be completed again.
            if (is_complete)
            {
                return false;
            }

            for (int i = 0; i < Data.m_ltItem.Count; ++i)
            {
                CQuestItemData questData = Data.m_ltItem[i];

                int itemCount = DordeRex.Singleton<DeliveryManager>.Instance.GetItemCodeCount(questData.itemCode);

                int needCount = questData.Count;

                if (needCount > itemCount)
                {
                    return false;
                }
            }

            // Reached when every required item is held in at least the needed amount, which
            // includes the case of an empty item list.
            return true;
        }
    }
}
