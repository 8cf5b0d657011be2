namespace GameAsset
{
	/// <summary>
	/// Slots of the guild's saved parameter list (GuildData.paramList) named by the code.
	/// GOLD_ROULETTE counts the rounds of the gem roulette played (0 to 5); it follows
	/// GameDefine.EParam.PVP_WAIT (18).
	/// </summary>
	public enum eGuildParamType
	{
		GOLD_ROULETTE = 19,
	}
}
