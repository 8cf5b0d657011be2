/*
 * Runs the arena screen, which shows a ladder of ten opponent slots, today's buff values and a
 * start button. Awake builds the ten hidden slots under set_stage and finds the fixed stage asset,
 * so it must run before DrawUI. DrawUI reads the guild's arena index, fills each slot from
 * ArenaManager's opponent data, and scrolls the panel toward the current slot. OnStartUI and
 * RefreshList both send an arena data request to ArenaManager, with false and true respectively.
 * StageStart enters stage mode 19 with the stored stage asset.
 */
using TalvoLio;
using GameAsset;
using UnityEngine;
using System.Collections.Generic;
using DordeRex;

public class UI_Arena : MonoBehaviour
{
	Transform set_stage = null;
	public GameObject bt_enemy;

	UI_House script_UI_House = null;

	Transform set_select = null;

	Transform bt_stageStart;

	AssetStageData curStageData;

	int myArenaIndex;

	void Awake()
	{
		Transform tr = base.transform;
		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		set_stage = tr.Find("set_stage");
		set_select = tr.Find("set_select");
		Transform set_top = tr.Find("set_top");
		int comCount = DailyDungeonManager.Instance.GetCount();
	
		// Creates the ten slots that DrawUI and DrawUI_Index reach through GetChild(0..9), so the
		// first ten children of set_stage are taken to be these slots.
		for (int i = 0; i < 10; i++)
		{
			Transform tempTr = NGUITools.AddChild(set_stage.gameObject, bt_enemy).transform;
			tempTr.localPosition = GameManager.Instance.SetIconArrayPosY(10, i, -180) + Vector3.up * 600f;
			tempTr.gameObject.SetActive(false);
		}
		// Parents set_top to the tenth slot (index 9), 134 units above it, so it scrolls with the
		// list.
		set_top.parent = set_stage.GetChild(9);
		set_top.localPosition = Vector3.up * 134f;

		// Fixed stage asset that StageStart passes to SetStageMode.
		curStageData = DordeRex.Singleton<AssetManager>.Instance.StageList.FindCode(110040102);
		
		bt_stageStart = tr.Find("set_stageStart");
		bt_stageStart.gameObject.SetActive(false);
	}
	void Start()
	{
	}
	public void UIOn_Guide_Arena()
	{
		script_UI_House.UIOn_Guide_Arena();
	}

