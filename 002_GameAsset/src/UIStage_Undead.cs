/*
 * Runs a stage-select panel for the stage list of mode 8. Awake finds the child panels and reads
 * the last chosen stage id from prefs. It then lays out a row of buttons that reaches one stage
 * past the guild's highest reached stage. A button click stores that stage's id in curID and calls
 * DrawUI. DrawUI resolves stageAssetData, moves the highlight, shows or locks the start controls,
 * and fills in the map, monster and attack details. OnStartUI redraws and caches the item count
 * that StageStart checks. StageStart then hands stageAssetData to StageManager as mode 14, either
 * directly or through the repeat-play popup, which needs VIP level 2.
 */
using UnityEngine;
using DordeRex;
using TalvoLio;
using Spine;
using GameAsset;

public class UIStage_Undead : MonoBehaviour {

	Transform set_stageInfo;
	Transform set_stage;
	Transform set_stageStart;

	public Transform ef_select;

	UI_House script_UI_House;

	Transform panel;
	public GameObject bt_stage;

	/// <summary>
	/// Seeded from prefs by LoadChapter and overwritten by SetStage with the clicked button's stage
	/// id. DrawUI then normalizes it to the ID of whichever stage it actually resolved.
	/// </summary>
	int curID;

	/// <summary>
	/// The stage later handed to SetStageMode. Awake sets it only when the guild has a reached
	/// stage, and DrawUI always resolves it.
	/// </summary>
	AssetStageData stageAssetData;

	/// <summary>
	/// Cached once in OnStartUI, so StageStart checks the count as of the last opening, not the
	/// live value.
	/// </summary>
	int jadeCount = 0;

	void Awake() {
		Transform myTransform = transform;

		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();

		set_stageInfo = myTransform.Find("set_stageInfo");
		set_stage = myTransform.Find("set_stage");
		set_stageStart = myTransform.Find("set_stageStart");

		// This must run before the layout below, because selectNum is derived from curID.
		LoadChapter();

		//==== 스테이지 그래프
		System.Collections.Generic.List<AssetStageData> curStageList = new System.Collections.Generic.List<AssetStageData>();
		Singleton<AssetManager>.Instance.StageList.FindStageList(8, out curStageList);

		int activeStageID = (int)Singleton<GuildManager>.Instance.GetData().undeadStageID;
		int activeNum = 0;
		int selectNum = 0;
		// With no reached stage (id 0), activeNum and selectNum both stay 0, so only one button is
		// laid out and no offset is applied.
		if(activeStageID > 0) {
			AssetStageData activeData = Singleton<AssetManager>.Instance.StageList.FindID(activeStageID);
			activeNum = activeData._stageNum;

			stageAssetData = Singleton<AssetManager>.Instance.StageList.FindID(curID);
			if(stageAssetData != null) {
				// This is a zero-based position in the row: a selected stage number of 5 gives
				// selectNum 4.
				selectNum = stageAssetData._stageNum - 1;
			} else {
				selectNum = activeNum;
			}
		}

		int villageCount = curStageList.Count;
		for(int i = 0; i < villageCount; i++) {
			Transform ti = NGUITools.AddChild(set_stage.gameObject, bt_stage).transform;
			ti.Find("txt_stage").GetComponent<UILabel>().text = curStageList[i]._stageNum.ToString();
			ti.GetComponent<ButtonHelper>().index = curStageList[i].ID;
			EventDelegate.Add(ti.GetComponent<UIButton>().onClick, SetStage);
			
			// The row gets a spacing of 220 and a base offset of -220 per selected index, so
			// selectNum 4 shifts it by -880.
			Vector3 posi = GameManager.Instance.SetIconArrayPosX2(i, 220f, -220 * selectNum);
			if(curStageList[i]._bossmonCode > 0) {
				ti.GetChild(0).GetComponent<UISprite>().spriteName = "gamemode13_boss";
				ti.GetChild(0).GetComponent<UISprite>().SetDimensions(160, 160);
				Transform bossimg = ti.Find("set_boss");
				bossimg.gameObject.SetActive(true);
				// Integer addition happens before concatenation. Buttons 0–3 get "Chapter53",
				// buttons 4–7 get "Chapter54", and so on.
				bossimg.GetChild(0).GetComponent<UILabel>().text = Localization.Get("Chapter" + ((52)+(i / 4 + 1)));
			}


			posi.y = -200f;
			ti.localPosition = posi;
			// The break comes after the current button is placed, so indices 0 through activeNum
			// are created. For activeNum 3, that is four buttons.
			if(i >= activeNum) break;
		}
	}

