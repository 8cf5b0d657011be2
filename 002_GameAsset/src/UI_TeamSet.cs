/*
 * Lets the player pick a knight team for whichever of the PvP, defense or clan raid screens is
 * open, using two 12-button grids: owned knights above and team slots below. The choice is held in
 * teamKnightPlayer, and every change redraws both grids, so a chosen knight shows as an empty
 * portrait in the owned grid. max comes from KnightManager.GetCount and sets both how many team
 * slots are open and exactly how many knights SaveTeam requires. OnStartUI reloads the saved team
 * for the open screen, and SaveTeam or AutoSet writes a team back.
 */
using UnityEngine;
using System.Collections.Generic;
using DordeRex;
using TalvoLio;

public class UI_TeamSet : MonoBehaviour
{
	public GameObject	 	icon_portrait;
	public GameObject	 	icon_portrait_num;
	/// <summary>
	/// Owned-knight buttons, one per grid cell. Their ButtonHelper index is rewritten on each
	/// DrawKnightSlot.
	/// </summary>
	private Transform[] 	c_portrait = new Transform[12];
	private Transform 		set_knightPosess;
	/// <summary>
	/// Team-slot buttons. Index i is fixed in Awake, so RemoveKnight knows which team position was
	/// clicked.
	/// </summary>
	private Transform[] 	team_portrait = new Transform[12];
	private Transform 		set_cha_ready;

	private Transform 		myTransform;

	/// <summary>
	/// The ordered team, where list position equals team slot number. AddKnight keeps any knight
	/// from appearing twice.
	/// </summary>
	private List<KnightPlayer>		teamKnightPlayer = new List<KnightPlayer>();
	/// <summary>
	/// The number of open team slots. The initial 2 holds only until OnStartUI reads KnightManager.
	/// </summary>
	private int max = 2;

	void Awake()
	{
		myTransform 		= transform;

		set_knightPosess	= myTransform.Find("set_knightPosess");
		set_cha_ready		= myTransform.Find("set_cha_ready");

		int maxSlot = 4;

		GameObject pivot_c = set_knightPosess.GetChild(0).gameObject;

		for(int i = 0; i < 12; i++)
		{
			c_portrait[i] = NGUITools.AddChild(pivot_c, icon_portrait).transform;
			// Four columns 100 apart centred on zero, with rows stepping down 100. For example, i
			// = 5 gives column 1 and row 1, so x = -150 + 100 = -50 and y = 0.
			c_portrait[i].localPosition = new Vector3((maxSlot - 1) * -50 + (i % maxSlot) * 100, 100 - 100 * (i/maxSlot), 0);
			
			EventDelegate.Add(c_portrait[i].GetComponent<UIButton>().onClick, new EventDelegate.Callback(AddKnight));			
		}

		GameObject pivot = set_cha_ready.GetChild(0).gameObject;

		for(int i = 0; i < 12; i++)
		{
			team_portrait[i] = NGUITools.AddChild(pivot, icon_portrait_num).transform;
			team_portrait[i].localPosition = GameManager.Instance.SetIconArrayPosXY(12, maxSlot, i, 100, 100);
			
			team_portrait[i].GetComponent<ButtonHelper>().index = i;
			EventDelegate.Add(team_portrait[i].GetComponent<UIButton>().onClick, new EventDelegate.Callback(RemoveKnight));

		}

	}

	void Start()
	{
	}

	private void AddKnight()
	{
		int index = UIButton.current.transform.GetComponent<ButtonHelper>().index;

		// Ignores owned-grid buttons whose index is not below max. It then refuses a full list, a
		// missing knight, or a knight already in the team.
		if(max <= index)
			return;

		if(teamKnightPlayer.Count >= 12)
			return;

		KnightPlayer BaseKnight = KnightManager.Instance.ltKnightPlayer[index];

		if(BaseKnight == null)
			return;

		if(teamKnightPlayer.Contains(BaseKnight))
			return;

		teamKnightPlayer.Add(BaseKnight);

		for( int i = 0 ; i < 12; i++ )
		{
			DrawTeamSlot(i);
		}

		DrawPossessKnight();
	}

