/*
 * Builds a horizontal row of knight selection buttons under this object, with one button per
 * knight held by KnightManager and a trailing "new character" button while the count is below
 * eLimitedPlayerCount.Current. Awake looks up the house controllers, creates the plus button and
 * three hidden team marks. Start then calls ShowItem, which sorts the knight list and draws each
 * slot; DrawKnightSlot creates a button whenever the manager holds more knights than there are
 * buttons. Each button stores its list index in ButtonHelper, and that index is also used as the
 * KnightManager slot, so the button order must match the sorted slot order. Clicks go to weekly
 * stage selection, the dispatch UI, battle-ready selection or main knight selection. The Dispatch
 * methods dim, flag or restore a slot found by knight id.
 */
using UnityEngine;
using DordeRex;
using TalvoLio;
using System;
using System.Collections.Generic;

public class MenuCharacterList : MonoBehaviour
{
	public GameObject bt_select_character;
	public GameObject bt_select_character_empty;
	Cha_Control_House script_chaControl;
	UI_House script_ui;
	
	List<Transform> ltKnightObjList;
	
	Transform bt_newCharacter;

	public GameObject mark_v_og;
	public Transform mark_mainCha;
	
	/// <summary>
	/// Set once by ShowItem so the row is moved to the drag limit only on the first draw, not on
	/// later redraws.
	/// </summary>
	bool firstArray = false;

	/// <summary>
	/// One mark per team index 0 to 2. AddTeamMark parents a mark under a slot, and RemoveTeamMark
	/// parks it back under this object at zero scale.
	/// </summary>
	Transform[] mark_v = new Transform[3];
	/// <summary>
	/// Horizontal distance between slots in local units; slot i sits at x = i * 110, so the third
	/// slot (index 2) is at 220.
	/// </summary>
	int spacing = 110;
	
	/// <summary>
	/// Refreshed from KnightManager in DrawKnightSlot and DrawKnightEnergyGaugeAll. ShowItem uses
	/// it as its slot loop bound.
	/// </summary>
	int knightCount = 1;

	void Awake()
	{
		script_chaControl = GameObject.FindWithTag("Player").GetComponent<Cha_Control_House>();
		script_ui 		  = GameObject.FindWithTag("ui").GetComponent<UI_House>();
		
		ltKnightObjList   = new List<Transform>();

		KnightManager.Instance.UpdateThumbnail(true);
		
		knightCount = KnightManager.Instance.GetCount();
		
		// The plus button only exists below the limit. DrawKnightSlot moves it after each new slot
		// and destroys it once the limit is reached.
		if(knightCount < (int)eLimitedPlayerCount.Current)
		{
			CreatPlusButton();
		}
		
		for(int i = 0; i < 3; i++)
		{
			// Marks start at zero scale and inactive. BattleReady toggles whether they are active,
			// and AddTeamMark gives them full scale.
			mark_v[i] = NGUITools.AddChild(this.gameObject, mark_v_og).transform;
			mark_v[i].localScale = Vector3.zero;

			mark_v[i].gameObject.SetActive(false);
		}
	}
	
	void Start()
	{
		ShowItem();		
	}
	
	public void ShowTutorialMark(bool _on)
	{
		script_ui.Mark_Tutorial(_on, bt_newCharacter, Vector3.zero);
	}

	public void BattleReady(bool _on)
	{
		for(int i = 0; i < 3; i++)
		{
			// Resets each mark to the origin of whatever parent it currently has, so a mark
			// attached to a slot stays centred on that slot.
			mark_v[i].localPosition = Vector3.zero;
			mark_v[i].gameObject.SetActive(_on);
		}
	}

	void CreatPlusButton()
	{
		GameObject obj = NGUITools.AddChild(this.gameObject, bt_select_character_empty);
		bt_newCharacter = obj.transform;
		
		EventDelegate.Add(bt_newCharacter.GetComponent<UIButton>().onClick, OnClick_newCharacter);
	}
	
	public void NewMark(bool _on)
	{
		transform.parent.Find("bt_cha/icon_new").gameObject.SetActive(_on);
	}