	public void DrawUI()
	{
		set_select.gameObject.SetActive(false);

		// The index is the 1-based stage the player is on. A value of 0 hides every slot, shows
		// txt_error and skips the buffs and the start button.
		myArenaIndex = (int)GuildManager.Instance.GetData().arenaIndex;
		if (myArenaIndex == 0)
		{
			for (int i = 0; i < 10; i++)
			{
				set_stage.GetChild(i).gameObject.SetActive(false);
			}
			transform.Find("txt_error").gameObject.SetActive(true);
			return;
		}

		for (int i = 0; i < 10; i++)
		{
			DrawUI_Index(i);
		}
		transform.Find("txt_error").gameObject.SetActive(false);
	
		if (set_stage.GetComponent<SpringPanel>() == null)
		{
			set_stage.gameObject.AddComponent<SpringPanel>();
		}

		int on = myArenaIndex;
		on = Mathf.Clamp(on, 0, 10);
		// Scrolls 134 units per stage. For example, index 3 gives a target y of 3 * -134 + 150 =
		// -252.
		set_stage.GetComponent<SpringPanel>().target.y = (myArenaIndex) * -134 + 150;
		set_stage.GetComponent<SpringPanel>().enabled = true;
		

		// Keeps only buff assets whose _day equals the server's DayOfWeek as an int, so Sunday
		// matches 0.
		int arenaBuffCount = AssetManager.Instance.ArenaBuff.GetCount();
		List<AssetArenaBuffdata> buffList = new List<AssetArenaBuffdata>();
		for (int i = 0; i < arenaBuffCount; i++)
		{
			AssetArenaBuffdata asset = AssetManager.Instance.ArenaBuff[i];

			if (asset._day == (int)UserManager.Instance.GetServerTime().DayOfWeek)
			{
					buffList.Add(asset);
			}
		}
		Transform buffs = transform.Find("buffs");
		// Writes labels to the children of buffs in list order, so there must be at least as many
		// children as matching buffs.
		for (int i = 0; i < buffList.Count; i++)
		{
			int bv = buffList[i]._buff;
			string bt = string.Empty;

			// A positive value is cyan with a plus sign, a negative value is red and carries its
			// own minus, and zero is orange.
			if (bv > 0) bt = "[c][00ffff]+" + bv + "[-][/c]";
			else if (bv < 0)  bt = "[c][ff0000]" + bv +"[-][/c]";
			else bt = "[c][ffaa00]" + bv +"[-][/c]";

			buffs.GetChild(i).GetComponent<UILabel>().text = bt;
		}

		// Index 11 means no stage is left to start, and StageStart also requires an index below
		// 11.
		if (myArenaIndex == 11 || myArenaIndex == 0) bt_stageStart.gameObject.SetActive(false);
		else bt_stageStart.gameObject.SetActive(true);
	}
	/// <summary>
	/// stageCount is 1-based. The slot equal to myArenaIndex receives set_select. Earlier stages
	/// are marked complete with an orange background and return before the reward and team details.
	/// The current and later stages show reward, portraits, total AP and rank.
	/// </summary>
	void DrawUI_Index(int _index)
	{
		int stageCount = _index + 1;

		Transform tr = set_stage.GetChild(_index);
		tr.gameObject.SetActive(true);
		Transform set_complete = tr.Find("set_complete");
		Transform set_active = tr.Find("set_active");

		if (stageCount == myArenaIndex)
		{
			set_select.parent = tr; 
			set_select.localPosition = Vector3.zero;
			set_select.gameObject.SetActive(true);
		}

		// With no player data, the slot stays active but keeps whatever its labels held before.
		ArenaPlayerData data = ArenaManager.Instance.GetArenaPlayer(stageCount);
		if (data == null)
		{
			Debug.Log("empty");
			return;
		}

		tr.Find("num_stage").GetComponent<UILabel>().text = stageCount.ToString();
		tr.Find("txt_name").GetComponent<UILabel>().text = data.GetUserData().nickName;

		if (stageCount < myArenaIndex)
		{
			set_complete.gameObject.SetActive(true);
			set_active.gameObject.SetActive(false);
			tr.Find("bg").GetComponent<UISprite>().color = new Color(1, 0.5f, 0.2f);
			return;
		}
		else
		{
			set_complete.gameObject.SetActive(false);
			set_active.gameObject.SetActive(true);
			tr.Find("bg").GetComponent<UISprite>().color = new Color(1, 0.83f, 0.71f);
		}

		int reward = BALANCE.RewardArenaCount(stageCount);
		
		set_active.Find("icon_reward/num_count").GetComponent<UILabel>().text = "+ " + reward.ToString();

		int ap = 0;
		// Handles three team positions. Empty ones clear their portrait and level, and only
		// present knights add attackUI to the AP total.
		for (int i = 0; i < 3; i++)
		{
			KnightPlayer knightPlayer = data.GetPvpPlayer(i);
			Transform portrait = set_active.Find("portrait").GetChild(i);

			if (knightPlayer == null)
			{
				portrait.GetComponent<UISprite>().spriteName = string.Empty;
				portrait.GetChild(0).GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				portrait.GetComponent<UISprite>().spriteName = "cha_thumbnail" + knightPlayer.assetData._job;
				portrait.GetChild(0).GetComponent<UILabel>().text = knightPlayer.level.ToString();
				ap += knightPlayer.attackUI;
			}
		}

		set_active.Find("num_AP").GetComponent<UILabel>().text = ap.ToString();

		set_active.Find("num_rank").GetComponent<UILabel>().text = data.m_UserData.pvpRank.ToString();
	}
	public void StageStart()
	{
		if (DordeRex.Singleton<KnightManager>.Instance.GetGameTeamCount() < 3) // 기사단 인원 부족
		{
			string description = Localization.Get("errorMsg_007");
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, description, null);
			return;
		}
		// With an index of 11 or more, passing the team check does nothing.
		if (myArenaIndex < 11)
		{
			StageManager.Instance.SetStageMode(19, curStageData);
		}
	}
	public void OnButton_SelectStage()
	{
		Transform tr = UIButton.current.transform;
		int index = tr.GetComponent<ButtonHelper>().index;
	}

	/// <summary>
	/// Sets background pattern 2 on open, and OnCloseUI turns it off again.
	/// </summary>
	void OnStartUI()
	{
		script_UI_House.SetBg_pattern(true, 2);

		ArenaManager.Instance.Send_ReqArenaData(false );
	}
	void OnCloseUI()
	{
		script_UI_House.SetBg_pattern(false, 2);
	}
	public void RefreshList()
	{
		ArenaManager.Instance.Send_ReqArenaData(true);
	}
}
