/// <summary>
/// Id of each UI set registered with UI_Control. The tutorial names the one screen that may open
/// during a step by its number (AssetTutorial._uiIndex, read through GameManager.OnlyOpenUI), so
/// the screens that tutorial steps point at keep those numbers. Step 1's 101 is the new knight of
/// the house's knight list (UI_House.UIOn_BuyCha), which joins with no screen of its own, so no
/// Main1 screen opens until that step is done.
/// </summary>
public enum eGUISetID
{
	None = 0,

	GameMode_Explore = 1,
	GameMode_Pvp = 2,
	GameMode_Defense = 3,
	Dispatch = 4,

	KnightInfo = 10,
	InvenEquip,
	InvenGuildItem,
	UpgradeWeapon,
	Polishing,
	LevelGradeUp,
	Popup_Combine,
	Popup_Compose,
	Popup_Detail,
	Popup_Material,
	Popup_Short,
	Popup_Transcend,
	Popup_Guide_ClanWar,
	Book,
	MyMap,
	Weekly,
	World,
	TeamSet,
	Supporter,
	GuildQuest,
	GuildlReward,
	DeliveryQuest,
	DailyMission,
	Clan,
	ClanRaid,
	ClanTreasure,
	RankingRaid,
	Chatting,
	Present,
	Present3,
	LevelUpReward,
	Banner,
	EventBanner,
	OptionInfo,
	ChangeNick,
	Master,
	Cheat,
	Shop,
	Shop_Bluepay,
	Shop_LevelUp,
	Shop_SpecialWing,
	GachaRewardInfo,
	GachaShop,

	// Screens the house opens (UI_House.UIOn_...) that no tutorial step points at.
	GameMode_Undead,
	GameMode_Arena,
	FriendQuest,
	Popup_Guide_Pvp,
	Popup_Guide_Arena,
	// The event share screen (RewardManager hands it the share state).
	EventShare,
	// Screens written for the house that name no id of their own (UI_House.UIOn_ClanWar, UIOn_LinkShare,
	// UIOn_ScreenShot).
	ClanWar,
	LinkShare,
	ScreenShot,

	ShopMaterial = 102,
	Roulette = 103,
}
