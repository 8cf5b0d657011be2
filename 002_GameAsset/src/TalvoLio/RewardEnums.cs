namespace TalvoLio
{
	/// <summary>
	/// Request types of a reward packet (CUserRewardPacket.reqType): what the grant is for, so
	/// RewardManager.ResultRewardPacket knows which state its result strings carry.
	/// </summary>
	public static class eREQ_TYPE
	{
		public const int REQ_NONE = 0;
		public const int REQ_LETTER_GIFT = 1;
		public const int REQ_BUY_GACHA = 2;
		public const int REQ_ITEM_PURCASE = 3;
		public const int REQ_ITEM_UPGRADE = 4;
		public const int REQ_ITEM_COMPOUND = 5;
		public const int REQ_EQUIP_ITEM = 6;
		public const int REQ_RACE_MATCH_STATER = 7;
		public const int REQ_RACE_MATCH_WAITING = 8;
		public const int REQ_ACTION_ENERGY = 9;
		public const int REQ_DUNGEON_SWEEP = 10;
		public const int REQ_EQUIP_GRADE_UP = 11;
		public const int REQ_CLEAR_DUNGEON = 12;
		public const int REQ_CHALLENGE_RESET = 13;
		public const int REQ_GUILD_HOUSE_MISSION_REWARD = 14;
		public const int REQ_BUILD_REWARD = 15;
		public const int REQ_BUILD_FEED = 16;
		public const int REQ_CHANGE_NICKNAME = 57;
		public const int REQ_RETRY_COUNT = 18;
		/// <summary> The clan chest key reward (CUserRewardPacket.eCTRewardType.ClanTreasureKey). </summary>
		public const int REQ_CHANGE_PVPINFO = 72;
		/// <summary> The equipment gift of the book (AssetContentData.eContentType.EQUIPGIFT). </summary>
		public const int REQ_USE_PARTNER_BOOK = 68;
		public const int REQ_CHECK_EVENT_SHARE = 21;
		/// <summary> A clan building's daily reward (UI_ClanScene.ButtonCallBack_ActionButton: paramStr the building). </summary>
		public const int REQ_CLAN_BUILDLEVELUP = 71;
		public const int REQ_ADS_GEM = 23;
		public const int REQ_LEVEL_UP_EQUIP = 24;
		public const int REQ_RAID_RESET_UPDATE = 25;
		/// <summary> The relay screen's reward to come (UI_Present3.GetItem: paramStr the next reward, resultStr1 the claim's time). </summary>
		public const int REQ_RELAY_REWARD = 65;
		public const int REQ_TODAY_REWARD = 27;
		public const int REQ_LEVELUP_PACKAGE = 28;
		public const int REQ_EVENT_TUTORIAL = 29;
	}

	/// <summary> Request types of the user reward packet that the handlers send. </summary>
	public enum eUserRewardType
	{
		gamereservation = 100,
	}

	/// <summary> Request command of a red cube shop purchase. </summary>
	public static class UserReqCommand
	{
		public const int BuyGoodsRedCube = 101;
	}

	/// <summary> Event boxes; each maps to a clan box type of GameDefine.BoxType. </summary>
	public enum eEpicBoxType
	{
		A = GameDefine.BoxType.BRONZE_BOX,
		B = GameDefine.BoxType.SILVER_BOX,
		C = GameDefine.BoxType.GOLD_BOX,
	}

	/// <summary> How long a bought good lasts. </summary>
	public static class eGoodsType
	{
		public const int ZERO_DAY = 0;
		public const int ONE_DAY = 1;
		public const int TWO_DAY = 2;
	}

	/// <summary>
	/// Reward types of the reward packets the screens build, numbered as RewardManager reads them
	/// (1..6 money, 12 equipment, 20 guild items); the billing reward kinds follow.
	/// </summary>
	public enum eRewardType
	{
		NONE = 0,
		GOLD = 1,
		Gold = 1,
		CASH = 2,
		Cash = 2,
		EQUIP = 12,
		ITEM = 20,
		GUILD_ITEM = 20,
		Montly_Reward = 30,
		Days30_Reward = 31,
	}

	/// <summary> Resource kinds of names and billing goods (same numbers as the reward types). </summary>
	public enum eResourceType
	{
		NONE = 0,
		EquipSlotItem = 12,
		ItemPackage = 20,
		ItemBilling = 30,
	}

	/// <summary> Grades that the chat marks out when a user gets such an item. </summary>
	public enum eSlotState
	{
		SLOT_NORMAL = 1,
		SLOT_UNIQUE = 5,
		SLOT_MITHIC = 6,
	}

	/// <summary> Sort orders of the friend list. </summary>
	public enum eFriendSort
	{
		FRIEND_LEVEL = 0,
		LOGIN_TIME = 1,
	}

	/// <summary> Mail types (CMailData.mailType); the number is the sender text index. </summary>
	public static class eMailType
	{
		public const int normal = 0;
		public const int getItem = 1;
		public const int coupon = 6;
		public const int eventReward = 11;
	}

	/// <summary> Friend lists of FriendDataList. </summary>
	public enum eFriendType
	{
		NONE = 0,
		MYFRIEND = 1,
		RECEIVE = 2,
		REQUEST = 3,
		RECOMMEND = 4,
		SEARCH = 5,
	}

	/// <summary> Save type of a friend change; NONE changes only the local list. </summary>
	public enum eFriendSave
	{
		NONE = 0,
		SAVE = 1,
		ALL = 100,
	}

	/// <summary> Knight places of a friend's party; END is the count. </summary>
	public enum eFriendPartyPos
	{
		MAIN = 0,
		SUB1,
		SUB2,
		END,
	}
}

namespace TalvoLio
{
	/// <summary>
	/// When a chapter reward (AssetChapterReward._clearType) is paid: on repeated clears, for all
	/// stars, or to a knight finishing its mission.
	/// </summary>
	public enum eChapterRewardAdditional
	{
		NONE = 0,
		CLEAR_COUNT = 1,
		ALL_STAR = 2,
		MISSION = 3,
	}
}
