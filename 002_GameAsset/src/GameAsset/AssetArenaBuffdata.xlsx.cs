/*
 * Holds the arena buff schedule: AssetArenaBuffdata is a plain record of five ints. Its helper
 * registers 28 rows, four per _day for days 0 to 6, one for each _attribute 1 to 4. Each row's
 * _buff is a signed amount (15, 30, 50, 20, 0 or -20), and _index always equals ID minus 1. Rows
 * go through RegistData into the inherited Add, keyed by ID and _index, with 0 in the code slot.
 */
namespace GameAsset
{
    public class AssetArenaBuffdata
    {
        public int ID;
        public int _day;
        public int _buff;
        public int _attribute;
        public int _index;
        
        public AssetArenaBuffdata()
        {
            ID = 0;
            _day = 0;
            _buff = 0;
            _attribute = 0;
            _index = 0;
        }
        
        public AssetArenaBuffdata(int ID, int _day, int _buff, int _attribute, int _index)
        {
            this.ID = ID;
            this._day = _day;
            this._buff = _buff;
            this._attribute = _attribute;
            this._index = _index;
        }
        
        ~AssetArenaBuffdata()
        {
        }
    }
    
    public class AssetArenaBuffdata_Helper : AssetHelper<AssetArenaBuffdata> 
    {
        public AssetArenaBuffdata_Helper()
        { }
        
        public bool RegistData(int ID, int _day, int _buff, int _attribute, int _index)
        { 
            AssetArenaBuffdata data = new AssetArenaBuffdata(ID, _day, _buff, _attribute, _index); 

            // This record has no code field, so 0 fills that key slot for every row. ID and _index
            // still differ from row to row.
            return Add(ID, 0, _index, data); 
        }
        
        /// <summary>
        /// Day 5 gives 0 to every attribute. On days 1 to 4 the values 50, 20, 0 and -20 rotate by
        /// one attribute each day. For example, attribute 1 gets 50 on day 1, -20 on day 2, 0 on
        /// day 3 and 20 on day 4.
        /// </summary>
        public override void RegistryDefaultData()
        {
            RegistData(1, 0, 15, 1, 0);
            RegistData(2, 0, 15, 2, 1);
            RegistData(3, 0, 30, 3, 2);
            RegistData(4, 0, 30, 4, 3);
            RegistData(5, 1, 50, 1, 4);
            RegistData(6, 1, 20, 2, 5);
            RegistData(7, 1, 0, 3, 6);
            RegistData(8, 1, -20, 4, 7);
            RegistData(9, 2, -20, 1, 8);
            RegistData(10, 2, 50, 2, 9);
            RegistData(11, 2, 20, 3, 10);
            RegistData(12, 2, 0, 4, 11);
            RegistData(13, 3, 0, 1, 12);
            RegistData(14, 3, -20, 2, 13);
            RegistData(15, 3, 50, 3, 14);
            RegistData(16, 3, 20, 4, 15);
            RegistData(17, 4, 20, 1, 16);
            RegistData(18, 4, 0, 2, 17);
            RegistData(19, 4, -20, 3, 18);
            RegistData(20, 4, 50, 4, 19);
            RegistData(21, 5, 0, 1, 20);
            RegistData(22, 5, 0, 2, 21);
            RegistData(23, 5, 0, 3, 22);
            RegistData(24, 5, 0, 4, 23);
            RegistData(25, 6, 30, 1, 24);
            RegistData(26, 6, 30, 2, 25);
            RegistData(27, 6, 15, 3, 26);
            RegistData(28, 6, 15, 4, 27);
        }
    }
}
