namespace TalvoLio
{
	/// <summary> Money kinds as the house screens name them (eMoneyType numbering). </summary>
	public enum eCurrencyType
	{
		GOLD = 1,
		CASH = 2,
	}

	/// <summary> Money kinds of the cheat screen's charges (eMoneyType numbering). </summary>
	public static class eTowerCostType
	{
		public const int Money = 1;
		public const int Gem = 2;
		public const int Star = 3;
		public const int RedCube = 4;
	}

	/// <summary> Kinds of knight missions that KnightMissionManager counts. </summary>
	public enum eMissionKind
	{
		NONE = 0,
		victory_count = 1,
		stage_clear = 2,
		build_action = 3,
	}

	/// <summary> Lines of an item popup that are not rewards. </summary>
	public enum eItemPopupType
	{
		TopLimit = 1000,
	}

	/// <summary> What a top-limit line of an item popup tells of. </summary>
	public enum eRewardIndex
	{
		MaxHeart = 1,
	}

	/// <summary> Hearts as the clan screen names them (eHeartType numbering). </summary>
	public enum ePotionType
	{
		Crystal = 0,
	}

	/// <summary>
	/// Reward requests of the house's buildings and missions (CUserRewardPacket.reqType), the
	/// eREQ_TYPE numbers RewardManager reads their results by.
	/// </summary>
	public enum eMailArriveType
	{
		MISSION_REWARD = eREQ_TYPE.REQ_GUILD_HOUSE_MISSION_REWARD,
		// A building work's end: the knight (resultStr1), its energy (2) and the building's points (3) are read under this number.
		BUILD_ACTION = eREQ_TYPE.REQ_DUNGEON_SWEEP,
		BUILD_CHARGE = eREQ_TYPE.REQ_BUILD_FEED,
		TREASURE_HOUSE = 30,
	}
}
