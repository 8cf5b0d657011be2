/*
 * Equipment lookups over the helper's loaded list m_assetDataList, each one a linear scan that
 * matches on one or more field values. Single-result queries use List.Find, so they return the
 * first match in list order, or null when nothing matches. List queries use FindAll and return an
 * empty list instead of null. FindName goes through FindCode and builds a text key rather than
 * returning a record.
 */
namespace GameAsset
{
    public partial class AssetEquipData_Helper : AssetHelper<AssetEquipData>
    {
        //식별코드로 장비이름(다국어) 키를 반환
        public string FindName(int assetCode)
        {
            AssetEquipData data = FindCode(assetCode);
            if (data == null)
            {
                return string.Empty;
            }

            // An unknown code has already returned string.Empty above. Otherwise the key is the
            // fixed prefix plus the record's resource name, e.g. _resName "bow01" gives
            // "equipName_bow01". The result is a key, not translated text.
            string name = "equipName_" + data._resName;
            return name;
        }

        //이름(현재 언어)으로 장비데이터를 반환
        public AssetEquipData FindByName(string _name)
        {
            // Each record's _resName is passed through Localization.Get and the result is compared
            // with the caller's text, so the match follows the current language and the first
            // equal entry wins.
            return m_assetDataList.Find(item => Localization.Get(item._resName) == _name);
        }

        //장비소분류(index)와 타입을 받아 일치하는 장비 데이터를 반환
        public AssetEquipData FindEquip(short type, int index)
        {
            return m_assetDataList.Find(item => item._type == type && item._index == index);
        }

        //타입과 캐릭터의 타입(궁수,탱커등)과 레벨을 받아 일치하는 장비 데이터를 반환
        public AssetEquipData FindEquip(short type, int jobType, int jobLevel)
        {
            return m_assetDataList.Find(item => item._type == type && item._jobType == jobType && item._jobLevel == jobLevel);
        }

        //타입과 캐릭터의 타입(궁수,탱커등)과 단계를 받아 일치하는 장비 데이터를 반환
        public AssetEquipData FindKnightEquip(int type, int jobType, int grade)
        {
            // A record with _jobType zero or negative matches any jobType argument. Such
            // job-independent rows can therefore be returned ahead of job-specific ones that sit
            // later in the list.
            return m_assetDataList.Find(item => item._type == type && (item._jobType <= 0 || item._jobType == jobType) && item._grade == grade);
        }

        //해당타입의 고유ID를 찾아 데이터 반환
        public AssetEquipData FindEquipUniqueID(int _type, int _uniqueID, int _grade)
        {
            return m_assetDataList.Find(item => item._type == _type && item._uniqueID == _uniqueID && item._grade == _grade);
        }
        public AssetEquipData FindEquipUniqueID(int _type, int _uniqueID, int _grade, int _rarity)
        {
            return m_assetDataList.Find(item => item._type == _type && item._uniqueID == _uniqueID && item._grade == _grade && item._rarity == _rarity);
        }

        //해당타입의 고유ID를 찾아 리스트 반환
        public System.Collections.Generic.List<AssetEquipData> FindEquipList(int _type, int _uniqueID, int _grade)
        {
            return m_assetDataList.FindAll(item => item._type == _type && item._uniqueID == _uniqueID && item._grade == _grade);
        }
        public System.Collections.Generic.List<AssetEquipData> FindEquipListAll(int _type, int _grade, int _rarity)
        {
            // Rows with a negative _eventType are left out. Type, grade and rarity must all match
            // exactly.
            return m_assetDataList.FindAll(item => item._type == _type && item._rarity == _rarity && item._eventType >= 0 && item._grade == _grade);
        }
       
        //해당타입의 장비 파츠 수를 찾아 파츠리스트 개수 반환
        public int FindEquipCountPart(int _type)
        {
            System.Collections.Generic.List<int> partList = new System.Collections.Generic.List<int>();

            for (int i = 0; i < this.m_assetDataList.Count; i++)
            {
                // A _type of 0 skips this filter, so parts are counted across every type.
                if (_type != 0 && _type != this.m_assetDataList[i]._type)
                    continue;

                // Distinct _subindex values are gathered with Contains. For example, subindex
                // values 1, 2, 2, 5 give a count of 3.
                if (!partList.Contains(this.m_assetDataList[i]._subindex))
                    partList.Add(this.m_assetDataList[i]._subindex);
            }

            return partList.Count;
        }
    }
}
