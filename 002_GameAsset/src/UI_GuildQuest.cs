/*
 * Runs the guild quest panel. It lists the knights eligible for the current guild level's quest,
 * lets the player pick them, and raises the guild level once exactly the required number of
 * knights is picked. Two id lists carry the state: ltListKnightId holds the eligible knights in
 * row order, and ltSelectKnightId holds the picked ones. List rows are pooled in ltKnightListObj,
 * with their select and deselect buttons kept in parallel lists at the same index. Every change to
 * the selection rebuilds the whole panel through ShowQuestList.
 */
using UnityEngine;
using System.Collections.Generic;
using GameAsset;

public class UI_GuildQuest : MonoBehaviour {
	
	public GameObject list_quest_item;
	public GameObject obj_scrollViewQuest;
	public UIScrollView script_scrollView;
	
	private List<Transform> ltKnightListObj;
	private List<Transform> ltSelectButtonObj;
	private List<Transform> ltSelectedButtonObj;
	private UI_House script_UI_House;
	
	/// <summary>
	/// The vertical distance between list rows.
	/// </summary>
	int spacing = 115;
	
	private List<long> ltListKnightId;
	private List<long> ltSelectKnightId;
	
	public GameObject txt_warning;
	
	void Awake()
	{
		ltKnightListObj = new List<Transform>();
		ltSelectButtonObj = new List<Transform>();
		ltSelectedButtonObj = new List<Transform>();
		script_UI_House = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		
		ltListKnightId = new List<long>();
		ltSelectKnightId = new List<long>();
	}
	
	void Start () 
	{
	}
	