	private void RemoveKnight()
	{
		int index = UIButton.current.transform.GetComponent<ButtonHelper>().index;

		if(teamKnightPlayer.Count <= index)
			return;

		if(teamKnightPlayer[index] == null)
			return;

		// Remove takes the first equal entry, which is this one because the list holds no
		// duplicates. Later knights shift down: removing slot 1 from [A,B,C] leaves [A,C], and
		// slot 2 then shows its number 3.
		teamKnightPlayer.Remove(teamKnightPlayer[index]);
		
		for( int i = 0 ; i < 12; i++ )
		{
			DrawTeamSlot(i);
		}

		DrawPossessKnight();
	}

	private void DrawTeamSlot(int slotIndex)
	{
		Transform slot = team_portrait[ slotIndex ] ;

		// Slots below max are open: a filled slot shows its knight and hides the number, while an
		// empty slot shows its 1-based number. Slots from max onward get the locked look, with
		// hidden children and a tinted frame.
		if(slotIndex < max)
		{			
			if(teamKnightPlayer.Count > slotIndex)
			{
				KnightPlayer knightPlayer = teamKnightPlayer[slotIndex];
				GameManager.Instance.SetPortrait(knightPlayer, slot.GetChild(0), 
				                                               slot.GetChild(1),
				                                               slot.GetChild(2), null);

				slot.Find("num_count").gameObject.SetActive(false);
			}
			else
			{
				GameManager.Instance.SetPortrait(null, slot.GetChild(0),
				                                       slot.GetChild(1),
				                                       slot.GetChild(2), null);
				slot.Find("num_count").GetComponent<UILabel>().text = (slotIndex + 1).ToString();
				slot.Find("num_count").gameObject.SetActive(true);
			}


		}
		else
		{
			slot.GetChild(1).GetChild(0).gameObject.SetActive(false);
			slot.GetChild(2).gameObject.SetActive(false);
			slot.GetChild(1).GetComponent<UISprite>().color = new Color(0.8f, 0.5f, 0.2f);
		}
	}

	private void DrawPossessKnight()
	{
		for(int i = 0; i < 12; i++)
		{
			DrawKnightSlot(i);
		}
	}

	private void DrawKnightSlot(int slotIndex)
	{
		KnightPlayer knightPlayer = KnightManager.Instance.FindSlot( slotIndex );
		Transform slot = c_portrait[ slotIndex ];

		if(knightPlayer != null)
		{
			slot.GetChild(0).gameObject.SetActive(true);

			// A knight already in the team is drawn with a null portrait, which marks it as taken.
			if(teamKnightPlayer.Contains(knightPlayer))
			{
				GameManager.Instance.SetPortrait(null, slot.GetChild(0),
				                                       slot.GetChild(1),
				                                       slot.GetChild(2), null);
			}
			else
			{
				GameManager.Instance.SetPortrait(knightPlayer, slot.GetChild(0),
				                                               slot.GetChild(1),
				                                               slot.GetChild(2), null);
			}

			slot.GetChild(1).GetChild(0).gameObject.SetActive(true);
			slot.GetChild(2).gameObject.SetActive(true);
		}
		else
		{
			slot.GetChild(0).gameObject.SetActive(false);
			slot.GetChild(1).GetChild(0).gameObject.SetActive(false);
			slot.GetChild(2).gameObject.SetActive(false);
			slot.GetChild(1).GetComponent<UISprite>().color = new Color(0.8f, 0.5f, 0.2f);
		}

		// Rewritten on every draw, so AddKnight reads the slot index of the button that was
		// clicked.
		slot.GetComponent<ButtonHelper>().index = slotIndex;
	}

