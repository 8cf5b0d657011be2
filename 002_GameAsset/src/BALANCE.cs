/*
 * Balance tuning: named constants for costs, rewards, chances, unlock levels and timers, plus
 * static formulas that turn a level, grade, rank or VIP level into a cost, cap or count. The
 * formulas depend only on their arguments and on constants here, in MAX and in
 * ITEMCODE_MAGICSTONE, so they can be called in any order. The only shared state is the single
 * System.Random that GetRandomEquipRarity draws from. The item code and grade lookups return 0
 * when the input matches no case, so callers should treat 0 as no result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 게임밸런스를 정의한 곳이다.
/// </summary>
public static partial class BALANCE
{
	public const int EQUIP_HISTORY_REWARD_COUNT = 10;

	//2016. 2. 24 통합
	public const int CLAN_LEVELUP_POINT		= 100000;	//클랜 레벨 업 포인트 단위					
	public const int VIP_LEVEL_REPEATMODE	= 2;     //체험 모드 사용 조건

	//2015. 11. 28 재료 조합 확률
	public const int ComposeCommonItemRate			= 80;
	public const int ComposeRareItemRate			= 95;

	//============2015. 09. 11 
	public const int HeartBonusGuildLevelUp			= 10;
	public const float DispatchBoostValue			= 0.6f;     //파견 부스트 비교값
	/// <summary>
	/// CooltimeEvade uses this as the amount the value drops per grade above grade 5.
	/// </summary>
	public const float DispatchBoostValue2			= 0.3f;		//파견 부스트 변경값 -> 회회 부스트 시간 축소 등일 때 적용된다
	

	//============2015. 09. 03 
	public const int PvpWinRewardGold			= 1000;
	public const int PvpWinRewardCoin			= 10;
	public const int PvpLoseRewardGold			= 500;
	public const int PvpLoseRewardCoin			= 5;
	/// <summary>
	/// Points per league step in GetPvpLeague: 0 to 199 points is league 1, 200 to 399 is league 2,
	/// and so on up to league 10.
	/// </summary>
	public const int LeaguePoint				= 200;
	
	public const int PvpWinRewardPoint			= 5;
	public const int PvpLoseRewardPoint			= 0;
	

	//============2015.08.26 

	public const int	CostBread				= 20;
	public const int	CostScroll				= 20;
	public const int	CostPvp					= 5;
	public const int	BuyScrollAmount			= 10;
	public const int	CostRevive				= 5;

	//============2015.08.25
	public const int StageTimeBase			= 50;					//스테이지 시간 기준값

	//============2015.07.28 스킬 및 스테이 조정 

	public const float UltimateChargeRate			= 0.012f;				//몬스터몇마리잡고 기본필살기 충전값
	public const float LevelUpAttack				= 0.1f;					//레벨업당 공격력 배율

	public const int CriticalPower_Base				= 20;					//기본 치명타 데미지 비율
	public const int CriticalRate_Base				= 1;					//기본 치명타 확률 

	public const int GoldItemValue1					= 10;
	public const int GoldItemValue2					= 50;
	public const int GoldItemValue3					= 100;
	public const int GoldItemValue4					= 200;

	//===========2015.06.14 재료상점 갱신
	public const int MaterialShopRefreshCost			= 10;	

	//===========2015.06.04
	public const int ItemCombineCount				= 5;	




	//우선순위 갱신 포인트	
	//=======소비재========
	public const int HungryLimit					= 40;

	public const int KnightLevelUpExp				= 100;	//경험치 강제 100

	//================무기 장착 상한치=============
	public const int EquipChance_Grade1				= 1000;
	public const int EquipChance_Grade2				= 300;
	public const int EquipChance_Grade3				= 100;
	public const int EquipChance_Grade4				= 50;
	public const int EquipChance_Grade5				= 10;

	//================코스튬 장착 상한치=============
	public const int CostumeChance_Grade1				= 380;
	public const int CostumeChance_Grade2				= 300;
	/// <summary>
	/// GetKeyCount_Rank uses this as its unit next to a fixed 1250, so changing it changes every
	/// key split there.
	/// </summary>
	public const int CostumeChance_Grade3				= 250;
	public const int CostumeChance_Grade4				= 100;
	public const int CostumeChance_Grade5				= 10;

		//============슈퍼 랜덤 박스
	public const int MaterialGoodsChance_Grade1				= 1000;
	public const int MaterialGoodsChance_Grade2				= 300;
	public const int MaterialGoodsChance_Grade3				= 100;
	public const int MaterialGoodsChance_Grade4				= 10;

	//================루비큐브 상점 상한치=============
	public const int RedCubeGoodsChance_Grade1				= 1000;
	public const int RedCubeGoodsChance_Grade2				= 300;
	public const int RedCubeGoodsChance_Grade3				= 100;
	


	//=================  Part 2 입고 
	//에이전트가 파견에 중복으로 상점에 들어가는 것을 방지하는 목적 
	
	public const int DeliveryExp_Unit = 10;
 	public const float DeliveryExp_AddRate	= 1.0f;				// 2014.12.19 넘길 포인트 트라이앵글 형식의 배율 거리 예) (마농가격 + 0.05) * 퀘스트 레벨값
	

	//=================  Part X 럭키오락실 
	public const int BuildExp_Unit = 500;
	public const float BuildExp_AddRate	= 1.0f;

	public const int StartGuildGold	= 5000;			//길드 생성 당시의 클랜골드 수량 
	public const int StartGuildCash	= 0;			//길드 생성 당시의 클랜 다이아 수량 
	public const int StartGuildBuildPoint = 10;			//길드 생성시 기본 BUild Point

	public const short StartCharacterSlot						= 1;

	public const int StartKnightLevelGrade	= 1;        
	public const int StartKnightWeaponLevel	= 0;



	public const int DeliveryQuestItem_Min	= 1;				// 2014.12.19 퀘스트 요구아이템 최소값
	public const int DeliveryQuestItem_Max	= 999;
	public const int DeliveryQuestItem_LevelRate	= 10;	// 2014.12.19 퀘스트 레벨당 수량 배율




	//================================메일 =============================================
	public const long DefMailKeepTime        = 1000 * 60 * 60 * 24 * 7;	    //아이템을 받느냐에 따라서 달라지는  
	public const long MailKeepTime_Item      = 1000 * 60 * 60 * 24 * 3;	    //아이템을 받느냐에 따라서 달라지는  

    public const int GuildLevelupBuildPoint = 1;

	

	public const int DeliveryQuestRefreshCash	= 5;				// 2014.12.19 퀘스트 새로고침 다이야


	//================================빌딩 관련 기본값 ===============================

	
	//빌딩 포인트 
	public const int PointBuild_Base = 1;				// 진행 최초값 A * Level
	public const int PointBuild_Add_Level = 1;				// 진행 키울때 추가값	


	//골드박스
	public const int GoldBox_Base = 2000;				
	public const int HappyPoint_Base = 10;

	//햅삐지수 
	//득달 포인트 
	public const int BuildEnergy_Base = 80;					
	public const int BuildEnergy_Add = 40;					
	public const int GoldBox_Add_LEVEL = 0;

	public const int ProductBuild_Base = 1;
	public const int ProductBuild_MAX = 100;


    //======================캐시==============
    public const int Cost_Cash_EquipSlotExtend = 40;

	//======================능력치 배율==============
	public const float KnightMaxHp				= 1.0f;
	public const float KnightAttack				= 1.0f;
	public const float KnightDefence			= 1.0f;
	public const float KnightCriticalPow		= 1.0f;
	public const float KnightCriticalPct		= 1.0f;

	public const float EquipMaxHp				= 1.0f;
	public const float EquipAttack				= 1.0f;
	public const float EquipDefence				= 1.0f;
	public const float EquipCriticalPow			= 1.0f;
	public const float EquipCriticalPct			= 1.0f;
	public const float EquipExSkillPow			= 1.0f;
	public const float EquipUltimatePow			= 1.0f;
	public const float EquipUltimateSpd			= 1.0f;

	public const float MinDamage				= 1.0f;

	public const int KnightLevelupCost_Grade	= 500;
	public const int KnightLevelupCost_Level	= 500;

	public const int DeliveryQuest_Grade1		= 20;
	public const int DeliveryQuest_Grade2		= 40;
	public const int DeliveryQuest_Grade3		= 60;
	public const int DeliveryQuest_Grade4		= 80;
	public const int DeliveryQuest_Grade5		= 100;

	public const int SkillUpgradeWeaponLevel_1	= 0;
	public const int SkillUpgradeWeaponLevel_2	= 0;
	public const int SkillUpgradeWeaponLevel_3	= 3;

	public const int GuildLV_Chat				= 5;
	public const int GuildLV_Quest				= 5;
	public const int GuildLV_PVP				= 10;
	public const int GuildLV_WEEKLY				= 15;
	public const int GuildLV_DEFENSE			= 20;
	public const int GuildLV_ARENA				= 25;
	public const int GuildLV_ITEMSELL			= 7;
	public const int GuildLV_ITEMCOMBINE		= 5;

	public const int ARENA_ENEMY_COUNT			= 10;
	public const int ENERGY_CLEAN				= 5;
	public const int ENERGY_PRODUCT				= 80;

	public const int LevelUpHP					= 10;
	public const int LevelUpEnemyHp				= 16;
	public const int LevelUpEnemyAtk			= 10;

	public const int BonusRewardItemRate		= 20;


	/// <summary>
	/// 2000 times 4 to the power (grade - 1): grade 1 costs 2000, grade 2 costs 8000 and grade 3
	/// costs 32000. The double result fits in int only up to grade 11.
	/// </summary>
	public static int CostCombine(int _itemGrade) { return (int)(2000.0 * Math.Pow(2, ((_itemGrade - 1) * 2))); }
	/// <summary>
	/// Grades 6 and above use a flat 200 plus 100 per upgrade, so grade 6 with upgrade 2 gives 400.
	/// Lower grades give (grade - 1) * 10 + upgrade + grade, so grade 3 with upgrade 2 gives 25.
	/// </summary>
	public static int CostUpgradeEquip(int _grade, int _upgrade)
	{
        if (_grade >= 6)
	        return (200 + (_upgrade * 100));
        else
            return ((_grade - 1) * 10) + _upgrade + _grade;
                
	}
	
	/// <summary>
	/// Below level 100 the cost is a cubic in level + 1. From level 100 it is level *
	/// RarityUpgradeGold2 * 1.3. Level 0 gives 1286.55, which ends as 1200. Level 99 gives about
	/// 153128, which ends as 153100. Level 100 gives 1,300,000, a large step up.
	/// </summary>
	public static int CostLevelUp(int _level)
	{
		int _level2 = _level + 1;
		float _result = 2000000.0f;
		
		if (_level >= 100) {
			//업그레이드 무기 강화비용 
			_result = ((float)_level * BALANCE.RarityUpgradeGold2) * 1.3f;
		} else {
			//초기 무기강화 비용 4/6
			_result = 0.1832f * Mathf.Pow(_level2, 3) - 8.5731f * Mathf.Pow(_level2, 2) + 549.14f * _level2 + 745.8f;
		}
		
		// The cast applies before the division, so this truncates the float and then drops the
		// last two digits with integer division.
		return (int)_result / 100 * 100;
	}

	/// <summary>
	/// Chapter is clamped to 1..40, so 0 or a negative counts as 1 and anything over 40 counts as
	/// 40. The bonus is (30 + 10 * mapOrder), grown 3% per chapter and truncated: chapter 5 with
	/// map order 0 gives 30 * 1.15 = 34.5, so 34.
	/// </summary>
	public static int BossPlusHp(int _chapter, int _mapOrder)
	{
		_chapter = Math.Min(_chapter, 40);
		_chapter = Math.Max(_chapter, 1);

        int _result = (int)((30 + (10 * _mapOrder)) * (1.0f + (_chapter * 0.03f)));
        
        return _result;
	}

	/// <summary>
	/// Linear in rarity, adding 0.1 per step: rarity 1 gives 0.9 and rarity 2 gives about 1.0.
	/// </summary>
	public static float RarityValue(int _rarity) { 
        return 0.8f + _rarity*0.1f;
    }

	/// <summary>
	/// 2 to the power (grade - 1), capped at 1024, which is reached at grade 11. Grade 0 or below
	/// gives 0.5 or less, which casts to 0.
	/// </summary>
	public static int CostMedicine(int _levelGrade)
	{
		int _result = (int)Math.Pow(2, _levelGrade - 1);
		if (_result > 1024)
			_result = 1024;

		return _result;
	}
    /// <summary>
    /// The same power-of-four curve as CostCombine but with a base of 10000: grade 1 costs 10000
    /// and grade 2 costs 40000. The result fits in int only up to grade 9.
    /// </summary>
    public static int CostCompose(int _grade) { return (int)(10000.0 * Math.Pow(2, ((_grade - 1) * 2))); }
	
	
	/// <summary>
	/// Adds one step per 100 levels above 14, truncated and then held to 1..100. Level 364 gives
	/// 350 * 0.01 = 3.5, so 3. Every level up to 213 gives 1.
	/// </summary>
	public static int DispachLevel(int _dispatchLevel) 
	{
        int _reault = (int)((_dispatchLevel - 14) * (1f / 100f));
        _reault = Math.Max(1, _reault);
        if (_reault >= 100)
            _reault = 100;

        return _reault;
	}

///  <summary>
///  연맹 단계를 검색한다
///  </summary> 
	public static int GetPvpLeague(int _pvpPoint) {

        // Integer division by LeaguePoint (200) plus one, clamped to 1..10. 450 points gives
        // league 3, 1800 or more gives 10, and negative points give 1.
        int _result = (_pvpPoint / BALANCE.LeaguePoint) + 1;
        _result = Math.Max(_result, 1);
        _result = Math.Min(_result, 10);

        return _result;
        
	}
	
	/// <summary>
	/// Grades below 6 give 6 - grade. From grade 6 the value starts at 1.0 and drops by
	/// DispatchBoostValue2 (0.3) per grade above 5, so grade 6 gives 0.7 and grade 7 gives 0.4. The
	/// result is held to 0.1..6, so grade 9 and above give 0.1 and grade 0 or below give 6.
	/// </summary>
	public static float CooltimeEvade(int _levelGrade) {
        float _result = 9;
        if (_levelGrade < 6)
        {
            _result = 6 - _levelGrade;
        }
        else
        {
            _result = 1- DispatchBoostValue2 * (_levelGrade-5);
        }

        if (_result < 0.1f)
            _result = 0.1f;
        else if (_result > 6.0f)
            _result = 6.0f;

        return _result;
	}

	/// <summary>
	/// Share of a reward by slot: indexes 0 and 3 give the full amount, 1 gives half and 2 gives a
	/// quarter. Any other index gives 0.
	/// </summary>
	public static float RewardDispachRate(int _rewardIndex)
	{
		float _percent = 0f;
		switch (_rewardIndex) {
		case 0: _percent = 1.00f; break;
		case 1: _percent = 0.50f; break;
		case 2: _percent = 0.25f; break;
        //2015.04.20 해피 박스 특수 발동 보상 수량 100% 
		case 3: _percent = 1.0f; break;
		}				
		return _percent;
	}

	/// <summary>
	/// 20 plus 10 per rank: rank 0 gives 20 and rank 3 gives 50.
	/// </summary>
	public static int RewardArenaCount(int _rank)
	{
		return _rank * 10 + 20;
	}

	/// <summary>
	/// Grows with the count of earlier uses as (count + 1) * 5 * build level, computed in long and
	/// cast to int. Build level 2 costs 10, 20 and 30 for counts 0, 1 and 2.
	/// </summary>
	public static int CostBonusAction(int _buildLevel, long _count)
	{
		return (int)((_count + 1) * 5 * _buildLevel);
	}

	/// <summary>
	/// (quest level + 1) * (refresh count + 4): quest level 2 costs 12 on the first refresh, then
	/// 15, then 18.
	/// </summary>
	public static int CostRefreshQuest(int _questLevel, int _refreshCount)
	{
		return (_questLevel + 1) * (_refreshCount + 4);
	}
    //파견 스피드업 비용 
	public static int CostDispatchComplete(int _dispatchLevel, long _timeSpan)
	{
		// Divides level * 4 * timeSpan by 37,800,000, adds 1, then truncates. Level 5 with a
		// timeSpan of 37,800,000 costs 21, and a zero timeSpan costs 1.
		return (int)((float)(_dispatchLevel * 4) * (float)_timeSpan / 37800000f + 1f); 
	}


    /// <summary>
    /// Relative weights for GetRandomEquipRarity. They sum to 1253, so a grade's chance is its
    /// weight over 1253: about 47.9% for grade 1 and about 0.24% for grade 5.
    /// </summary>
    public const int RandEquipGrade_Grade1 = 600;      //1등급 랜덤 강화석 60%      
    public const int RandEquipGrade_Grade2 = 400;      //1등급 랜덤 강화석 40%
    public const int RandEquipGrade_Grade3 = 200;      //3등급 랜덤 강화석 20%
    public const int RandEquipGrade_Grade4 = 50;      //주간 무기 강화석 5% 
    public const int RandEquipGrade_Grade5 = 3;        //주간 무기 강화석 0.3%

	/// <summary>
	/// One generator is created with the class and shared by every call, so repeated calls continue
	/// a single sequence.
	/// </summary>
	private static System.Random random = new System.Random();
	/// <summary>
	/// Weighted pick: draws a value from 0 to 1252 and walks the running sum of the weights,
	/// returning the first grade whose sum exceeds the draw. A draw of 700 passes 600 and stops at
	/// 1000, giving grade 2. The draw is always below the total, so the loop always assigns a
	/// grade.
	/// </summary>
	public static int GetRandomEquipRarity()
	{
		int rarity = 1;	// default rarity
		List<int> rate = new List<int>();

        rate.Add(RandEquipGrade_Grade1);
        rate.Add(RandEquipGrade_Grade2);
        rate.Add(RandEquipGrade_Grade3);
        rate.Add(RandEquipGrade_Grade4);
        rate.Add(RandEquipGrade_Grade5);

        int _total = 0;
        foreach (var r in rate)
            _total+=r;


		int val = random.Next(0, _total);
		int comulValue = 0;
		for (int i = 0; i < rate.Count; i++) {
			comulValue += rate[i];
			if (val < comulValue) {
				rarity = i + 1;
				break;
			}
		}

		return rarity;
	}

    #region "WeeklyEquipRarity 강화석 확률관련 부분 "
    //에 그레이더가 졌을 때의 기본 확률값 
    public const int WeeklyEquipGrade_Grade1 = 200;
    public const int WeeklyEquipGrade_Grade2 = 100;
    public const int WeeklyEquipGrade_Grade3 = 36;
    public const int WeeklyEquipGrade_Grade4 = 16;
    public const int WeeklyEquipGrade_Grade5 = 2;
    public const float WeeklyEquipGrade_Add = 0.10f;


    
    #endregion

	public const int PvpMatchPoint		= 30;		//플레이어 2~3등급 이상 차이나면 매칭 금지 
	public const int FriendCorpRewardCoin=5;
	public const int RecommendFriendCash=20;

    public const int MaterialGacha_Grade1 = 800;
    public const int MaterialGacha_Grade2 = 200;
    public const int MaterialGacha_Grade3 = 100;
    public const int MaterialGacha_Grade4 = 10;
	public const float RecommendBillingCash=0.10f;
	public const int PvpUserSearchRange =15; 
	public const int PvpMatchPointRange = 3; 
	public const int PvpSearchWaitTime = 10*60; //10분 매칭 스킵 
	public const int LimitWeeklyCount = 3;              //주간 무기 강화 보스에서 하루에 최대 3번만 획득 가능  
	public const int LimitDefenseCount = 2;				//사투 프로젝트에서 하루에 최대 2번만 획득 가능  


	public const int PvpDefenceWinPoint = 3;
	public const int PvpDefenceLosePoint = -3;

	//2015. 03. 30
	public const int Cost_InitPvpSearchTime = 1;			// 목표) 연맹전 대진표 초기화
	/// <summary>
	/// At 200 points per league this is exactly the league 10 threshold: 1800 / 200 + 1 = 10.
	/// </summary>
	public const int MaxPvpLeaguePoint = 1800;


	public const DayOfWeek PvpWeeklyRankWeek = DayOfWeek.Monday;			//매주월요일
	public const int PvpWeeklyRankWaitTime = 144 * 60;

	public const int PvpWeeklyRankHour = 5;									//주간 정책 노드 PVP 
	public const int PvpWeeklyRankMinute = 0;
	public const int PvpWeeklyRankProtect = 30;								//30분간 피해자 없음 보상 		
		
	//============2016. 01. 20 길드 디팬스 
	public const int InitDefenceRank_Hour = 23;
	public const int InitDefenceRank_Minute = 50;
	public const int InitDefenceRank_Protect = 10;



    //============2016. 02. 07 레이드 무적 시간 
    public const int ClanRaidProtect_Minute = 30;





	//======2015. 11. 20 그룹 로직 

	//Date	  : 2015-11-18 오후 2:06		
	public const int	ClanCreateLimitLevel = 5;	//길드 생성 제한 레벨
	public const int	ClanCreateGold		 = 1000000;			//길드 생성 제한 금액
	public const int	ClanJoinWaitMinute 	 = 10;	//길드 가입 대기 시간
	public const int    MaxSearchClanCount	 = 50;	//탐색 가능한 길드 개수 
	public const int	MaxClanRequestCount  = 5;	//최대 가입 신청 개수

	//======길드 레이드 
	public const int	StartClanBattle_Hour		= 22;	    //22시 시작 
	public const int	StartClanBattle_Minute		= 0;
	public const int	ClanBattle_PlayTime			= 2*60;	//2시간 
	public const int	ClanBattle_WaitTime			= 10;	//10분 
	public const int	ClanBattle_MinUser			= 12;
	public const int	ClanBattle_MaxUser			= 20;



	
	//============ 2015.11.06 UI 용 기본값
	public const int DefQuestListCount					= 5;	//메인에 보여질 5개 
	public const int MaxQuestListCount					= 10;	//메인에 보여질 10개 
	
	public const int MaxAttackUI						= 5000;
	public const int MaxCollectUpgradePiece				= 600;  //무기 강화석 조각 모음집 최대값 


	//무기강화석 조합 비율 
	public const int CombineRarityStoneProperty = 100;

	//필요 강화석 장착 개수 Upgrade1 Count -> 등급	
	public const int RarityUpgradeStoneCount1	= 1;
	public const int RarityUpgradeStoneCount2	= 2;
	public const int RarityUpgradeStoneCount3	= 4;
	public const int RarityUpgradeStoneCount4	= 7;
	public const int RarityUpgradeStoneCount5	= 10;
	public const int RarityUpgradeStoneCount6	= 10;

	//강화비용
    public const int RarityUpgradeGold1 = 3000;
    /// <summary>
    /// CostLevelUp also uses this as its per-level factor from level 100, and
    /// GetRewardClearTicketCount uses it as its point threshold, so changing it changes both.
    /// </summary>
    public const int RarityUpgradeGold2 = 10000;
    public const int RarityUpgradeGold3 = 30000;
    public const int RarityUpgradeGold4 = 90000;
    public const int RarityUpgradeGold5 = 300000;
    public const int RarityUpgradeGold6 = 300000;

 
	public const int EquipExtractionCost = 3;


	public const int EquipGachaRewardPoint = 5;

	public const int MaterialShopInitTime = 6;


	/// <summary>
	/// Maps stone types 0 to 4 onto the five ITEMCODE_MAGICSTONE codes. Any other type gives 0.
	/// </summary>
	public static int GetItemCodeToMagicStone( int _type )
	{
		switch (_type) {
		case 0: return ITEMCODE_MAGICSTONE.EQUIP_1;
		case 1: return ITEMCODE_MAGICSTONE.EQUIP_2;
		case 2: return ITEMCODE_MAGICSTONE.EQUIP_3;
		case 3: return ITEMCODE_MAGICSTONE.EQUIP_4;
		case 4: return ITEMCODE_MAGICSTONE.EQUIP_5;
		}	
		return 0;
	}


	/// <summary>
	/// Types 0 to 4 give the five consecutive upgrade piece codes 10009101 to 10009105. Other types
	/// give 0.
	/// </summary>
	public static int GetItemCodeToUpgradePiece( int _type )
	{
		switch (_type) {
		case 0:return 10009101;
		case 1:return 10009102;
		case 2:return 10009103;
		case 3:return 10009104;
		case 4:return 10009105;
		}	
		return 0;
	}

	/// <summary>
	/// True only for the five codes GetItemCodeToUpgradePiece can return, so it also rejects that
	/// method's 0.
	/// </summary>
	public static bool IsItemCodeToUpgradePiece( int _itemCode )
	{
		switch (_itemCode) {
		case 10009101:
		case 10009102:
		case 10009103:
		case 10009104:
		case 10009105:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Types 0 to 4 give codes 10010001 to 10010005, in the same index order as the piece codes.
	/// Other types give 0.
	/// </summary>
	public static int GetRarityStoneCode( int _type )
	{		
		switch (_type) {
		case 0: return 10010001;
		case 1: return 10010002;
		case 2: return 10010003;
		case 3: return 10010004;
		case 4: return 10010005;
		}	
		return 0;
	}

	/// <summary>
	/// Takes a piece code and returns the stone code at the same index, so 10009103 gives 10010003.
	/// Unknown codes give 0.
	/// </summary>
	public static int GetRarityStoneCodeToUpgradePieceCode( int _itemCode )
	{		
		switch (_itemCode) {
		case 10009101: return 10010001;
		case 10009102: return 10010002;
		case 10009103: return 10010003;
		case 10009104: return 10010004;
		case 10009105: return 10010005;
		}	
		return 0;
	}

	/// <summary>
	/// Grades 1 to 6 need 1, 2, 4, 7, 10 and 10 stones, and grades outside that range give 0. Grade
	/// is 1-based here, unlike the type lookups above.
	/// </summary>
	public static int GetNeedRarityItemCount( int _grade )
	{
		switch (_grade) {
		case 1: return RarityUpgradeStoneCount1;
		case 2: return RarityUpgradeStoneCount2;
		case 3: return RarityUpgradeStoneCount3;
		case 4: return RarityUpgradeStoneCount4;
		case 5:	return RarityUpgradeStoneCount5;
		case 6:	return RarityUpgradeStoneCount6;
		}
		return 0;
	}

	/// <summary>
	/// Grades 1 to 6 cost RarityUpgradeGold1 to RarityUpgradeGold6. Other grades give 0.
	/// </summary>
	public static int GetRarityUpgradeGold( int _grade )
	{
		switch (_grade) {
		case 1: return RarityUpgradeGold1;
		case 2: return RarityUpgradeGold2;
		case 3: return RarityUpgradeGold3;
		case 4: return RarityUpgradeGold4;
		case 5:	return RarityUpgradeGold5;
		case 6:	return RarityUpgradeGold6;
		}
		return 0;
	}

	/// <summary>
	/// Grade is capped at 5, so grade 6 and above share grade 5's value. The factor (4.8 - 0.8 *
	/// grade) / (grade squared + 2) falls as grade rises, and 3 / (rarity + 3) falls as rarity
	/// rises. Grade 1 with rarity 0 gives about 1.33; grade 2 with rarity 3 gives 3.2 / 6 * 0.5,
	/// about 0.27.
	/// </summary>
	public static float GetProertyRarityUpgrade( int _grade, int _rarity )
	{ 
		if( _grade >= 6)  _grade = 5;

        return (4.8f - (_grade * 0.8f)) / (_grade * _grade + 2) * (3.0f / (_rarity+3));
		
	}

	/// <summary>
	/// Box types are 1-based here: types 1 to 3 give three consecutive codes, and any other type
	/// gives 0.
	/// </summary>
	public static int GetClanBoxItemCode( int _boxType )
	{
		switch (_boxType) {
		case 1: return 10012001;
		case 2: return 10012002;
		case 3: return 10012003;
		}
		return 0;
	}

	
	//상자 오픈에 사용할 랜덤 카운트
	//	-> 파란 상자 20% / 노랑 상자 10% / 빨간 상자 4% 의 확률로 코스튬 획득
	public static int[] GetKeyCount_Rank( int _rank )
	{
		int[] _keys = new int[3];
		// The key is (51 - rank) units of 250. Index 2 counts 1250 blocks and index 1 counts the
		// remaining 250 units, so for ranks up to 51 they equal (51 - rank) / 5 and its remainder.
		// Rank 3 gives 12000: nine 1250s, then 750, which is three units. Index 0 comes out 0 for
		// every rank with these values. Ranks above 51 give a negative key and negative counts.
		int _key = (51 - _rank) * BALANCE.CostumeChance_Grade3;
		_keys [2] = _key / 1250;
		_keys [1] = (_key - _keys [2] * 1250) / BALANCE.CostumeChance_Grade3;
		_keys [0] = (_key - _keys [2] * 1250 - _keys [1] * BALANCE.CostumeChance_Grade3)/50;
		
		return _keys;
	}

    /// <summary>
    /// 강화용 재화 할당량 
    /// </summary>
    /// <param name="_count"></param>
    /// <returns></returns>
    public static int GetVipLevelToQuestCount(int _count)
    {
        // Counts 1 to 5 give 0, counts 6 to 9 give 1, 4, 8 and 12, and counts of 10 and above give
        // 15. Zero or negative counts give 0.
        switch (_count)
        {
            case 1: return 0;       //+1
            case 2: return 0;       //+2
            case 3: return 0;	    //+3
            case 4: return 0;       //+4
            case 5: return 0;       //+5
            case 6: return 1;       //+6
            case 7: return 4;       //+7
            case 8: return 8;       //+8
            case 9: return 12;      //+9
            case 10: return 15;     //+10
            default: if (_count > 10) return 15; else break;
        }
        return 0;
    }

    public static int GetQuestMaxCount(int _vipLevel)
    {
        // VIP 0 gives 5, and the count steps up by one at VIP 1, 4, 8, 12 and 15, then stays at 10
        // above 15. Negative levels give 5.
        switch (_vipLevel)
        {
            case 0: return 5;
            case 1: return 6;
            case 2: return 6;
            case 3: return 6;
            case 4: return 7;
            case 5: return 7;
            case 6: return 7;
            case 7: return 7;
            case 8: return 8;
            case 9: return 8;
            case 10: return 8;
            case 11: return 8;
            case 12: return 9;
            case 13: return 9;
            case 14: return 9;
            case 15: return 10;
            default: if (_vipLevel > 15) return 10; else break;
        }
        return 5;
    }


    /// <summary>
    /// 성장던젼
    /// </summary>
    /// <param name="_vipLevel"></param>
    /// <returns></returns>
    public static int GetStageHeartMaxToVipLevel(int _vipLevel)
    {
        //기본 상한치
        int _result = MAX.STAGE_HEART;

        // Only positive VIP levels add a bonus, 5 per level plus 5. With MAX.STAGE_HEART at 30,
        // VIP 3 gives 50 and VIP 0 stays at 30.
        if (_vipLevel > 0)
        {
            _result += (_vipLevel * 5) + 5;
        }

        return _result;
    }


    /// <summary>
    /// 연맹전
    /// </summary>
    /// <param name="_vipLevel"></param>
    /// <returns></returns>
    public static int GetPvpHeartMaxToVipLevel(int _vipLevel)
    {

        //기본 상한치
        int _result = MAX.PVP_HEART;
        // The bonus over MAX.PVP_HEART (9) comes from a table: none for VIP 0 to 2, rising to +11
        // at VIP 15 for a total of 20. Levels outside 0 to 15 match no case and get the base 9.
        switch (_vipLevel)
        {
            case 0: break;
            case 1: break;
            case 2: break;
            case 3: _result += 1; break;
            case 4: _result += 1; break;
            case 5: _result += 2; break;
            case 6: _result += 2; break;
            case 7: _result += 3; break;
            case 8: _result += 4; break;
            case 9: _result += 5; break;
            case 10: _result += 6; break;
            case 11: _result += 7; break;
            case 12: _result += 8; break;
            case 13: _result += 9; break;
            case 14: _result += 10; break;
            case 15: _result += 11; break;
        }
        return _result;
    }

    /// <summary>
    /// 만능 열쇠 숫자
    /// </summary>
    /// <param name="_vipLevel"></param>
    /// <param name="_vipPiont"></param>
    /// <returns></returns>
    public static int GetRewardClearTicketCount(int _vipLevel, int _vipPiont)
    {
        int _result = 0;
        int _vipPoint = 0;

        _result = _vipLevel;
        // The result starts as the VIP level. Only at VIP 15 and above with more than 10,000
        // points (RarityUpgradeGold2) does the excess add one ticket per 2,000 points
        // (GoldBox_Base). VIP 15 with 16,500 points gives 15 + 3 = 18; VIP 14 gives 14 whatever
        // the points.
        if ((_vipLevel >= 15) && ((_vipPiont - BALANCE.RarityUpgradeGold2) > 0))
        {
            _vipPoint = _vipPiont - BALANCE.RarityUpgradeGold2;
            _vipPoint = _vipPoint / BALANCE.GoldBox_Base;
            if (_vipPoint < 0)
            {
                _vipPoint = 0;
            }
        }
        
        return (_result + _vipPoint); 
    }
}
