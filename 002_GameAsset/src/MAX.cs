using UnityEngine;

/// <summary>
/// 값의 당연한 범위 값. Access에서 수행하거나 예약 시점의 에러를 방지하기 위함 
/// </summary>
public static class MAX {
	public const int LEAGUE = 10;
	/// <summary>
	/// Holding caps; GOLD sits just under int.MaxValue.
	/// </summary>
	public const int	GOLD 	= 999999999;	//최대 보유량 
	public const int    CASH 	= 999999;
	public const int COIN 		= 99999;
    public const int REDCUBE = 99999;
    public const int DIAMOND = 99999;
    public const int Clover = 99999;

    public const int INVEN_GUILD = 72;
    public const int FLAG = 60;
    public const int CLANFLAG = 30;

	/// <summary>
	/// Stages per chapter.
	/// </summary>
	public const int	MAPORDER			= 3;			//챕터당 스테이지 수
    public const int	MAPITEM				= 25;
	public const int    MAXBULLETKIND       = 25;
	public const int	STAGE				= 90;
	public const int	WORLD				= 2;
	public const int	BUILD				= 17;
    public const int	BUILD_LEVEL			= 5;				//빌딩의 레벨 단계 
	public const int	FOOD				= 10;				

	public const int	INVEN_PET			= 108;
	public const int	MY_PET				= 2;
	public const int	MAXABILITY				= 5;	//능력치 관리 속성값				
	public const int	INVENTAB			= 8;				//창고 탭 
	public const float	WORLDRADIUS			= 78.5f;
	public const int	ITEM_GRADE			= 6;				//아이템 등급 6등급 
	public const int	EQUIP_GRADE			= 5;		//무기 등급 
	public const int	KNIGHTS				= 12;				//기존의 KNIGHT_GROUP_COUNT 3명 증가 
    public const int    GAME_KNIGHTS		= 3;				//가용 출전 용사 수 

	public const int	ACTION_ENERGY		= 100;				//용사 최대 
	
	public const int	EQUIP_ITEM			= 16;				//장착 무기 수 
	public const int	INVEN_EQUIP			= 200;					//무기 인벤토리 
	public const int	INVEN_CASHEQUIP		= 300;					//캐시 아이템 인벤토리 

	public const int	GUILD_LEVEL			= 120;			//길드 구성원 10명 + 20레벨로 선정 
	public const int	GUILD_MEDALPOINT	= 1000;			//길드 기여도 연산 용도 1000 
	public const int	KNIGHT_TRAINING		= 10;		//용사의 수행 횟수 //창조 장비 150% 공식 15 증가마다 +50%
	public const int	WEAPON_LEVEL		= 59;			//무기단계 무기단계 당 60% 
	public const int	KNIGHT_LEVEL_GRADE	= 14;		//용사 : 레벨단계 	
	public const int	KNIGHT_LEVEL		= 140;		//용사 : 레벨
	public const int    KNIGHT_SKILL		= 3;		//용사 : 스킬 슬롯 3개

	/// <summary>
	/// Base stage heart cap; BALANCE.GetStageHeartMaxToVipLevel adds VIP bonuses on top of it.
	/// </summary>
	public const int	STAGE_HEART			= 30;		//스테이지 하트 30
	public const int	LIMIT_STAGE_HEART	= 9999;		//스테이지 하트 제한 시 	

	public const int	DUNGEON_HEART		= 3;		//던젼 하트 개수 (코드 테이블에서 적용 범위 조정)		
	/// <summary>
	/// Base PvP heart cap used by BALANCE.GetPvpHeartMaxToVipLevel.
	/// </summary>
	public const int	PVP_HEART			= 9;		//최대 방어 하트 9 (PVP 전용 현재 미사용)	
	public const int	FRIEND_STAGE_HEART	= 3;		//하트 최대 개수

    public const int	KNIGHT_PROPERTY     = 12;

    public const int	ALLYBULLET     = 6;

	public const int	MAGICSTONE 		= 5;			//강화석등급
	public const int	HOUSE_EVENT_OBJECT = 5;		//이벤트 오브젝트	

	public const int	MATERIAL_SHOP_GOODS = 6;		//재료 상점 품목의 최대 수량
	public const int	CASH_SHOP_GOODS = 3;		//현금 상점 품목의 최대 수량
	public const int	DAILY_DUNGEON_TICKET = 2;	//일일 던전 입장권

	public const int	REDCUBE_SHOP_GOODS = 6;		//레드큐브 상점 품목의 최대 수량
	
	public const int	CLAN_PVP_RANK = 50;			//클랜 PVP 랭킹 50 등 하위는 50클랜 보상 

    public const int    EQUIP_UPGRADE	= 9;				//무기 강화 단계 에디트에 값이 있으나 적용안된다. 
    public const int    CHAPTER_MAX = 52;            //챕터 최대값 
    public const int    CHAPTER_WEEKLY = 40;
    public const int    CHAPTER_UNDEAD = 12;
    public const int    STAGE_MAX = 6;
    public const int    STAGE_MAX_2 = 4;


    public const int    DUNGEON_TYPE = 4;
    public const int    DUNGEON_STAGE = 6;

    public const int    PRODUCTPOINT = 3; // 제조계 영역 게이지 상한선

    public const int    KNIGHT_DAILY_MISSION = 1;           //용사 출전 그룹 한 그룹당 미션 리스트 1
    public const int    DAILY_MISSION		= 7;	        //하루 7개의 미션을 갱신			
    

	public const int	MY_FRIEND	= 50;	//친구내역
	public const int	RECEIVE_FRIEND	= 50;	//받은 요청내역
	public const int	REQUEST_FRIEND	= 50;	//보낸 요청내역
	public const int	RECOMMEND_FRIEND	= 12;	//추천 유저 12명
	public const int	SEARCH_FRIEND	= 20;	//검색 유저 20명

	public const int	MAXPRESENT	= 28;	//선물내역

    public const int CHAPTER_REWARD_CLEARCOUNT = 5;
    public const int WEEKLY_CLEARCOUNT = 10;
    public const int DAILY_STAGE_HEART = 5;

	public const int	EQUIP_RARITY = 5;			//강화석: 아이템 등급 5등급 


	/// <summary>
	/// Highest VIP level; VIP tables in BALANCE list entries up to this.
	/// </summary>
	public const int VIP_LEVEL = 15;
	public const int DAILY_QUEST = 10;  //일일 미션
	public const int DISPATCH_PEOPLE = 3;  //파견 슬롯
    public const int DISPATCH_LEVEL = 100;  //최대 파견 레벨 어림잡아서 

    public const int UPGRADESTONE_PIECE = 5;

    public const int CLANMEMBER = 30;       //길드원 구성원 값 추가 


    public const int ARENAINDEX = 11;


    public const int GEM_ROULETTE = 5;	//형제 젬 룰렛 개수

    #region "베프 제한 사항"
    public const int BBM_SEND_FRIEND = 40;                    //베프 송신 제한
    public const int BBM_RECV_FRIEND = 100;                    //베프 수용 제한 
    #endregion


    #region "레벨업 장비 제한"

    public const int LEVELUP_ITEM_COUNT = 1024;             //제작물 제한 개수 
    #endregion



}
