using System;

public enum NetworkType
{
    Http,
    Socket,
}

public enum ResponseContentType
{
    Stream,
    Json,
}

/// <summary>
/// Cash uses -1 to sit apart from the positive unlock condition codes.
/// </summary>
public static class UNLOCK
{
    public const int None = 0;
    public const int GuildLevel = 1;

    public const int Chapter = 2;
    public const int PvpWin = 3;

    public const int KnightLevel = 4;
    public const int KnightCount = 5;
    public const int StageClearCount = 6;
    /// <summary>
    /// Negative value; code that treats unlock types as array indexes must handle it separately.
    /// </summary>
    public const int Cash = -1;
}

public static class defAchiveType
{
    public const int None = 0;
    public const int Event = 1;
    public const int Daily = 2;
}

public static class defAchiveApplyTimeType
{
    public const int None = 0;
    public const int Date = 1;
    public const int Daily = 2;
}

public static class defAchiveCompleteType
{
    public const int None = 0;
    public const int Completed = 1;
    public const int Received = 2;
}

public static class defAchiveClearType
{
    public const int None               = 0;
    public const int Connected          = 1;        //서버 접속 
    public const int StageExplore       = 2;        //스테이지 정찰   
    public const int Product            = 3;        //제작  
    public const int GetEtcItem         = 4;          
    public const int QuestComplete      = 5;        //퀘스트 완료   
    public const int Dissolve           = 6;        //분해
    public const int PvpPlay            = 7;        //PvP 출격   
    public const int FriendItemSend     = 8;        //친구 아이템 전달 
    public const int DailyAchiveAllClear = 9;       //모든 일간 업적 퀘스트 확인 
    public const int DefModePlay         = 10;      //사투 프로젝트 
    public const int WeeklyModePlay      = 11;      //주간 프로젝트  
    public const int ArenaModePlay       = 12;      //길드 아레나    
}


/// <summary>
/// 서버 판단 기준 
/// </summary>
public enum Server
{
    /// <summary>
    /// -1 marks no server, so Global at 0 is a real choice.
    /// </summary>
    None = -1,
    Global = 0,
    Korea = 1,
    Singapore = 2,
    Philippines = 3,
    Japan = 4,
    Thai = 5,
    Vietnam = 6,
    Malaysia = 7,
    Indonesia = 50,
    China = 100,
    Taiwan = 101,
}

public static class defFriendMode
{
    public const int Friend = 1;
    public const int Receive = 2;
    public const int Recommend = 3;
    public const int Search = 4;
}

public static class defFriendCmdType
{
    public const int None = 0;
    public const int SendOne = 1;
    public const int SendAll = 2;
    public const int RecvOne = 3;
    public const int RecvAll = 4;
    public const int UseFriend = 5;
}

public static class defFriendReqType
{
    public const int None = 0;
    public const int Request = 1;
    public const int Cancel = 2;
    public const int Accept = 3;
    public const int Delete = 4;
}
public static class defClanHouseBuild
{
    public const int Waiter = 0;
    public const int Bird   = 1;
    
    /// <summary>
    /// MAX is one past the last build type and can be used as a count.
    /// </summary>
    public const int MAX    = 2;   
}


/// <summary>
    /// 이벤트 타입.
    /// </summary>
    public static class defEventServerReward
    {
        public const int None           = 0;
        public const int FaceBook       = 1;

        /// <summary>
        /// MAX is one past the last reward type.
        /// </summary>
        public const int MAX            = 2;
    }

    /// <summary>
    /// 계정종류 용사 코드 스킨 코드 
    /// </summary>
    public static class defKnightCode
    {
        public const int Knight_1         = 30001001; // 레벨 1   일반형 청년
        public const int Berserker_1      = 30001002; // 레벨 31  공격형 청년
        public const int LanceKnight_1    = 30001003; // 레벨 61  방어형 청년
        public const int Wizard_1         = 30001004; // 레벨 91  일반형 청년
        public const int Gunner_1         = 30001005; // 레벨 31S 일반형 노년
        public const int Samurai_1        = 30001006; // 레벨 61S 공격형 노년
        public const int Sorceress_1      = 30001007; // 레벨 91S 방어형 노년
        public const int Archer_1         = 30001008; // 레벨 120 일반형 노년
        public const int Pirates_1        = 30001009; // 레벨 140 방어형 노년
        public const int Ninja_1          = 30001010; // 레벨 160 공격형 노년
        public const int Rogue_1          = 30001011; // 레벨 180 유격형 청년
        public const int Bard_1           = 30001012; // 레벨 200 일반형 청년
    }

    /// <summary>
    /// 클래스 구분 
    /// </summary>
    public static class defKnightJob
    {
        public const int None = 0;

        public const int Knight = 1;            // 일반형 남성 청년 공격버프                   L
        public const int Berserker = 2;         // 공격형 남성 청년 공격버프 
        public const int LanceKnight = 3;       // 방어형 남성 청년 디버프 
        public const int Wizard = 4;            // 일반형 여성 청년 공격버프                   R

        public const int Gunner = 5;            // 일반형 남성 노년 공격버프                   C
        public const int Samurai = 6;           // 공격형 남성 노년 공격버프 
        public const int Sorceress = 7;         // 방어형 여성 노년 디버프 
        public const int Archer = 8;            // 일반형 여성 노년 디버프                     C

        public const int Pirates = 9;           // 방어형 남성 청년 공격버프 
        public const int Ninja = 10;            // 공격형 남성 청년 공격버프 
        public const int Rogue = 11;            // 유격형 여성 청년                            R
        public const int Bard = 12;             // 일반형 여성 청년 디버프                     R

        /// <summary>
        /// MAX is one past the last job value, so arrays indexed by job need 13 entries with slot 0
        /// for None.
        /// </summary>
        public const int MAX = 13;
    }

    /// <summary>
    /// 공격 속성 구분 
    /// </summary>
    public static class defAttribute
    {
        public const int Melee = 1;
        public const int Range = 2;
        public const int Gun = 3;
        public const int Magic = 4;
    }

public delegate void NetPushCallback(SocketPackage package);

public delegate void OnButtonDelegate();

public delegate void SROptionsPropertyChanged(object sender, string propertyName);