	public void Button_RepeatMode() {
		// Below VIP level 2, the toggle is refused with a toast and repeat mode is forced off, not
		// left as it was.
		if(Singleton<GuildManager>.Instance.GetVIPLevel() < 2) {
			string msgErrorText = string.Format(Localization.Get("need_vipLv"), 2);
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, msgErrorText, null, null, null, null);
			SetRepeatMode(false);
			return;
		}

		bool on = Singleton<StageManager>.Instance.GetRepeatMode();
		SetRepeatMode(!on);
	}

	void SetRepeatMode(bool _on) {
		Singleton<StageManager>.Instance.SetRepeatMode(_on);
		RefreshRepeatButton();		
	}

	/// <summary>
	/// Child 0 of bt_loopPlay is the on-indicator. This method is also passed to the repeat-play
	/// popup as its refresh callback.
	/// </summary>
	public void RefreshRepeatButton() {
		bool isMode = Singleton<StageManager>.Instance.GetRepeatMode();
		set_stageStart.Find("bt_loopPlay").GetChild(0).gameObject.SetActive(isMode);
	}

	/// <summary>
	/// Callback used by the repeat-play popup. It repeats the VIP gate before starting mode 14 with
	/// the current stage.
	/// </summary>
	public void StageStartVIP() {
		if(Singleton<GuildManager>.Instance.GetVIPLevel() < 2) {
			string msgErrorText = string.Format(Localization.Get("need_vipLv"), 2);
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, msgErrorText, null, null, null, null);
			SetRepeatMode(false);
			return;
		}
		Singleton<StageManager>.Instance.SetStageMode(14, stageAssetData);
		
	}

	public void StageStart() {
		// The checks run in order: a team of at least 3, then a positive cached item count, then
		// the choice between the repeat popup and a direct start.
		if(Singleton<KnightManager>.Instance.GetGameTeamCount() < 3) {
			string msgErrorText = Localization.Get("errorMsg_007");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, msgErrorText, null, null, null, null);
			return;
		}

		if(jadeCount <= 0) {
			GameManager.Instance.SimpleError("errorCode_11015");
			return;
		}

		if(Singleton<StageManager>.Instance.GetRepeatMode()) {
			script_UI_House.UIOn_RepeatPlay(StageStartVIP, RefreshRepeatButton);
		} else {
			Singleton<StageManager>.Instance.SetStageMode(14, stageAssetData);
		}
		
	}
	// =============================== 데이터

	void DrawUI() {
		int maxLevel = 1;
		int curLevel = 1;
		AssetStageData refStageAsset = null;

		// maxLevel becomes the stage number of the highest reached stage. It stays 1 when none is
		// recorded.
		int activeStageID = (int)Singleton<GuildManager>.Instance.GetData().undeadStageID;
		if(activeStageID > 0) {
			refStageAsset = Singleton<AssetManager>.Instance.StageList.FindID(activeStageID);
			maxLevel = refStageAsset._stageNum;
		}

		// Resolution order: the explicitly selected id first, then the reached stage, then the
		// first stage of mode 8. A null result from any branch falls back to that first stage
		// below.
		if(curID > 0) {
			stageAssetData = Singleton<AssetManager>.Instance.StageList.FindID(curID);
		} else if(refStageAsset != null) {
			stageAssetData = refStageAsset;
		} else {
			stageAssetData = Singleton<AssetManager>.Instance.StageList.FindStage(8, 1, 1);
			activeStageID = refStageAsset.ID;
		}

		if(stageAssetData == null) {
			stageAssetData = Singleton<AssetManager>.Instance.StageList.FindStage(8, 1, 1);
		}

		curID = stageAssetData.ID;

		curLevel = stageAssetData._stageNum;
		// This is used as a child index into set_stage, so the selected stage must lie within the
		// buttons Awake created.
		int selectNum = stageAssetData._stageNum - 1;

		// Highlight
		StartCoroutine(GameManager.Instance.InitActiveGameObject(ef_select.GetChild(0).gameObject));
		ef_select.parent = set_stage.GetChild(selectNum).Find("bg");
		ef_select.localPosition = Vector3.zero;

		// 클리어 여부 확인
		// 현재 최고 스테이지와 비교
		if(maxLevel >= curLevel - 1) {
			HideStartButton(false);
			// The required amount comes from server settings with a default of 1. It is only
			// displayed here; StageStart compares the cached count against zero.
			int needJade = Singleton<ServerAsset>.Instance.GetInt("NeedUndeadTicket", 1);
			set_stageStart.Find("bt_stageStart/num_amount").GetComponent<UILabel>().text = needJade.ToString();

			if(GameManager.Instance.GetTutorialIndex() == 2) {
				script_UI_House.Mark_Tutorial(true, set_stageStart.Find("bt_stageStart"), Vector3.zero);
			}
		} else {
			HideStartButton(true);
		}

		// Three map codes are collected, but the loop reads only the first two. Map i fills icon
		// children 2i and 2i+1, so map 1 fills children 2 and 3.
		int[] mapCode = new int[3];
		mapCode[0] = stageAssetData._mapCode1;
		mapCode[1] = stageAssetData._mapCode2;
		mapCode[2] = stageAssetData._mapCode3;

		int[] mapIndex = new int[3];

		// 정보창
		Transform icon_list = set_stageInfo.GetChild(0);
		string mapNameText = string.Empty;
		for(int i = 0; i < 2; i++) {
			AssetMapData mapAsset = Singleton<AssetManager>.Instance.MapList.FindCode(mapCode[i]);
			// A missing map is logged and skipped, which leaves its two icons showing whatever
			// they held before.
			if(mapAsset == null) {
				Debug.LogError("Cant't Find Map code = " + mapCode[i]);
				continue;
			}

			mapIndex[i] = mapAsset._index;

			if(i == 0) {
				mapNameText = mapAsset._resName;
			}

			int monCode1 = mapAsset._monCode1;
			int monCode2 = mapAsset._monCode2;

			int monIndex1 = Singleton<AssetManager>.Instance.MonList.FindCode(monCode1)._index;
			int monIndex2 = Singleton<AssetManager>.Instance.MonList.FindCode(monCode2)._index;

			icon_list.GetChild(i * 2 ).GetComponent<UISprite>().spriteName = "enemy" + monIndex1.ToString();
			icon_list.GetChild(i * 2 + 1 ).GetComponent<UISprite>().spriteName = "enemy" + monIndex2.ToString();
		}

		set_stageInfo.GetChild(1).GetComponent<UILabel>().text = stageAssetData._stageNum + ". " + Localization.Get(mapNameText);

		// Knight
		int teamCode = (int)(Singleton<StageManager>.Instance.GetRequireAttackPoint(stageAssetData._level, 50) * 1.6f);

		int currentAttack = script_UI_House.GetTotalAtkPoint();

		UILabel require = set_stageInfo.Find("requireAtkLevel").GetChild(0).GetComponent<UILabel>();
		UILabel current = set_stageInfo.Find("requireAtkLevel").GetChild(1).GetComponent<UILabel>();

		require.text = teamCode.ToString();
		current.text = "( " + Localization.Get("current") + "  " + currentAttack + " )";

		// There is a ±10% band around the requirement. For 1600, above 1760 is green, below 1440
		// is red, and anything between is yellow.
		if(currentAttack > teamCode * 1.1f) {
			// green
			require.color = Color.green;
		} else if(currentAttack < teamCode * 0.9f) {
			// red
			require.color = Color.red;
		} else {
			// yellow
			require.color = Color.yellow;
		}
	}

	public void SetStage() {
		// UIButton.current is only set during a click, so this handler works only as a button
		// callback.
		curID = UIButton.current.transform.GetComponent<ButtonHelper>().index;
		DrawUI();
	}

	void LoadChapter() {
		curID = Crypto.GetPrefsInt("curStage_undead", 1);
	}

	/// <summary>
	/// true shows the lock panel and hides the start controls; false does the reverse.
	/// </summary>
	void HideStartButton(bool _on) {
		transform.Find("set_stageInfo_lock").gameObject.SetActive(_on);
		set_stageStart.gameObject.SetActive(!_on);
	}

	void OnStartUI () {
		script_UI_House.SetBg_pattern(true, 1);
		// DrawUI runs before the repeat indicator is refreshed. Direct-clear mode is reset each
		// time the panel opens.
		DrawUI();
		RefreshRepeatButton();
		Singleton<StageManager>.Instance.SetDirectClearMode(false);

		jadeCount = Singleton<GuildItemManager>.Instance.GetItemCount(10012004);

	}
	void OnCloseUI () {
		script_UI_House.SetBg_pattern(false, 1);
	}
	public void ExitUI() {
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.GameMode_Undead);
	}
}