	void CreateKnightObjList()
	{
		// The new button's index equals the current list length, so buttons are appended in slot
		// order and positioned at index * spacing.
		int index = ltKnightObjList.Count;
		
		GameObject obj = NGUITools.AddChild(this.gameObject, bt_select_character);
		Transform parentButton = obj.transform;
		parentButton.GetComponent<ButtonHelper>().index = index;
		
		parentButton.localPosition = new Vector3(index*spacing, 0, 0);
		parentButton.gameObject.SetActive(true);
		
		EventDelegate.Add(parentButton.GetComponent<UIButton>().onClick, OnClick_KnightList);
		
		ltKnightObjList.Add(parentButton);
	}
	
	void OnClick_newCharacter()
	{
		script_ui.UIOn_BuyCha();
	}

	void OnClick_KnightList()
	{
		// UIButton.current is the button whose onClick is being raised, so one handler can serve
		// every slot.
		Transform target = UIButton.current.transform;
		int index = target.GetComponent<ButtonHelper>().index;
		
		// Ignores clicks whose stored index has no list entry, or whose button is not the one kept
		// at that index.
		if(index >= ltKnightObjList.Count) return;
		
		if(target == ltKnightObjList[index])
		{
			KnightPlayer knightPlayer = KnightManager.Instance.FindSlot(index);
			if(knightPlayer != null)
			{
				// Checked in priority order: the open weekly stage takes the pick first, then
				// raid-bound knights during exploration, then battle-ready versus main selection.
				if(UI_Control.Instance.IsOpenUI(eGUISetID.Weekly))
				{
					UI_Control.Instance.GetScriptObj(eGUISetID.Weekly).GetComponent<UIStage_Weekly>().SelectKnightConfirm(knightPlayer);
					return;
				}
				
				// While exploration time is positive, clicking a knight that has entered a raid
				// opens the dispatch UI instead of selecting it.
				if(GuildManager.Instance.GetData().GetExploreTime() > 0)
				{
					if(knightPlayer.GetEnterRaid())
					{
						script_ui.UIOn_Dispatch();
						return;
					}
				}
				
				if(script_ui.IsBattleReady())
				{
					script_ui.BattleReady_Add(knightPlayer, true);
				}
				else
				{
					script_chaControl.SelectMainKnight(knightPlayer, false);
				}
			}
		}
	}

	public void DispatchStart(KnightPlayer _knightPlayer)
	{
		// Precondition: the knight must be in KnightManager and already have a slot button at the
		// matching index.
		int index   = KnightManager.Instance.FindIndex(_knightPlayer.id);
		Transform _icon = ltKnightObjList[index].GetChild(0);
					
		// A half-transparent black tint marks the portrait as dispatched; DispatchFinish restores
		// it to white.
		_icon.GetComponent<UITexture>().color = new Color(0,0,0, 0.5f);
		
		// A dispatched knight leaves its game team: its mark is parked and that team's id is set
		// to 0.
		int teamIndex = _knightPlayer.IsGameTeam();
		if(teamIndex >= 0)
		{
			RemoveTeamMark(teamIndex);
			
			KnightManager.Instance.SetGameTeamId(teamIndex, 0);
		}
	}
	
	public void DispatchComplete(KnightPlayer _knightPlayer)
	{
		int index   = KnightManager.Instance.FindIndex(_knightPlayer.id);
		Transform _icon = ltKnightObjList[index].Find("icon_alarm");
					
		_icon.gameObject.SetActive(true);		
	}
	
	public void DispatchFinish(KnightPlayer _knightPlayer)
	{
		int index   = KnightManager.Instance.FindIndex(_knightPlayer.id);
		Transform trIcon = ltKnightObjList[index].GetChild(0);
					
		trIcon.GetComponent<UITexture>().color = Color.white;	
		ltKnightObjList[index].Find("icon_alarm").gameObject.SetActive(false);
	}
	
	void MainChaMark(Transform _parentIcon)
	{
		mark_mainCha.localPosition = _parentIcon.localPosition;
	}
	
	public void AddTeamMark(int _teamIndex, int _id)
	{
		// Unlike the Transform overload, this overload checks that the slot index has a button
		// before attaching.
		if(ltKnightObjList.Count > _id)
		{
			Transform target = ltKnightObjList[_id];
			AddTeamMark(_teamIndex, target);
		}
	}
	
	public void AddTeamMark(int _teamIndex, Transform _parentIcon)
	{
		mark_v[_teamIndex].parent = _parentIcon;
		mark_v[_teamIndex].localPosition = Vector3.zero;
		mark_v[_teamIndex].localScale = Vector3.one;
	}
	
