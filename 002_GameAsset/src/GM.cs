using UnityEngine;

/// <summary>
/// 게임 운영에 관련된 GM 수행을 담당 
/// </summary>
public static class GM {
	
	public enum GMLv{
		None	= 0,
		Searcher= 1,
		Master	= 2,
	};	
	/// <summary>
	/// 쿼리 코드
	/// </summary>
	public enum Type {
		None					= 0,
		Kick					= 1,
		Block					= 2,
		BillingRevert			= 3,
		SendMessage				= 4,
		HackUser				= 5,	//해킹유저 전체 알림 


		UserCount				= 10,

		Chat_Block				= 11,
		Chat_UnBlock			= 12,

		CHEAT_TodayLogin		= 100,
		CHEAT_MaxHeart			= 101,		//재화 풀 충전 

	}
}
