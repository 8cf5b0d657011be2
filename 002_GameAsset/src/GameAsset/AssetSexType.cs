namespace GameAsset
{
	/// <summary>
	/// The sex an equipment piece fits (AssetEquipData._sexType); 0 fits both.
	/// </summary>
	public enum AssetSexType
	{
		MALE = 1,
		FEMALE = 2,
	}
}
