/*
 * Declares the public-field half of GuildData: counters, time ticks, bit-packed flag words and
 * lists. Nearly all of them are wrapped in Anti-Cheat Toolkit obscured types so their values stay
 * encoded in memory. The other half of the class fills these fields in its two constructors and
 * Init, and changes them through its setters. Because they are public fields, other code can also
 * read or write them directly, skipping those setters' range checks.
 */
namespace TalvoLio
{
    public partial class GuildData
    {
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong todayLoginTime;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt dungeonTicket;
        /// <summary>
        /// Init sets this to the current server tick rather than zero.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong houseEventTime;
        /// <summary>
        /// Bit mask of flags 0 to 23, read and written one bit at a time by GetHouseEventObj and
        /// SetHouseEventObj.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt houseEventObj;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt dailyStageHeart;

        /// <summary>
        /// Both constructors size this to SaveGuildParamIndex.MAX entries, and SetParam refuses any
        /// index outside the current count.
        /// </summary>
        public System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> paramList;


        /// <summary>
        /// Bit mask with one bit per UserOptionType below MAX_OPTION, built with 1L shifts so it
        /// can hold up to 64 options.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong optionData;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pvpPoint;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rideLevel;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rideExp;			// 애완동물 경험치
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong exploreTime;		// 탐험 끝나는 시간
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt exploreType;		// 어떤 종류의 탐험인지
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt questClearCount;		// 일일 퀘스트 완료 개수
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt iconIndex;
        /// <summary>
        /// Indexed by chapter number minus one; the setter grows the list with zeros when a later
        /// chapter is written first.
        /// </summary>
        public System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> chapterClearList;		// 챕터별 클리어 카운트
        public System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> chapterRewardList;		// 챕터별 보상 단계

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong guildFlag;
        /// <summary>
        /// Both constructors guarantee at least four entries, so SetIdKey accepts indexes 0 to 3
        /// even on a fresh object.
        /// </summary>
        public System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredLong> idKeyList;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredString recommendName;		// 첫 로그인 시 추천 닉네임



        /// <summary>
        /// SetPvpRemainSecond stores now plus seconds times 1000, and GetPvpRemainSecond turns it
        /// back into a DateTime through NetTimeUtil.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong pvpWaitTimeTick;	    // pvp 대기시간 tick

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt weeklyCount;		// 주간 이용 회수
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pvpMatchPoint;		// PVP 강제매칭 포인트
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt vipPoint;
        /// <summary>
        /// Plain ints, not obscured, unlike the lists around it.
        /// </summary>
        public System.Collections.Generic.List<int> pvpKnightList;              // PVP 노블레스 영웅

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defenseCount;		    // 수호 몬스터 방어전 남은 도전 회수
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defenseScore;			//수호 몬스터 방어전 이번 도전 결과 점수
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt defenseBestScore;		//수호 몬스터 방어전 최고 기록 점수

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt weeklyClearCount;		// 주간 보스를 클리어한 횟수

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt clanID;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredString clanName;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong clanJoinDate;

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gachaPoint;

        /// <summary>
        /// These three ticks are written by box type through SetBoxKeyTick.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong bronzeKeyTick;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong silverKeyTick;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong goldKeyTick;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt relayIndex;
        /// <summary>
        /// GetRelayRecvDate converts this tick to a DateTime.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong relayRecvTick;

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt levelupIndex1;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt levelupIndex2;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt levelupIndex3;

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt undeadStageID;    // 언데드 몬스터 방어전
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt adGemReward;      // AD 광고보기 - Gem
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt adBreadReward;    // AD 광고보기 - Bread
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt raidRechargeCount; // 자유구입레이드 기본횟수초과 충전회수

    }

}
