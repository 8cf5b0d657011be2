using UnityEngine;

/// <summary>
/// Entry to the game community (cafe) SDK. sharedInstance gives the one IGLink of this platform,
/// which hands every call to the SDK's native side.
/// </summary>
public class GLink
{
	public class GC_SHARE_MESSAGE
	{
		// The menu id that opens the posting dialog instead of a fixed board.
		public const int GC_ARTICLE_DIALOG = -1;
	}

	private static IGLink s_instance = null;

	public static IGLink sharedInstance()
	{
		if (null == s_instance)
		{
			s_instance = new GLinkAndroid();
		}

		return s_instance;
	}
}

/// <summary>
/// IGLink on Android: each call goes to the SDK's native class through the engine's Java bridge.
/// </summary>
public class GLinkAndroid : IGLink
{
	private AndroidJavaClass glink = new AndroidJavaClass("com.glink.sdk.GLink");

	public void executeHome() { glink.Call("executeHome"); }
	public void executeNotice() { glink.Call("executeNotice"); }
	public void executeEvent() { glink.Call("executeEvent"); }
	public void executeMenu() { glink.Call("executeMenu"); }
	public void executeProfile() { glink.Call("executeProfile"); }
	public void executeArticle(int articleId) { glink.Call("executeArticle", articleId); }
	public void executeArticlePost(int menuId, string subject, string content) { glink.Call("executeArticlePost", menuId, subject, content); }
	public void executeArticlePostWithImage(int menuId, string subject, string content, string filePath) { glink.Call("executeArticlePostWithImage", menuId, subject, content, filePath); }
	public void executeArticlePostWithVideo(int menuId, string subject, string content, string filePath) { glink.Call("executeArticlePostWithVideo", menuId, subject, content, filePath); }
	public void syncGameUserId(string gameUserId) { glink.Call("syncGameUserId", gameUserId); }
	public void startWidget() { glink.Call("startWidget"); }
	public void stopWidget() { glink.Call("stopWidget"); }
	public void setUseWidgetVideoRecord(bool useVideoRecord) { glink.Call("setUseWidgetVideoRecord", useVideoRecord); }
	public void setShowWidgetWhenUnloadSDK(bool useWidget) { glink.Call("setShowWidgetWhenUnloadSDK", useWidget); }
	public void executeMore() { glink.Call("executeMore"); }
	public string getCurrentChannelCode() { return glink.CallStatic<string>("getCurrentChannelCode"); }
	public void setChannelCode(string channelCode) { glink.Call("setChannelCode", channelCode); }
}
