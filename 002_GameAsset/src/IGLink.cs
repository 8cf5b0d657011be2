using UnityEngine;

public interface IGLink  {
	void executeHome();				// 공식 운영사이트로 이동
	void executeNotice();			// 공지사항으로 이동
	void executeEvent();			// 이벤트로 이동
	void executeMenu();				// 메뉴로 이동
	void executeProfile();			// 프로필로 이동
	void executeArticle(int articleId);				// 게시물보기로 이동
	void executeArticlePost(int menuId, string subject, string content);			// 글올리기로 이동
	void executeArticlePostWithImage(int menuId, string subject, string content, string filePath);
	void executeArticlePostWithVideo(int menuId, string subject, string content, string filePath);
	void syncGameUserId(string gameUserId);	// 게임유저id와 게임포탈에서 사용하는 유저id를 동기화한다.
	void startWidget();				// 위젯을 노출시킨다.
	void stopWidget();				// 위젯 사용을 중지하고 스크린샷 촬영을 중지한다.
	void setUseWidgetVideoRecord(bool useVideoRecord); // 위젯 동영상 촬영 여부를 정한다.
	void setShowWidgetWhenUnloadSDK(bool useWidget);// 애플리케이션이 종료 될 때 기본 위젯을 사용할 것인지 여부를 정한다.
	void executeMore();				// 더많은 게임 리스트 화면으로 이동(게임 추천 리스트)
	string getCurrentChannelCode();	// 현재 설정된 채널코드를 리턴
	void setChannelCode(string channelCode);// 채널 코드를 추가. ex) channelCode값으로 'A'를 입력시 '게임포탈-A' 채널로 게시물 노출

}
