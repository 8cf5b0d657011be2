namespace GameAsset
{
	/// <summary>
	/// One server setting as a key and a string value; ServerAsset starts from these and the
	/// server's answer overwrites them.
	/// </summary>
	public class AssetServerParam
	{
		public int ID;
		public int _code;
		public int _index;
		public string _Key;
		public string _Value;

		public AssetServerParam()
		{
			ID = 0;
			_code = 0;
			_index = 0;
			_Key = string.Empty;
			_Value = string.Empty;
		}

		public AssetServerParam(int ID, int _code, int _index, string _Key, string _Value)
		{
			this.ID = ID;
			this._code = _code;
			this._index = _index;
			this._Key = _Key;
			this._Value = _Value;
		}

		~AssetServerParam()
		{
		}
	}

	/// <summary>
	/// Local server settings. Each key may stand only once, because ServerAsset adds them all to
	/// one dictionary.
	/// </summary>
	public class AssetServerParam_Helper : AssetHelper<AssetServerParam>
	{
		public AssetServerParam_Helper()
		{
		}

		public bool RegistData(int ID, int _code, int _index, string _Key, string _Value)
		{
			AssetServerParam data = new AssetServerParam(ID, _code, _index, _Key, _Value);
			return base.Add(ID, _code, _index, data);
		}

		public override void RegistryDefaultData()
		{
			RegistData(690000001, 690000001, 0, "LimitEquipUpgrade", "5");
			RegistData(690000002, 690000002, 1, "EquipSlotExtendCost", "40");
		}
	}
}
