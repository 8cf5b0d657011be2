/// <summary>
/// Kinds of assets a reward or an update carries, as the reward packets and RewardManager number
/// them: 1..6 the money kinds (TalvoLio.eMoneyType), 9 bread (hearts), 12 equipment, 20 guild
/// items, 99 a gacha roll. The server's asset update (NetGuild.Recv_UpdateGuild, IntParam) names
/// the money by Coin1..Coin5 in the same order, then the hearts, points and event counters.
/// </summary>
public static class eAssetType
{
	public const int GOLD = 1;
	public const int CASH = 2;
	public const int COIN = 3;
	public const int RED_CUBE = 4;
	public const int DIAMOND = 5;
	public const int CLOVER = 6;
	public const int BREAD = 9;
	/// <summary> A bread reward fills the stage hearts (GuildManager.BonusStageHeart). </summary>
	public const int CHARGE_HEART = BREAD;
	public const int EQUIP_ITEM = 12;
	public const int ETC_ITEM = 20;
	public const int GACHA_EQUIP = 99;

	public const int Coin1 = GOLD;
	public const int Coin2 = CASH;
	public const int Coin3 = COIN;
	public const int Coin4 = RED_CUBE;
	public const int Coin5 = DIAMOND;
	public const int StageHeart1 = 10;
	public const int StageHeart2 = 11;
	public const int GachaPoint = 13;
	public const int ArenaPoint = 14;
	public const int EventTokenCount = 15;
	public const int EventBoxCount = 16;
	public const int EventKeyCount = 17;

	/// <summary> Money a dispatch is finished early with: cash. </summary>
	public const int Material = CASH;
	/// <summary> Save type of the guild block (GuildManager.SaveData.GUILD_DATA). </summary>
	public const int GuildType = 1;
	/// <summary> Guild parameter (GuildManager.GetParam) holding the explorations left today. </summary>
	public const int GuildExploreCountType = 14;
}
