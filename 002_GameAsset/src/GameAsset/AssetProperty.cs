namespace GameAsset
{
    /// <summary>
    /// One knight property (AssetManager.KnightProperty). No file reads this table yet, so it
    /// holds a name only and one row.
    /// </summary>
    public class AssetProperty
    {
        public int ID;
        public int _code;
        public int _index;
        public string _name;

        public AssetProperty()
        {
            ID = 0;
            _code = 0;
            _index = 0;
            _name = string.Empty;
        }

        public AssetProperty(int ID, int _code, int _index, string _name)
        {
            this.ID = ID;
            this._code = _code;
            this._index = _index;
            this._name = _name;
        }

        ~AssetProperty()
        {
        }
    }

    public class AssetProperty_Helper : AssetHelper<AssetProperty>
    {
        public AssetProperty_Helper()
        {
        }

        public bool RegistData(int ID, int _code, int _index, string _name)
        {
            AssetProperty data = new AssetProperty(ID, _code, _index, _name);
            return base.Add(ID, _code, _index, data);
        }

        public override void RegistryDefaultData()
        {
            RegistData(1, 1, 0, "property_1");
        }
    }
}
