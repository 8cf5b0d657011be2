/*
 * Keeps a bounded list of delivery quests for one life type and re-sorts it by life type after
 * every add or remove. Quests enter in two ways: from given data through AddItem, or generated by
 * NewItem, which gets a new id from DeliveryManager and builds the quest from the inventory's own
 * life type. Both paths go through IsAddItem, which caps the count at Max_Slot and refuses
 * duplicate ids. RenewQuestList empties the list, asks for one quest per slot and records the
 * server tick as the renewal time.
 */
using System;
using System.Collections.Generic;
using GameAsset;

namespace TalvoLio
{
    /// <summary>
    /// 배송 허브의 퀘스트 리스트.
    /// 제한된 수량만큼만 퀘스트가 등록된다.
    /// 퀘스트 아이템은 서버에서 일괄 처리한다.
    /// 클라이언트에서는 아이템을 제작할수 있는지, 배송을 할수 있는지 1차로만 판단하고,
    /// 실제 배송이 가능한건지는 서버에서 판단하여 성공실패여부를 돌려줌.
    /// </summary>
    public class DeliveryQuestInven
    {
        public BetterList<HiDeliveryQuest> questList { get; private set; }
        public int Max_Slot { get; private set; }
        public long renewalTime { get; private set; }
        public short qeustLifeType { get; private set; }

        public DeliveryQuestInven(int _max, long _renewalTime, short lifeType)
        {
            questList = new BetterList<HiDeliveryQuest>();
            Max_Slot = _max;
            renewalTime = _renewalTime;
            qeustLifeType = lifeType;
        }

        public void Clear()
        {
            questList.Clear();
            // Only the list and the renewal time are reset; Max_Slot and the life type keep their
            // constructor values.
            renewalTime = 0;
        }

        public int GetCount()
        {
            return questList.size;
        }

        public long GetRenewalTime()
        {
            return renewalTime;
        }

        public void GetIdList(out List<long> outIdList)
        {
            outIdList = new List<long>();
            for (short i = 0; i < questList.size; ++i)
            {
                outIdList.Add(questList[i].Data.GetID());
            }
        }

        /// <summary>
        /// 해당 ID가 있는 아이템을 찾는다.
        /// 없으면 null을 리턴
        /// </summary>
        public HiDeliveryQuest FindItem(long questId)
        {
            // This is a linear scan, and because IsAddItem blocks duplicate ids, the first match
            // is the only one.
            for (int i = 0; i < questList.size; ++i)
            {
                if (questList[i].Data.m_Id == questId)
                {
                    return questList[i];
                }
            }

            return null;
        }

        public HiDeliveryQuest GetData(int index)
        {
            if (index < 0 || index >= questList.size)
            {
                return null;
            }

            return questList[index];
        }

        public bool IsAddItem(long questId)
        {
            // 공간 제한
            if (GetCount() >= Max_Slot)
            {
                return false;
            }

            if (FindItem(questId) != null)
            {
                return false;
            }

            return true;
        }

        public void RenewQuestList()
        {
            questList.Clear();

            for (short i = 0; i < Max_Slot; ++i)
            {
                // Slot i asks for the grade whose enum value is i + 1. NewItem rejects values at
                // or beyond MAX, so slots past the last grade add no quest.
                NewItem((eKnightLifeGrade)(i + 1));
            }

            // The renewal time is stamped after the refill, even when some slots were rejected.
            renewalTime = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
        }

        public bool AddItem(DeliveryQuestData pQuestData)
        {
            if (IsAddItem(pQuestData.GetID()) == false)
            {
                return false;
            }

            HiDeliveryQuest newQuest = new HiDeliveryQuest(pQuestData);
            questList.Add(newQuest);

            SortGrade(eSortType.ASC);
            return true;
        }

        public bool NewItem()
        {
            // Integer Range excludes its upper bound, so percent runs from 1 to 100 and each of
            // the five grades gets a 20% band. For example, 47 falls in the third band and picks
            // Grade_3.
            int percent = UnityEngine.Random.Range(1, 100 + 1);
            eKnightLifeGrade type = eKnightLifeGrade.Grade_1;

            if (percent <= 20)
            {
                type = eKnightLifeGrade.Grade_1;
            }
            else if (percent <= 40)
            {
                type = eKnightLifeGrade.Grade_2;
            }
            else if (percent <= 60)
            {
                type = eKnightLifeGrade.Grade_3;
            }
            else if (percent <= 80)
            {
                type = eKnightLifeGrade.Grade_4;
            }
            else if (percent <= 100)
            {
                type = eKnightLifeGrade.Grade_5;
            }

            return NewItem(type);
        }

        public bool NewItem(eKnightLifeGrade questGrade)
        {
            // The grade is only range-checked here; the new quest is built from qeustLifeType, not
            // from the grade.
            if (questGrade <= eKnightLifeGrade.NONE || questGrade >= eKnightLifeGrade.MAX)
            {
                return false;
            }

            // GenerateItemIndex is called before the capacity and duplicate check, so it runs even
            // when the quest is then refused.
            long outId = DordeRex.Singleton<DeliveryManager>.Instance.GenerateItemIndex();
            if (IsAddItem(outId) == false)
            {
                return false;
            }

            HiDeliveryQuest newQuest = null;
            newQuest = new HiDeliveryQuest(outId, qeustLifeType);

            questList.Add(newQuest);

            SortGrade(eSortType.ASC);
            return true;
        }

        public bool DelItem(long questId)
        {
            HiDeliveryQuest itemData = FindItem(questId);
            if (itemData == null)
            {
                return false;
            }

            // Removal is by the object reference found above, not by position.
            questList.Remove(itemData);

            SortGrade(eSortType.ASC);
            return true;
        }

        public bool DelIndex(int index)
        {
            HiDeliveryQuest itemData = GetData(index);
            if (itemData == null)
            {
                return false;
            }

            questList.Remove(itemData);

            SortGrade(eSortType.ASC);
            return true;
        }

        public enum eSortType
        {
            ASC,
            DesC
        }

        // EnumItemData를 비교해서 할 수 있는 비교자를 만들어서 넘김.
        public int SortLifeTypeAscFunc(HiDeliveryQuest questData1, HiDeliveryQuest questData2)
        {
            // 직업의 등급별로 오름차순
            if (questData1.Data.m_lifeType > questData2.Data.m_lifeType)
            {
                return 1;
            }
            else if (questData1.Data.m_lifeType < questData2.Data.m_lifeType)
            {
                return -1;
            }

            return 0;
        }

        // EnumItemData를 비교해서 할 수 있는 비교자를 만들어서 넘김.
        public int SortLifeTypeDescFunc(HiDeliveryQuest questData1, HiDeliveryQuest questData2)
        {
            // 직업의 등급별로 내림차순
            if (questData1.Data.m_lifeType > questData2.Data.m_lifeType)
            {
                return -1;
            }
            else if (questData1.Data.m_lifeType < questData2.Data.m_lifeType)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Only ascending order is requested within this class. The comparers look at m_lifeType
        /// alone, so quests with the same life type compare as 0 and end up in whatever order the
        /// sort leaves them.
        /// </summary>
        void SortGrade(eSortType sortType)
        {
            if (sortType == eSortType.ASC)
            {
                questList.Sort(SortLifeTypeAscFunc);
            }
            else if (sortType == eSortType.DesC)
            {
                questList.Sort(SortLifeTypeDescFunc);
            }
        }
    }
}
