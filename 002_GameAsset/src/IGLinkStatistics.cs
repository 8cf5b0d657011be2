using UnityEngine;

public interface IGLinkStatistics  {
	void sendNewUser(string gameUserId,string market) ;	// 신규유저 데이터 전송
	void sendPayUser(string gameUserId,double pay,string productCode,string currency,string market);	// 과금유저 데이터 전송
}