	private void OnStartUI()
	{
		max = KnightManager.Instance.GetCount();

		// Cleared first. If none of the three mode screens is open, teamIndex stays empty and so
		// does the team.
		teamKnightPlayer.Clear();

		List<int> teamIndex = new List<int>();

		if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Pvp))
		{
			teamIndex = GuildManager.Instance.GetPvpKnightList();
		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Defense))
		{
			teamIndex = KnightManager.Instance.GetDefenceJobIndex();
		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.ClanRaid))
		{
			teamIndex = KnightManager.Instance.GetRaidJobIndex();
		}


		for(int i = 0; i < teamIndex.Count; i++)
		{
			// Saved entries are job indices, which FindJob turns back into KnightPlayer objects.
			teamKnightPlayer.Add(KnightManager.Instance.FindJob((short)teamIndex[i]));
		}

		DrawPossessKnight();

		for( int i = 0 ; i < 12; i++ )
		{
			DrawTeamSlot(i);
		}
	}

	private void OnCloseUI()
	{
		if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Pvp))
		{
			Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.GameMode_Pvp).GetComponent<UIStage_Pvp>().UIOff_TeamSet();
		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Defense))
		{
			Singleton<UI_Control>.Instance.GetScriptObj(eGUISetID.GameMode_Defense).GetComponent<UIStage_Defence>().UIOff_TeamSet();
		}
	}



	public void SaveTeam()
	{
		// Only a full team can be saved. For example, with max 3 and two knights chosen,
		// errorMsg_032 shows and nothing is written.
		if(teamKnightPlayer.Count != max)
		{
			GameManager.Instance.SimpleError("errorMsg_032");
			return;
		}

		if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Pvp))
		{
			// PvP stores job indices as shorts through GuildManager. Defense and raid store ints
			// through KnightManager.
			List<short> teamIndex = new List<short>();
			for(int i = 0; i < max; i++)
			{
				teamIndex.Add(teamKnightPlayer[i].GetJobIndex());
			}
			GuildManager.Instance.SetPvpKnightList(teamIndex);
		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Defense))
		{
			List<int> teamIndex = new List<int>();
			for(int i = 0; i < max; i++)
			{
				teamIndex.Add(teamKnightPlayer[i].GetJobIndex());
			}
			KnightManager.Instance.SetDefenceJobIndex(teamIndex);

		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.ClanRaid))
		{
			List<int> teamIndex = new List<int>();
			for(int i = 0; i < max; i++)
			{
				teamIndex.Add(teamKnightPlayer[i].GetJobIndex());
			}
			KnightManager.Instance.SetRaidJobIndex(teamIndex);
		}

		// Closes even when none of the three screens is open, in which case nothing was saved.
		Singleton<UI_Control>.Instance.CloseUI(eGUISetID.TeamSet);
	}

	public void AutoSet()
	{
		// Fills the team with the first max entries of ltKnightPlayer in list order, and saves
		// them at once without SaveTeam's count check.
		teamKnightPlayer.Clear();

		if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Pvp))
		{
			List<short> teamIndex = new List<short>();
			for(int i = 0; i < max; i++)
			{
				teamKnightPlayer.Add(KnightManager.Instance.ltKnightPlayer[i]);
				teamIndex.Add(KnightManager.Instance.ltKnightPlayer[i].GetJobIndex());
			}
			GuildManager.Instance.SetPvpKnightList(teamIndex);
		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.GameMode_Defense))
		{
			List<int> teamIndex = new List<int>();
			for(int i = 0; i < max; i++)
			{
				teamKnightPlayer.Add(KnightManager.Instance.ltKnightPlayer[i]);
				teamIndex.Add(KnightManager.Instance.ltKnightPlayer[i].GetJobIndex());
			}
			KnightManager.Instance.SetDefenceJobIndex(teamIndex);
		}
		else if(Singleton<UI_Control>.Instance.IsOpenUI(eGUISetID.ClanRaid))
		{
			List<int> teamIndex = new List<int>();
			for(int i = 0; i < max; i++)
			{
				teamKnightPlayer.Add(KnightManager.Instance.ltKnightPlayer[i]);
				teamIndex.Add(KnightManager.Instance.ltKnightPlayer[i].GetJobIndex());
			}
			KnightManager.Instance.SetRaidJobIndex(teamIndex);
		}

		DrawPossessKnight();

		for( int i = 0 ; i < 12; i++ )
		{
			DrawTeamSlot(i);
		}
	}

	public void ClearSet()
	{
		// Clears only the local choice. The saved team stays as it was until SaveTeam or AutoSet
		// writes a new one.
		teamKnightPlayer.Clear();
		
		DrawPossessKnight();
		
		for( int i = 0 ; i < 12; i++ )
		{
			DrawTeamSlot(i);
		}
	}
}