	public void RemoveTeamMark(int _teamIndex)
	{
		mark_v[_teamIndex].parent = transform;
		mark_v[_teamIndex].localScale = Vector3.zero;
	}

	public void ShowItem()
	{
		KnightManager.Instance.SortKnightList();
		
		// Each DrawKnightSlot call can add one missing button, so drawing slots in order from 0
		// builds the whole list.
		for(int i = 0; i < knightCount; i++)
		{
			DrawKnightSlot(i);	
		}
		
		// The drag span covers the knights plus the plus-button slot, capped at the limit. For
		// example, 3 knights with a limit above 4 gives 4 * 110 = 440.
		int dragCount = knightCount + 1;
		dragCount = Mathf.Min(dragCount, (int)eLimitedPlayerCount.Current);
		
		// The value returned by SetDragSpanX becomes the row's starting x, applied only on the
		// first draw.
		int dragLimitPosX = script_chaControl.SetDragSpanX(spacing * dragCount);
		
		if(!firstArray)
		{
			firstArray = true;
			transform.localPosition = Vector3.right * dragLimitPosX;
		}
	}

	public void DrawKnightSlot(int slotIndex)
	{
		int newCount = KnightManager.Instance.GetCount();
		
		if(newCount > ltKnightObjList.Count)
		{
			CreateKnightObjList();
			
			if(bt_newCharacter != null)
			{
				knightCount = KnightManager.Instance.GetCount();
				// At the limit the plus button is removed; otherwise it moves to the first free x
				// after the last knight.
				if(knightCount >= (int)eLimitedPlayerCount.Current)
					GameObject.Destroy(bt_newCharacter.gameObject);
				else
					bt_newCharacter.localPosition = new Vector3(ltKnightObjList.Count * spacing, 0, 0);
			}
		}
		
		Transform target = ltKnightObjList[slotIndex];

		KnightPlayer knightPlayer = KnightManager.Instance.FindSlot(slotIndex);
		if(knightPlayer != null)
		{
			// Copies the slot's local position into the main-knight mark, which works only while
			// both share the same parent space.
			if(knightPlayer == KnightManager.Instance.GetMainKnight())
			{
				MainChaMark(target);
			}
			
			int teamIndex = knightPlayer.IsGameTeam();
			if(teamIndex >= 0)
			{
				AddTeamMark(teamIndex, target);
			}
			
			// Slot layout: child 0 is the portrait (its own child 0 is the reward indicator),
			// children 1 and 2 go to SetPortrait, and child 3 is the energy gauge.
			Transform _icon = target.GetChild(0);
			GameManager.Instance.SetPortrait(knightPlayer, _icon, target.GetChild(1), target.GetChild(2), null);
			GameManager.Instance.SetEnergyGauge(knightPlayer.GetActionEnergy(), target.GetChild(3));
			
			bool bRewardCheck = knightPlayer.GetMissionReward();
			
			// During exploration the reward indicator is hidden and raid knights are dimmed.
			// Otherwise the indicator shows when GetMissionReward returns false and the portrait
			// stays white.
			if(GuildManager.Instance.GetData().GetExploreTime() > 0)
			{
				_icon.GetChild(0).gameObject.SetActive(false);
				
				if(knightPlayer.GetEnterRaid())
					target.GetChild(0).GetComponent<UITexture>().color = new Color(0,0,0, 0.5f);
				else
					target.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
			else
			{
				_icon.GetChild(0).gameObject.SetActive(!bRewardCheck);
				target.GetChild(0).GetComponent<UITexture>().color = Color.white;
			}
		}
	}
	
	public void DrawKnightEnergyGaugeAll()
	{
		knightCount = KnightManager.Instance.GetCount();
		
		for(int i = 0; i < knightCount; i++)
		{
			KnightPlayer playerData = KnightManager.Instance.FindSlot(i);
			// Expects a button to exist for every knight counted here.
			Transform target = ltKnightObjList[i];
			
			GameManager.Instance.SetEnergyGauge(playerData.GetActionEnergy(), target.GetChild(3));
		}
	}

	public void DrawKnightSlot_ID(long knightId)
	{
		int slotIndex = KnightManager.Instance.FindIndex(knightId);
		// FindIndex returns -1 for an unknown id, and the method then does nothing.
		if(slotIndex == -1) return;

		DrawKnightSlot(slotIndex);
	}

	public void SetIconAuto(long knightId)
	{
	}
}
