/*
 * Wraps Unity Ads for rewarded video and keeps per-type remaining counts for gem and bread ads.
 * ShowRewardAds stores the reward type, and the result callback reads it when the ad ends, then
 * clears it. Only a finished ad sends a reward packet to RewardManager. The count getters report 5
 * whenever no ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour 
{
	private static UnityAdsManager s_instance = null;
	/// <summary>
	/// Looks for an existing instance in the scene first and creates a new GameObject only if none
	/// exists; the result is cached afterwards.
	/// </summary>
	public static UnityAdsManager Instance
	{
		get
		{
			if(null == s_instance)
			{
				s_instance = FindObjectOfType(typeof(UnityAdsManager)) as UnityAdsManager;
				
				if(null == s_instance)
				{
					GameObject obj = new GameObject("UnityAdsManager");
					s_instance = obj.AddComponent(typeof(UnityAdsManager)) as UnityAdsManager;
				}
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Only one pending type is held, so a second ShowRewardAds before the callback overwrites the
	/// first.
	/// </summary>
	private int adsType;//보상타입
	//unity ads value
	private ShowOptions _ShowOpt = new ShowOptions();

	//광고 가능횟수
	private int count_adsGem = 5;
	private int count_adsBread = 5;

	void Awake()
	{
		string gameID = string.Empty;

		gameID = "YOUR_UNITY_ADS_GAME_ID";

		Advertisement.Initialize(gameID, false);
		// The callback is attached once here, so every Show that uses _ShowOpt reports to it.
		_ShowOpt.resultCallback = OnAdsShowResultCallBack;
		DontDestroyOnLoad(this);
	}

	///<summary>
	///	보상형영상광고의 결과에 대한 콜백이다
	///	<para>광고를 끝까지 보지 않을경우 보상을 수여하지 않는다</para></summary>
	///<param name='result'>Finished, Skipped, Failed</param>
	private void OnAdsShowResultCallBack(ShowResult result)
	{
		switch(result)
		{
		case ShowResult.Failed:
			break;
		case ShowResult.Finished:
			Debug.Log("Ads Finished");

			//seeds의 보상요청을 한다.
			PacketModel.CUserRewardPacket pack = new PacketModel.CUserRewardPacket();		//리워드 패킷
			pack.reqType = (int)HiRewardType.AdsReward;
			pack.isSave = true;
			pack.showUI = true;
			// The type travels as text; for example, type 2 is sent as "2".
			pack.paramStr = adsType.ToString();		//adsType
			DordeRex.Singleton<TalvoLio.RewardManager>.Instance.Create (pack); //리워드 호출


			break;
		case ShowResult.Skipped:
			Debug.Log("Ads Skipped");
			break;
		}

		// Cleared after every result, including Failed and Skipped.
		adsType = 0;//초기화
	}
	
	public void SetAdsGem(int _value)
	{
		Debug.Log("ads gem = "+ _value);

		// The button is hidden only in the house scene, when the value reaches 5.
		if(_value >= 5 && DordeRex.Singleton<TalvoLio.SceneManager>.Instance.IsHouse())//집일때만 갱신해
		{
			GameObject.FindWithTag("ui").GetComponent<UI_House>().HideAdsButton();
		}

		count_adsGem = _value; 
	}
	public int GetAdsGem()
	{
		bool ready = Advertisement.IsReady();

		// Returns 5 when no ad is ready, the same value at which SetAdsGem hides the ads button.
		if(ready == false)
			return 5;

		return count_adsGem;
	}

	public void SetAdsBread(int _value)
	{
		Debug.Log("ads bread = "+ _value);
		count_adsBread = _value;
	}
	public int GetAdsBread()
	{
		bool ready = Advertisement.IsReady();

		if(ready == false)
			return 5;
		
		return count_adsBread;
	}

	///<summary>
	///	unity ads Function
	///</summary>
	public void ShowRewardAds(int _type)
	{
		//보상이 발생하는 타입
		adsType = _type;
		Advertisement.Show(null, _ShowOpt);	
	}
}
