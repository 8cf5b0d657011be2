/*
 * Holds one save state and keeps it consistent. Init builds a fresh default state, and the
 * SaveGuildData constructor copies a loaded save and repairs the lengths of its fixed-size lists.
 * The setters then change the state with range clamping, index checks or bit-flag packing. The
 * UserManager singleton supplies the current server time for the timer fields. The PvP and ride
 * setters can ask GuildManager to save the GUILD_DATA slot; the other setters only change memory
 * and leave saving to the caller. Out-of-range indexes give 0 or false instead of an exception.
 */
using System.Collections.Generic;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace TalvoLio
{
    public partial class GuildData
    {
        // 공개데이터로 커버되는 부분
        public ObscuredInt level { get; protected set; }
        public ObscuredInt exp { get; protected set; }
        public ObscuredInt gold { get; protected set; }
        public ObscuredInt cash { get; protected set; }
        public ObscuredInt coin { get; protected set; }
        public ObscuredInt redCube { get; protected set; }
        public ObscuredInt arenaIndex { get; protected set; }

        // 명예의 위업
        public List<ObscuredInt> guildSkillLevel { get; protected set; }

        /// <summary>
        /// Clamped to 0 through 99999 by their Add and Set methods, like coin and redCube.
        /// </summary>
        public ObscuredInt diamond { get; protected set; }
        public ObscuredInt clover { get; protected set; }

        /// <summary>
        /// Delegates to Init, which reads server time from UserManager, so that singleton must
        /// already be usable when this runs.
        /// </summary>
        public GuildData()
        {
            Init();
        }

        /// <summary>
        /// Rebuilds every list element by element into new obscured lists, so this object never
        /// shares a list with the save it came from.
        /// </summary>
        public GuildData(SaveGuildData copyData)
        {
            level = copyData.level;
            exp = copyData.exp;
            gold = copyData.gold;
            cash = copyData.cash;
            coin = copyData.coin;
            redCube = copyData.redCube;
            arenaIndex = copyData.arenaIndex;

            todayLoginTime = copyData.todayLoginTime;

            guildSkillLevel = new List<ObscuredInt>();
            foreach (int skillLevel in copyData.guildSkillLevel)
            {
                guildSkillLevel.Add(skillLevel);
            }
            dungeonTicket = copyData.dungeonTicket;

            houseEventTime = copyData.houseEventTime;
            houseEventObj = copyData.houseEventObj;

            dailyStageHeart = copyData.dailyStageHeart;

            int paramMax = (int)GameAsset.AssetConstDefine.SaveGuildParamIndex.MAX;
            paramList = new List<ObscuredInt>();
            foreach (int param in copyData.paramList)
            {
                paramList.Add(param);
            }
            // Forces paramList to exactly MAX entries whatever the save held. For example, with
            // MAX of 5, a save with 7 params keeps its first 5, and a save with 3 gets two zeros
            // appended.
            if (paramList.Count > paramMax)
            {
                paramList.Clear();
                for (int i = 0; i < copyData.paramList.Count; ++i)
                {
                    paramList.Add(copyData.paramList[i]);
                    if (paramList.Count >= paramMax)
                        break;
                }
            }
            else
            {
                for (int i = 0; i < paramMax; ++i)
                {
                    if (i >= paramList.Count)
                        paramList.Add(0);
                }
            }

            optionData = copyData.optionData;
            pvpPoint = copyData.pvpPoint;
            rideLevel = copyData.rideLevel;
            rideExp = copyData.rideExp;
            exploreTime = copyData.exploreTime;
            exploreType = copyData.exploreType;
            questClearCount = copyData.questClearCount;
            iconIndex = copyData.iconIndex;
            chapterClearList = new List<ObscuredInt>();
            foreach (int clearCount in copyData.chapterClearList)
            {
                chapterClearList.Add(clearCount);
            }
            chapterRewardList = new List<ObscuredInt>();
            foreach (int rewardType in copyData.chapterRewardList)
            {
                chapterRewardList.Add(rewardType);
            }
            guildFlag = copyData.guildFlag;
            idKeyList = new List<ObscuredLong>();
            foreach (long idKey in copyData.idKeyList)
            {
                idKeyList.Add(idKey);
            }
            // Pads to four keys but, unlike paramList, never trims a longer saved list.
            for (int i = 0; i < 4; ++i)
            {
                if (i >= idKeyList.Count)
                    idKeyList.Add(0L);
            }
            recommendName = copyData.recommendName;

            pvpWaitTimeTick = copyData.pvpWaitTimeTick;
            weeklyCount = copyData.weeklyCount;
            pvpMatchPoint = copyData.pvpMatchPoint;

            pvpKnightList = new List<int>();
            // A save without this list produces an empty list instead of failing in the loop.
            if (copyData.pvpKnightList != null)
            {
                foreach (int knight in copyData.pvpKnightList)
                {
                    pvpKnightList.Add(knight);
                }
            }

            defenseCount = copyData.defenseCount;
            defenseScore = copyData.defenseScore;
            defenseBestScore = copyData.defenseBestScore;

            weeklyClearCount = copyData.weeklyClearCount;

            clanID = copyData.clanID;
            clanName = copyData.clanName;
            clanJoinDate = copyData.clanJoinDate;

            gachaPoint = copyData.gachaPoint;

            bronzeKeyTick = copyData.bronzeKeyTick;
            silverKeyTick = copyData.silverKeyTick;
            goldKeyTick = copyData.goldKeyTick;

            relayIndex = copyData.relayIndex;
            relayRecvTick = copyData.relayRecvTick;

            levelupIndex1 = copyData.levelupIndex1;
            levelupIndex2 = copyData.levelupIndex2;
            levelupIndex3 = copyData.levelupIndex3;

            diamond = copyData.diamond;
            clover = copyData.clover;

            undeadStageID = copyData.undeadStageID;

            adGemReward = copyData.adGemReward;
            adBreadReward = copyData.adBreadReward;

            raidRechargeCount = copyData.raidRechargeCount;
        }

        /// <summary>
        /// Resets every field to the state of a new account. Level and arenaIndex start at 1, the
        /// lower bound SetArenaIndex keeps, weeklyCount starts at 3 and defenseCount at 2.
        /// </summary>
        public void Init()
        {
            // 공개 데이터
            level = 1;
            exp = 0;
            gold = 0;
            cash = 0;
            coin = 0;
            redCube = 0;
            arenaIndex = 1;


            todayLoginTime = 0;

            guildSkillLevel = new List<ObscuredInt>();
            dungeonTicket = 0;


            // Stamped with the current server tick so the house event timer starts now rather than
            // at the epoch.
            houseEventTime = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
            houseEventObj = 0;

            dailyStageHeart = 0;


            paramList = new List<ObscuredInt>();
            // Gives the same length the copy constructor enforces, so SetParam accepts indexes 0
            // to MAX-1 either way.
            for (int i = 0; i < (int)GameAsset.AssetConstDefine.SaveGuildParamIndex.MAX; ++i)
            {
                paramList.Add(0);
            }


            optionData = 0;
            pvpPoint = 0;
            rideLevel = 0;
            rideExp = 0;
            exploreTime = 0;
            exploreType = 0;
            questClearCount = 0;
            iconIndex = 0;
            chapterClearList = new List<ObscuredInt>();
            chapterRewardList = new List<ObscuredInt>();
            guildFlag = 0;
            idKeyList = new List<ObscuredLong>();
            for (int i = 0; i < 4; ++i)
            {
                idKeyList.Add(0);
            }
            recommendName = string.Empty;

            // Setting the PvP wait to now means GetPvpRemainSecond returns 0 at once for a new
            // account.
            pvpWaitTimeTick = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
            weeklyCount = 3;
            pvpMatchPoint = 0;
            vipPoint = 0;

            pvpKnightList = new List<int>();

            defenseCount = 2;
            defenseScore = 0;
            defenseBestScore = 0;

            weeklyClearCount = 0;

            clanID = 0;
            clanName = string.Empty;
            clanJoinDate = 0L;

            gachaPoint = 0;

            bronzeKeyTick = 0;
            silverKeyTick = 0;
            goldKeyTick = 0;

            relayIndex = 0;
            relayRecvTick = 0;

            levelupIndex1 = 0;
            levelupIndex2 = 0;
            levelupIndex3 = 0;

            diamond = 0;
            clover = 0;

            undeadStageID = 0;

            adGemReward = 0;
            adBreadReward = 0;

            raidRechargeCount = 0;

        }


        /// <summary>
        /// Assigns the values as given, without the clamps that AddGold, SetCash, SetArenaIndex and
        /// the others apply.
        /// </summary>
        public void SetGuildData(int level, int exp, int gold, int cash, int coin, int redCube, int arenaIndex)
        {
            this.level = level;
            this.exp = exp;
            this.gold = gold;
            this.cash = cash;
            this.coin = coin;
            this.redCube = redCube;
            this.arenaIndex = arenaIndex;
        }
        public void SetLevel(int level)
        {
            this.level = level;
        }
        public void SetExp(int exp)
        {
            this.exp = exp;
        }
        /// <summary>
        /// Needs the index to pass two checks: it must be within the GuildStory asset count and
        /// within the current list. It never grows the list, and Init leaves the list empty, so
        /// calls fail until entries exist.
        /// </summary>
        public bool SetGuildSkillLevel(int index, int level)
        {
            if (index < 0 || index >= DordeRex.Singleton<GameAsset.AssetManager>.Instance.GuildStory.GetCount())
                return false;
            if (index >= guildSkillLevel.Count)
                return false;
            guildSkillLevel[index] = level;
            return true;
        }
        /// <summary>
        /// Clamps to 0 through 999999999. For example, with 500 gold, adding -800 gives -300, which
        /// is stored as 0.
        /// </summary>
        public int AddGold(int _gold)
        {
            gold += _gold;
            if (gold < 0)                   // int 범위를 보장하기 위해(max 20억)
                gold = 0;
            else if(gold > 999999999)
                gold = 999999999;
            return this.gold;
        }

        public int SetGold(int _gold)
        {
            gold = _gold;
            if (gold < 0)                   // int 범위를 보장하기 위해(max 20억)
                gold = 0;
            else if (gold > 999999999)
                gold = 999999999;
            return this.gold;
        }

        /// <summary>
        /// Cash has a lower cap of 999999. For example, 999000 plus 5000 is stored as 999999.
        /// </summary>
        public int AddCash(int cash)
        {
            this.cash += cash;
            if(this.cash < 0) // int 범위를 보장하기 위해(max 20억)
                this.cash = 0;
            else if (this.cash > 999999)
                this.cash = 999999;
            return this.cash;
        }

        public int SetCash(int cash)
        {
            this.cash = cash;
            if (this.cash < 0) // int 범위를 보장하기 위해(max 20억)
                this.cash = 0;
            else if (this.cash > 999999)
                this.cash = 999999;
            return this.cash;
        }
        /// <summary>
        /// Clamps to 0 through 99999; SetCoin applies the same range but returns nothing.
        /// </summary>
        public int AddCoin(int coin)
        {
            this.coin += coin;
            if(this.coin < 0)
                this.coin = 0;
            else if (this.coin > 99999)
                this.coin = 99999;
            return this.coin;
        }
        public void SetCoin(int _coin)
        {
            coin = _coin;
            if (coin < 0)
                coin = 0;
            else if(coin > 99999)
                coin = 99999;
        }


        /// <summary>
        /// Same 0 through 99999 clamp as coin.
        /// </summary>
        public int AddRedCube(int _redCube)
        {
            redCube += _redCube;
            if (redCube < 0)
                redCube = 0;
            else if(redCube > 99999)
                redCube = 99999;
            return redCube;
        }
        public void SetRedCube(int _redCube)
        {
            redCube = _redCube;
            if (redCube < 0)
                redCube = 0;
            else if(redCube > 99999)
                redCube = 99999;
        }
        /// <summary>
        /// Clamped to 0 through 99999, then returned as int.
        /// </summary>
        public int AddDiamond(int _diamond)
        {
            diamond += _diamond;
            if(diamond < 0)
                diamond = 0;
            else if(diamond > 99999)
                diamond = 99999;
            return (int)diamond;
        }
        public void SetDiamond(int _diamond)
        {
            diamond = _diamond;
            if (diamond < 0)
                diamond = 0;
            else if(diamond > 99999)
                diamond = 99999;
        }
        /// <summary>
        /// Same 0 through 99999 clamp as diamond.
        /// </summary>
        public int AddClover(int _clover)
        {
            clover += _clover;
            if (clover < 0)
                clover = 0;
            else if(clover > 99999)
                clover = 99999;
            return (int)clover;
        }
        public void SetClover(int _clover)
        {
            clover = _clover;
            if (clover < 0)
                clover = 0;
            else if(clover > 99999)
                clover = 99999;
        }

        /// <summary>
        /// Keeps arenaIndex within 1 through 11; for example, 0 becomes 1 and 15 becomes 11.
        /// </summary>
        public void SetArenaIndex(int _arenaIndex)
        {
            arenaIndex = _arenaIndex;
            if (arenaIndex < 1)
                arenaIndex = 1;
            else if (arenaIndex > 11)
                arenaIndex = 11;
        }

        /// <summary>
        /// This setter and the three below store the value as given, with no range check and no
        /// save.
        /// </summary>
        public void SetUndeadStageID(int _stageID)
        {
            undeadStageID = _stageID;
        }

        public void SetAD_GemReward(int _count)
        {
            adGemReward = _count;
        }

        public void SetAD_BreadReward(int _count)
        {
            adBreadReward = _count;
        }

        public void Set_RaidRechargeCount(int _count)
        {
            raidRechargeCount = _count;
        }

        /// <summary>
        /// Returns 1 or 0 rather than a bool for flag bits 0 to 23. For example, with houseEventObj
        /// 5 (binary 101), type 0 gives 1, type 1 gives 0 and type 2 gives 1. The zero check is a
        /// shortcut with the same result as the mask test.
        /// </summary>
        public int GetHouseEventObj(int _objType)
        {
            if (_objType < 0 || _objType >= 24)
                return 0;

            int flag = (1 << _objType);
            if ((int)houseEventObj == 0)
            {
                return 0;
            }
            else if ((((int)houseEventObj & flag) != 0))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Turning a flag off subtracts it only when it is set. Subtracting an unset bit would
        /// borrow from the other flags. For example, with 5, clearing type 2 gives 1, while
        /// clearing type 1 leaves 5.
        /// </summary>
        public bool SetHouseEventObj(int _objType, bool _on)
        {
            if (_objType < 0 || _objType >= 24)
                return false;


            int flag = (1 << _objType);
            if (_on)
            {
                houseEventObj |= flag;
            }
            else if (((int)houseEventObj & flag) != 0)
            {
                houseEventObj -= flag;
            }

            return true;
        }

        /// <summary>
        /// Never grows the list, so only indexes below the count set by the constructor are
        /// accepted.
        /// </summary>
        public bool SetParam(int _index, int _value)
        {
            if (_index < 0 || _index >= paramList.Count)
                return false;

            paramList[_index] = _value;
            return true;
        }

        /// <summary>
        /// Like SetParam, writes only existing slots, which is at least indexes 0 to 3.
        /// </summary>
        public bool SetIdKey(int _index, long _value)
        {
            if (_index < 0 || _index >= idKeyList.Count)
                return false;

            idKeyList[_index] = _value;
            return true;
        }

        /// <summary>
        /// Returns 1 or 0 for one option bit; types outside 0 through MAX_OPTION-1 read as 0.
        /// </summary>
        public long GetOptionData(long _optionType)
        {
            if (_optionType < 0 || _optionType >= (long)GameDefine.UserOptionType.MAX_OPTION)
                return 0;

            long flag = (1L << (int)_optionType);
            if ((optionData & flag) != 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same set and clear rule as SetHouseEventObj, on the 64-bit option mask, with the clear
        /// done by a guarded subtraction.
        /// </summary>
        public bool SetOptionData(long _optionType, bool _on)
        {
            if (_optionType < 0 || _optionType >= (long)GameDefine.UserOptionType.MAX_OPTION)
                return false;


            long flag = (1L << (int)_optionType);
            if (_on)
            {
                optionData |= flag;
            }
            else if ((optionData & flag) != 0)
            {
                optionData -= flag;
            }

            return true;
        }

        /// <summary>
        /// Turns on every option below MAX_OPTION without saving. For example, with a MAX_OPTION of
        /// 3, bits 0 to 2 become set.
        /// </summary>
        public void SetFullOptionData()
        {
            for (int i = 0; i < (int)GameDefine.UserOptionType.MAX_OPTION; ++i)
            {
                SetOptionData(i, true);
            }
        }

        public int GetPvpPoint()
        {
            return (int)pvpPoint;
        }

        /// <summary>
        /// Stores the point unclamped; when _save is true, GuildManager saves the whole GUILD_DATA
        /// slot right away.
        /// </summary>
        public void SetPvpPoint(int _point, bool _save)
        {
            pvpPoint = _point;
            if (_save)
            {
                DordeRex.Singleton<GuildManager>.Instance.SaveGameData((int)GuildManager.SaveData.GUILD_DATA);
            }
        }

        /// <summary>
        /// Floors the result at 0 but sets no upper cap; for example, 10 plus -25 gives 0.
        /// </summary>
        public void ChangePvpPoint(int _point, bool _save)
        {
            pvpPoint = pvpPoint + _point;
            if(pvpPoint < 0)
                pvpPoint = 0;
            if (_save)
            {
                DordeRex.Singleton<GuildManager>.Instance.SaveGameData((int)GuildManager.SaveData.GUILD_DATA);
            }
        }

        public int GetRideLevel()
        {
            return (int)rideLevel;
        }

        /// <summary>
        /// Same optional immediate save as SetPvpPoint.
        /// </summary>
        public void SetRideLevel(int _level, bool _save)
        {
            rideLevel = _level;
            if (_save)
            {
                DordeRex.Singleton<GuildManager>.Instance.SaveGameData((int)GuildManager.SaveData.GUILD_DATA);
            }
        }

        public int GetRideExp()
        {
            return (int)rideExp;
        }

        /// <summary>
        /// Same optional immediate save as SetPvpPoint.
        /// </summary>
        public void SetRideExp(int _exp, bool _save)
        {
            rideExp = _exp;
            if (_save)
            {
                DordeRex.Singleton<GuildManager>.Instance.SaveGameData((int)GuildManager.SaveData.GUILD_DATA);
            }
        }
        public long GetExploreTime()
        {
            return (long)exploreTime;
        }
        public void SetExploreTime(long _time)
        {
            exploreTime = _time;
        }

        /// <summary>
        /// Replaces the end time with now plus _addTime in server ticks, ignoring any earlier
        /// exploreTime. For example, at tick T, adding 600 gives T+600.
        /// </summary>
        public void AddExploreTime(long _addTime)
        {
            long currTick = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
            exploreTime = currTick + _addTime;
        }

        /// <summary>
        /// A stored 0 means no exploration; otherwise it is true only while the end tick is still
        /// ahead of the current server tick.
        /// </summary>
        public bool IsExploreApplyTime()
        {
            if ((long)exploreTime == 0)
                return false;

            long currTick = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
            if ((long)exploreTime > currTick)
            {
                return true;
            }
            return false;
        }

        public int GetExploreType()
        {
            return (int)exploreType;
        }

        public void SetExploreType(int _type)
        {
            exploreType = _type;
        }


        public int GetQuestClearCount()
        {
            return (int)questClearCount;
        }

        public void SetQuestClearCount(int _count)
        {
            questClearCount = _count;
        }

        public void SetIconIndex(int _index)
        {
            iconIndex = _index;
        }

        public void SetGuildFlag(long _flag)
        {
            guildFlag = _flag;
        }

        public void SetRecommendName(string _name)
        {
            recommendName = _name;
        }

        /// <summary>
        /// Gives 0 when the PVP_WAIT param is 0, whatever tick is stored. Otherwise it gives the
        /// whole seconds left until pvpWaitTimeTick, truncated, or 0 once that time has passed.
        /// </summary>
        public int GetPvpRemainSecond()
        {
            int limit = DordeRex.Singleton<GuildManager>.Instance.GetParam((int)GameDefine.EParam.PVP_WAIT);
            if (limit == 0)
                return 0;

            System.DateTime c_now = DordeRex.Singleton<UserManager>.Instance.GetServerTime();
            System.DateTime l_now = DordeRex.NetTimeUtil.TimeFromTimestamp((long)pvpWaitTimeTick);
            if(c_now > l_now)
                return 0;
            return (int)(l_now - c_now).TotalSeconds;
        }
        /// <summary>
        /// Non-positive seconds store the current tick, which ends the wait. For example, 30 stores
        /// now plus 30000.
        /// </summary>
        public void SetPvpRemainSecond(int _second)
        {
            long currTick = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
            if (_second > 0)
            {
                currTick += (_second*1000);
            }
            pvpWaitTimeTick = currTick;
        }
        public void SetWeeklyCount(int _count)
        {
            weeklyCount = _count;
        }

        public void SetPvpMatchPoint(int _point)
        {
            pvpMatchPoint = _point;
        }

        /// <summary>
        /// Chapters are 1-based, from 1 to MAX_CHAPTER_COUNT, and chapters beyond the list's length
        /// read as 0.
        /// </summary>
        public int GetChapterClearCount(int _chapterNum)
        {
            if (_chapterNum <= 0 || _chapterNum > (int)GameAsset.AssetConstDefine.MainStageConst.MAX_CHAPTER_COUNT)
                return 0;

            int index = _chapterNum - 1;
            if (index >= chapterClearList.Count)
                return 0;

            return (int)chapterClearList[index];
        }

        /// <summary>
        /// Pads the list with zeros up to the chapter before writing. For example, with 2 entries,
        /// setting chapter 5 appends three zeros and writes index 4.
        /// </summary>
        public bool SetChapterClearCount(int _chapterNum, int _count)
        {
            if (_chapterNum <= 0 || _chapterNum > (int)GameAsset.AssetConstDefine.MainStageConst.MAX_CHAPTER_COUNT)
                return false;

            if (_chapterNum > chapterClearList.Count)
            {
                int addCount = _chapterNum - chapterClearList.Count;
                for (int i = 0; i < addCount; ++i)
                {
                    chapterClearList.Add(0);
                }
            }

            int index = _chapterNum - 1;
            chapterClearList[index] = _count;
            return true;
        }

        /// <summary>
        /// Reads then writes back one more, so a chapter out of range returns false and changes
        /// nothing.
        /// </summary>
        public bool AddChapterClearCount(int _chapterNum)
        {
            int count = GetChapterClearCount(_chapterNum) + 1;

            return SetChapterClearCount(_chapterNum, count);
        }

        /// <summary>
        /// Same 1-based range and missing-entry rule as GetChapterClearCount.
        /// </summary>
        public int GetChapterRewardType(int _chapterNum)
        {
            if (_chapterNum <= 0 || _chapterNum > (int)GameAsset.AssetConstDefine.MainStageConst.MAX_CHAPTER_COUNT)
                return 0;

            int index = _chapterNum - 1;
            if (index >= chapterRewardList.Count)
                return 0;

            return (int)chapterRewardList[index];
        }

        /// <summary>
        /// Pads with zeros exactly as SetChapterClearCount does.
        /// </summary>
        public bool SetChapterRewardType(int _chapterNum, int _type)
        {
            if (_chapterNum <= 0 || _chapterNum > (int)GameAsset.AssetConstDefine.MainStageConst.MAX_CHAPTER_COUNT)
                return false;

            if (_chapterNum > chapterRewardList.Count)
            {
                int addCount = _chapterNum - chapterRewardList.Count;
                for (int i = 0; i < addCount; ++i)
                {
                    chapterRewardList.Add(0);
                }
            }

            int index = _chapterNum - 1;
            chapterRewardList[index] = _type;
            return true;
        }


        /// <summary>
        /// This setter and the two below store the value as given.
        /// </summary>
        public void SetDefenseCount(int _count)
        {
            defenseCount = _count;
        }
        public void SetDefenseScore(int _Score)
        {
            defenseScore = _Score;
        }
        public void SetDefenseBestScore(int _Score)
        {
            defenseBestScore = _Score;
        }

        public void SetWeeklyClearCount(int _count)
        {
            weeklyClearCount = _count;
        }

        /// <summary>
        /// Floors at 0, so a negative _count larger than the current total leaves 0.
        /// </summary>
        public void AddWeeklyClearCount(int _count)
        {
            weeklyClearCount += _count;
            if(weeklyClearCount <= 0)
                weeklyClearCount = 0;
        }

        public void SetClanID(int _clanID)
        {
            clanID = _clanID;
        }
        public void SetClanName(string _name)
        {
            clanName = _name;
        }
        public void SetClanJoinDate(long _joinTick)
        {
            clanJoinDate = _joinTick;
        }


        public void SetGachaPoint(int _point)
        {
            gachaPoint = _point;
        }
        /// <summary>
        /// No clamp, so a negative _point can take the total below zero.
        /// </summary>
        public void ChangeGachaPoint(int _point)
        {
            gachaPoint = gachaPoint + _point;
        }

        /// <summary>
        /// Maps the box type to one of three tick fields; any other type returns false and changes
        /// nothing.
        /// </summary>
        public bool SetBoxKeyTick(int _boxType, long _tick)
        {
            if (_boxType == (int)GameDefine.BoxType.BRONZE_BOX)
            {
                bronzeKeyTick = _tick;
            }
            else if(_boxType == (int)GameDefine.BoxType.SILVER_BOX)
            {
                silverKeyTick = _tick;
            }
            else if (_boxType == (int)GameDefine.BoxType.GOLD_BOX)
            {
                goldKeyTick = _tick;
            }
            else
            {
                return false;
            }
            return true;
        }
        public void SetRelayIndex(int _index)
        {
            relayIndex = _index;
        }
        /// <summary>
        /// Converts the stored tick through NetTimeUtil, the same conversion GetPvpRemainSecond
        /// uses.
        /// </summary>
        public System.DateTime GetRelayRecvDate()
        {
            return DordeRex.NetTimeUtil.TimeFromTimestamp((long)relayRecvTick);
        }

        public void SetRelayRecvTick(long _tick)
        {
            relayRecvTick = _tick;
        }
        /// <summary>
        /// This setter and the two below store the index as given, with no check.
        /// </summary>
        public void SetLevelupIndex1(int _index)
        {
            levelupIndex1 = _index;
        }
        public void SetLevelupIndex2(int _index)
        {
            levelupIndex2 = _index;
        }
        public void SetLevelupIndex3(int _index)
        {
            levelupIndex3 = _index;
        }
    }

}
