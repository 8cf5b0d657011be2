/// <summary>
/// Numeric code spaces for game data: each eCode member is a category base, and a code in that
/// category is its base plus an offset of at most MaxObjectCode. Each eCodeMax entry other than
/// Food equals its same-named base plus 9,999,999, so Item spans 10,000,000 to 19,999,999. Food's
/// 89,999,999 lines up with Shop's base instead. Most bases are 10,000,000 apart, but BuildReward
/// at 51,000,000 lies inside Build's span, so a range check must use the pair it intends.
/// </summary>
public static class ObjectDefine
{
    public enum eCode
    {
        Item = 10000000,
        Equip = 20000000,
        Knight = 30000000,
        Build = 50000000,
        BuildReward = 51000000,
        KnightSkill = 60000000,
        Pet = 70000000,
        Shop = 80000000,
        Ability = 90000000,
        Map = 100000000,
        Stage = 110000000,
        Dungeon = 120000000,
        DailyStage = 130000000,

        Mon = 200000000,

        KnightUpgrade = 300000000,
        Story = 310000000,
        Life = 320000000,
        Goods = 340000000,
        Fox = 350000000,
        Casino = 360000000,
        Attendance = 370000000,
        GuildSkill = 400000000,

        GuildQuest = 410000000,
        GuildLevel = 420000000,

        KnightFace = 500000000,
        KnightHair = 510000000,
        KnightBody = 520000000,
        KnightEtc = 530000000,

        DailyMission = 600000000,
        ArchiveMission = 610000000,
        BilligIndex = 620000000,
        Tutorial = 630000000,

        PacakgeItem  = 640000000,
        GachaEquip  = 650000000,
        Flag  = 660000000,
        ShopReward = 670000000,
        GachaMaterial = 680000000,
        ServerParam = 690000000,
        ArenaGoods = 700000000,
        ClanBoxReward = 710000000,
        RetryReward = 720000000,
        LevelReward = 730000000,
        BluePayAsset = 740000000,
        QuestEvent = 750000000,
    };

    public enum eCodeMax
    {
        Item = 19999999,
        Equip = 29999999,
        Knight = 39999999,
        Build = 59999999,
        KnightSkill = 69999999,
        Pet = 79999999,
        Food = 89999999,
        Map = 109999999,
        Stage = 119999999,
        Mon = 209999999,
    };

    public const int MaxObjectCode = 9999999;
};
