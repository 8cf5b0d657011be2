namespace GameAsset
{
    /// <summary>
    /// Extended equipment table. AssetManager copies every row of it into the equipment list
    /// (EquipList) when it is built, so the equipment rows stand here.
    /// </summary>
    public class AssetEquipExData_Helper : AssetHelper<AssetEquipExData>
    {
        public AssetEquipExData_Helper()
        {
        }

        public bool RegistData(int ID, int _code, int _index, int _subindex, int _uniqueID, short _type, short _grade, int _setType, short _sexType, int _jobType, int _jobLevel, int _magicStone, int _sellGold, int _buyCash, int _abilCode1, int _abilCode2, int _abilCode3, int _abilCode5, int _abilCode4, int _abilExCode1, int _abilExCode2, string _resName, int _startItem, int _rarity, int _eventType)
        {
            AssetEquipExData data = new AssetEquipExData(ID, _code, _index, _subindex, _uniqueID, _type, _grade, _setType, _sexType, _jobType, _jobLevel, _magicStone, _sellGold, _buyCash, _abilCode1, _abilCode2, _abilCode3, _abilCode5, _abilCode4, _abilExCode1, _abilExCode2, _resName, _startItem, _rarity, _eventType);
            return base.Add(ID, _code, _index, data);
        }

        /// <summary>
        /// One piece for every equipment type (11 weapon, 12 cloth, 13 amulet, 14 ring, 15 wing),
        /// rarity (1 to 5) and grade (1 to 5), open to every sex and job, so a random equipment
        /// draw finds a piece whatever type, rarity and grade it rolls. Code is 20000000 + type *
        /// 10000 + rarity * 100 + grade; the part index is the type less 10 and the unique id the
        /// rarity, so a piece's next grade has the same type and unique id. The first ability is
        /// the attack, defence or hp boost of the piece's grade. The rarity 1, grade 1 piece of
        /// each type is a start item.
        /// </summary>
        public override void RegistryDefaultData()
        {
            string[] partName = { "weapon", "cloth", "amulet", "ring", "wing" };
            int[] abilityBase = { 92000100, 92000200, 92000300, 92000100, 92000200 };

            int index = 0;
            for (short type = 11; type <= 15; type++)
            {
                int part = type - 10;
                for (int rarity = 1; rarity <= 5; rarity++)
                {
                    for (short grade = 1; grade <= 5; grade++)
                    {
                        int code = 20000000 + type * 10000 + rarity * 100 + grade;
                        int startItem = (rarity == 1 && grade == 1) ? 1 : 0;
                        RegistData(code, code, index, part, rarity, type, grade, 0, 0, 0, 0, grade, 100 * grade * rarity, 0,
                            abilityBase[part - 1] + grade, 0, 0, 0, 0, 0, 0, partName[part - 1] + rarity, startItem, rarity, 0);
                        index++;
                    }
                }
            }
        }
    }
}
