/// <summary>
/// Kinds of house buildings (AssetBuildData._buildType). Work buildings (kind 1) give items for
/// the energy their action takes (Cha_Control_House.ValidActionComplete).
/// </summary>
public enum eBuildType
{
	WORK = 1,
}
