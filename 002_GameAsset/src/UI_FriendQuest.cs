/*
 * Shows the selected friend's nickname, guild level, knight level and helper knight, then captures
 * that knight's image and loads its portrait. StageStart blocks with a toast when the guild
 * explore count is zero or less; otherwise it sets the stage mode with the stage found by
 * FindStage. Closing the UI turns off the friend meeting in the house controller.
 */
using UnityEngine;
using System.Collections;

using TalvoLio;


public class UI_FriendQuest : MonoBehaviour {

	void Start () 
	{
		Transform tsk_ui = transform;

		BaseFriendData selectData = DordeRex.Singleton<FriendManager>.Instance.GetSelectFriendData();

		if(selectData != null)
		{
			tsk_ui.GetChild(0).GetComponent< UILabel >().text = selectData.strNickName;

			tsk_ui.GetChild(0).GetChild(0).GetComponent< UILabel >().text = selectData.guildLevel.ToString();

			tsk_ui.GetChild(1).GetChild(0).GetComponent< UILabel >().text = selectData.knightLevel.ToString();


			KnightPlayer selectKnight = DordeRex.Singleton<FriendManager>.Instance.GetSelectFriendPlayer();

			if(selectKnight != null)
			{
				tsk_ui.GetChild(2).GetComponent< UILabel >().text = selectKnight.attackUI.ToString();

				GameObject.FindWithTag("render").GetComponent< RenderKnightImage >().CaptureKnightImage(selectKnight, false);

				StartCoroutine(SetPortrait(selectKnight.GetCaptureImgName()));
			}


			tsk_ui.GetChild(3).GetComponent< UILabel >().text = Localization.Get("helpMe");
		}
	}

	private IEnumerator SetPortrait(string _imgName)
	{
		// Waits two frames after CaptureKnightImage before loading the portrait texture by its
		// capture name.
		yield return null;

		yield return null;

		StartCoroutine(GameManager.Instance.LoadPortraitTex(_imgName, transform.GetChild(1) ) );
	}


	void OnStartUI()
	{
	}

	void OnCloseUI()
	{
		GameObject.FindWithTag("Player").GetComponent< Cha_Control_House >().MeetFriendOff();
	}
	

	public void StageStart()
	{
		// A non-positive explore count stops the stage start with a toast.
		if(DordeRex.Singleton<GuildManager>.Instance.GetParam( eAssetType.GuildExploreCountType ) <= 0)
		{
			string	_info = Localization.Get("errorMsg_102");

			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, _info);

			return;
		}


		GameAsset.AssetStageData stageData = DordeRex.Singleton<GameAsset.AssetManager>.Instance.StageList.FindStage(5, 1);

		DordeRex.Singleton<StageManager>.Instance.SetStageMode(1, stageData);
	}
}
