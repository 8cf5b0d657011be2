/*
 * Shows the stored recommender name or lets the player enter one, then asks the server to look
 * that nickname up and, on success, grants a recommend reward and records the name. Control runs
 * from StartSupport to GameAction.Send, then to FindUser_CB, and finally to FinishRecommend once
 * RewardManager finishes. The name kept in GuildManager decides, the next time OnStartUI runs,
 * whether input stays open.
 */
using UnityEngine;

// 추천인 입력시스템 관련
public class UI_recommendSys : MonoBehaviour
{
	public Transform inputName;
	private void OnStartUI()
	{
		string recommName = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetRecommendName();

		// The label is the first child of inputName; StartSupport reads the same label, so both
		// depend on this hierarchy.
		UILabel inputText = inputName.GetChild(0).GetComponent<UILabel>();
		// A stored name means the recommendation is already done, so the input is locked by
		// disabling its collider and the gift button is hidden.
		if(!string.IsNullOrEmpty(recommName))
		{
			inputText.text = recommName;
			inputName.collider.enabled = false;
			transform.Find("bt_getGift").gameObject.SetActive(false);
		}
		else
		{
			inputName.collider.enabled = true;
			inputText.text = Localization.Get("Recomm ID");
			transform.Find("bt_getGift").gameObject.SetActive(true);
		}
	}
	public void StartSupport()
	{
		//안녕하세요 님 추천해준 사람의 이름을 적어주면 보상을 받게된다고 하길레...
		UILabel inputText = inputName.GetChild(0).GetComponent<UILabel>();
		if(inputText.text.Length <= 0)
			return;

		ActionParam param = new ActionParam();                                    
		// The lookup goes by nickname only, so the user id is sent as 0.
		param["friendUserId"] = 0;                                               
		param["friendNickName"] = inputText.text;                                         
		param["RequestType"] = (int) GuildMemberRequestType.Invite;
		param["KnightDataType"] = (int) UserFriendKnightDataType.ProfilePreview;
	
		GameAction.Send((ushort)Protocol.GUILD_MEMBER_REQ, param, false, FindUser_CB);
	}
	
	public void FindUser_CB(eNetReceiveType type, GameAction gameAction)
	{
		ActionResult recvData = gameAction.GetResponseData();
		int resultCode = (int)recvData["resultCode"];
		// Any non-success code shows an error and stops here, so no reward is created and no name
		// is stored.
		if(resultCode != (int)ErrorCode.Success)
		{
			GameManager.Instance.SimpleError("search result2");
			return;
		}
		// The reward and the stored name use the nickname returned by the server, not the typed
		// text.
		string recommN = (string)recvData["NickName"];
		
		// FinishRecommend is registered here and also passed to Create below.
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.SetCallbackAction(FinishRecommend);//리워드 설정
		PacketModel.CUserRewardPacket pack = new PacketModel.CUserRewardPacket();			//리워드 패킷
		pack.reqType = (int)RewardType.recommend;
		pack.isSave = true;
		pack.showUI = true;
		pack.paramStr = recommN;//친구이름
		pack.AddReward (2, 0, 20, 0, string.Empty);
		DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create (pack, FinishRecommend); //리워드 호출
		DordeRex.Singleton<TalvoLio.GuildManager>.Instance.SetRecommendName(recommN, false);//추천인 완료 설정
	}
	
	public void FinishRecommend()
	{
		GameManager.Instance.SimpleError("search result1");
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.Supporter);
		GameObject.FindWithTag("ui").GetComponent<UI_House>().HideRecommend();
	}
}