	public void StartUI() 
	{
		DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.GuildQuest);
	}
	
	public void CloseUI()
	{
		DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.GuildQuest);
	}
	
	void OnStartQuestUI()
	{
		// Opening the panel always starts with an empty selection.
		ltListKnightId.Clear();
		ltSelectKnightId.Clear();
		ShowQuestList();
	}
	
	void OnCloseQuestUI()
	{
	}
	
	void ButtonSelectClickObject()
	{
		Transform button = UIButton.current.transform;
		int listIndex = -1;
		// Row i displays ltListKnightId[i], so the button's index in the list identifies the
		// knight.
		for(int i=0; i<ltSelectButtonObj.Count; i++)
		{
			if(button == ltSelectButtonObj[i])
			{
				listIndex = i;
				Debug.Log("UI_GuildQuest.ButtonSelectClickObject:" + listIndex);
				break;
			}
		}
		
		
		if(listIndex < 0)
			return;
		// Pooled rows beyond the current eligible count are hidden, but this check still ignores
		// their clicks.
		if(listIndex >= ltListKnightId.Count)
		{
			return;
		}
		
		long selectKnightId = ltListKnightId[listIndex];
		if(ltSelectKnightId.Exists(
				(long item) => {
					return item == selectKnightId;
				})
			== false)
		{
			AddDispatchKnight(selectKnightId);
		}
	}
	
	void ButtonSelectedClickObject()
	{
		Transform button = UIButton.current.transform;
		int listIndex = -1;
		// There is no break here; button transforms are distinct, so at most one button matches.
		for(int i=0; i<ltSelectedButtonObj.Count; i++)
		{
			if(button == ltSelectedButtonObj[i])
			{
				listIndex = i;
				Debug.Log("UI_GuildQuest.ButtonSelectedClickObject:" + listIndex);
			}
		}
		
		if(listIndex < 0)
			return;
		if(listIndex >= ltListKnightId.Count)
		{
			return;
		}
		
		long selectKnightId = ltListKnightId[listIndex];
		if(ltSelectKnightId.Exists(
				(long item) => {
					return item == selectKnightId;
				}))
		{
			ltSelectKnightId.Remove(selectKnightId);	
			ShowQuestList();
		}
	}
	
	public void ShowQuestList()
	{
		Transform recruit_musterText = transform.Find("bg_detail");
		int GuildLevel = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel();
		
		string title = Localization.Get("guild_quest_title");
		recruit_musterText.Find("bg_title/txt_title").GetComponent<UILabel>().text = title;
		
		AssetGuildQuest questAsset = DordeRex.Singleton<AssetManager>.Instance.GuildQuest.FindLevel(GuildLevel);
		// With no quest defined for this guild level, the tags are hidden and the method returns
		// early, leaving the list rows and conscription label as they were.
		if(questAsset == null)
		{
			recruit_musterText.Find("tag_grade/icon_grade").gameObject.SetActive(false);
			recruit_musterText.Find("tag_level/txt_level").gameObject.SetActive(false);
			recruit_musterText.Find("tag_job/txt_job").gameObject.SetActive(false);
			return;
		}
		
		recruit_musterText.Find("tag_grade/icon_grade").gameObject.SetActive(true);
		recruit_musterText.Find("tag_level/txt_level").gameObject.SetActive(true);
		recruit_musterText.Find("tag_job/txt_job").gameObject.SetActive(true);
		
		recruit_musterText.Find("tag_grade/icon_grade").GetComponent<UISprite>().spriteName = "icon_Grade" + questAsset._knightGrade;
		// The "[sub]…[/sub]" tags are NGUI markup that shows the "above" text as a subscript.
		recruit_musterText.Find("tag_level/txt_level").GetComponent<UILabel>().text = questAsset._limitLevel + " [sub]" + Localization.Get("above") + "[/sub]";
		
		if(questAsset._jobIndex > 0)
		{
			string character_name = DordeRex.Singleton<AssetManager>.Instance.KnightList.FindResName((short) questAsset._jobIndex);
			recruit_musterText.Find("tag_job/txt_job").GetComponent<UILabel>().text = character_name;
		}
		else
		{
			recruit_musterText.Find("tag_job/txt_job").GetComponent<UILabel>().text = Localization.Get("inconsiderable");
		}
		
		int upgrade = questAsset._upgrade;
		if(upgrade > 0)
		{
			recruit_musterText.Find("tag_upgrade/txt_upgrade").GetComponent<UILabel>().text = upgrade + " [sub]" + Localization.Get("above") + "[/sub]";
		}
		else
		{
			recruit_musterText.Find("tag_upgrade/txt_upgrade").GetComponent<UILabel>().text = Localization.Get("inconsiderable");
		}
		
		Transform selectChar = recruit_musterText.Find("bt_select_character");
		// These defaults show an empty slot. They stay in place when nothing is picked or the
		// picked knight no longer exists.
		selectChar.GetChild(0).gameObject.SetActive(false); //Texture
		selectChar.GetChild(1).GetComponent<UISprite>().color = GameManager.Instance.SetGradeColor(1) * 0.6f;
		selectChar.GetChild(3).gameObject.SetActive(false);
		
		
		// The summary slot shows only the first picked knight. A picked id that KnightManager no
		// longer finds is dropped from the selection.
		if(ltSelectKnightId.Count > 0)
		{
			long selectKnightId = ltSelectKnightId[0];
			TalvoLio.KnightPlayer pKnightPlayer = DordeRex.Singleton<KnightManager>.Instance.FindId(selectKnightId);
			if(pKnightPlayer == null)
			{
				ltSelectKnightId.Remove(selectKnightId);
			}
			else
			{
				selectChar.GetChild(0).gameObject.SetActive(true); //Texture
				StartCoroutine(GameManager.Instance.LoadPortraitTex(pKnightPlayer.GetCaptureImgName(), selectChar.GetChild(0)));
				selectChar.GetChild(1).GetComponent<UISprite>().color = GameManager.Instance.SetGradeColor(pKnightPlayer.GetMyGrade()) * 0.6f;
				selectChar.GetChild(3).gameObject.SetActive(true);
				selectChar.GetChild(3).GetComponent<UISprite>().spriteName = "icon_Grade" +  pKnightPlayer.GetMyGrade();
			}
		}
		
		int MaxKnightCount = DordeRex.Singleton<KnightManager>.Instance.GetCount();
		int MaxIndex = 0;
		
		ltListKnightId.Clear();
		for(int i=0; i<MaxKnightCount; i++) 
		{
			TalvoLio.KnightPlayer pKnightPlayer = DordeRex.Singleton<KnightManager>.Instance.ltKnightPlayer[i];
			
			// Only knights that can be dispatched for this quest get a row, and MaxIndex counts
			// them from 1.
			bool bDispatch = pKnightPlayer.IsDispatch(questAsset);
			if(!bDispatch)
			{
				continue;
			}
			
			MaxIndex ++;
			
			ltListKnightId.Add(pKnightPlayer.id);
			
			Transform knightQuestListObj;
			// A row is created only when the pool is too small, so click handlers are attached
			// once per row and are not added again when rows are reused. Rows go at y = 105 -
			// (MaxIndex - 1) * 115, giving 105, -10, -125 and so on.
			if(MaxIndex > ltKnightListObj.Count)
			{
				GameObject listObj = NGUITools.AddChild(obj_scrollViewQuest, list_quest_item);				
				knightQuestListObj = listObj.transform;
				knightQuestListObj.localPosition = new Vector3(0, 105 - ((MaxIndex - 1) * spacing), 0);
				ltKnightListObj.Add(knightQuestListObj);
				
				Transform btn_select = knightQuestListObj.Find("bt_select");
				ltSelectButtonObj.Add(btn_select);
				EventDelegate.Add(btn_select.GetComponent<UIButton>().onClick, ButtonSelectClickObject);
				
				Transform btn_selected = knightQuestListObj.Find("bt_selected");
				ltSelectedButtonObj.Add(btn_selected);
				EventDelegate.Add(btn_selected.GetComponent<UIButton>().onClick, ButtonSelectedClickObject);
			}
			
			knightQuestListObj = ltKnightListObj[MaxIndex - 1];
			knightQuestListObj.gameObject.SetActive(true);
		
			Transform select_char = knightQuestListObj.Find("bt_select_character");
			StartCoroutine(GameManager.Instance.LoadPortraitTex(pKnightPlayer.GetCaptureImgName(), select_char.GetChild(0)));
			
			UILabel labelLevel = select_char.GetChild(1).GetChild(0).GetComponent<UILabel>();
			labelLevel.text = pKnightPlayer.level.ToString();
			
			select_char.GetChild(2).GetComponent<UISprite>().color = GameManager.Instance.SetGradeColor(pKnightPlayer.GetMyGrade()) * 0.6f;
			select_char.GetChild(4).GetComponent<UISprite>().spriteName = "icon_Grade" + pKnightPlayer.GetMyGrade();
			select_char.GetChild(5).gameObject.SetActive(false);
			select_char.GetChild(6).gameObject.SetActive(false);
			select_char.GetChild(7).gameObject.SetActive(false);
			
			knightQuestListObj.Find("txt_knight_name").GetComponent<UILabel>().text = pKnightPlayer.GetCharName();
			
			bool bSelected = ltSelectKnightId.Exists(
				(long item) => {
					return item == pKnightPlayer.id;
				});
			// A picked knight shows its deselect button; any other listed knight shows its select
			// button.
			if(bSelected)
			{
				knightQuestListObj.Find("bt_selected").gameObject.SetActive(true);
				knightQuestListObj.Find("bt_select").gameObject.SetActive(false);
			}
			else if(bDispatch == true)
			{
				knightQuestListObj.Find("bt_selected").gameObject.SetActive(false);
				knightQuestListObj.Find("bt_select").gameObject.SetActive(true);
			} 
			else
			{
				knightQuestListObj.Find("bt_selected").gameObject.SetActive(false);
				knightQuestListObj.Find("bt_select").gameObject.SetActive(false);
			}
		}
		
		// The label turns white once enough knights are picked. BtnClick_Levelup still requires
		// the count to match exactly.
		if(ltSelectKnightId.Count >= questAsset._knightCount)
		{
			transform.Find("bt_conscription").Find("animation/spr_bg/txt_conscription").GetComponent<UILabel>().color 
				= Color.white;
		}
		else
		{
			transform.Find("bt_conscription").Find("animation/spr_bg/txt_conscription").GetComponent<UILabel>().color 
				= Color.gray;
		}
		
		if(ltListKnightId.Count == 0)
			txt_warning.gameObject.SetActive(true);
		else
			txt_warning.gameObject.SetActive(false);
		
		// Hides pooled rows left over from an earlier, longer list.
		if(ltKnightListObj.Count > ltListKnightId.Count)
		{
			for(int i=ltListKnightId.Count; i<ltKnightListObj.Count; i++)
				ltKnightListObj[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns false for an unknown id, a knight already picked, or a knight that cannot be
	/// dispatched. Otherwise it adds the knight and redraws the panel.
	/// </summary>
	public bool AddDispatchKnight(long knightId)
	{
		TalvoLio.KnightPlayer pKnightPlayer = DordeRex.Singleton<KnightManager>.Instance.FindId(knightId);
		if(pKnightPlayer == null)
			return false;
		
		bool bSelected = ltSelectKnightId.Exists(
			(long item) => {
				return item == pKnightPlayer.id;
			});
		
		if(bSelected == true)
			return false;
		
		int GuildLevel = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel();
		AssetGuildQuest questAsset =  DordeRex.Singleton<AssetManager>.Instance.GuildQuest.FindLevel(GuildLevel);
	
		bool bDispatch = pKnightPlayer.IsDispatch(questAsset);
		if(bDispatch == false)
			return false;
		
		ltSelectKnightId.Add(pKnightPlayer.id);
		
		ShowQuestList();
		return true;
	}

				

	public void BtnClick_Levelup()
	{
		int GuildLevel = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel();
		AssetGuildQuest questAsset =  DordeRex.Singleton<AssetManager>.Instance.GuildQuest.FindLevel(GuildLevel);
		
		if(questAsset == null)
			return;
		
		// Only an exact match with the quest's knight count proceeds.
		if(ltSelectKnightId.Count != questAsset._knightCount)
		{
			return;
		}
		
		// At least two knights must remain unpicked. Example: with 5 knights and 3 picked, 2
		// remain and the level-up goes ahead; with 4 knights and 3 picked, 1 remains and a toast
		// shows errorMsg_008 filled with 2.
		int techCount = DordeRex.Singleton<KnightManager>.Instance.GetCount() - ltSelectKnightId.Count;
		if(techCount < 2)
		{
			string errorMsg = string.Format(Localization.Get("errorMsg_008"), 2);
			GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, errorMsg);
			return;
		}
		
		//Reload List
		GameObject.Find("menu_character").GetComponentInChildren<MenuCharacterList>().ShowItem();
		// The selection is cleared before the level changes, so the redraw below starts with
		// nothing picked.
		ltSelectKnightId.Clear();
		
		
		//LEVELUP
		int iNewLevel = DordeRex.Singleton<TalvoLio.GuildManager>.Instance.GetLevel() + 1;
		DordeRex.Singleton<TalvoLio.GuildManager>.Instance.SetLevel(iNewLevel, 1);
		
		// After the level rises, the house display refreshes and ShowQuestList redraws the panel
		// for the new level's quest.
		script_UI_House.RefreshGuildLevel();
		ShowQuestList();
	}

}
