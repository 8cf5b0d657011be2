/*
 * Shows a name card for each of the three team slots, with level, name, upgrade mark, energy gauge
 * and attack point, and sends the team's summed attack point to UI_House. Cards are created once
 * and reused. An empty slot hides its card and shows the plus marker under bt_plus. RefreshKnight
 * updates one knight's card and rebuilds the total, and OnEnable redraws every slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_SelectTeam : MonoBehaviour {
	public GameObject bt_chaInfo;
	private Transform myTransform;
	private List<Transform> nameCard = new List<Transform>();
	private UI_House script_UI_House;
	public Transform bt_plus;
	
	/// <summary>
	/// 초기화
	/// </summary>
	void Awake(){
		script_UI_House = GameObject.FindWithTag ("ui").GetComponent<UI_House> ();
		myTransform = transform;
	}

	
	/// <summary>
	/// 선택된 기공사 아이콘 생성
	/// </summary>
	public void DrawSelectKnightIcon(){
		int totalAtkPoint = 0;

		for(int index=0; index<3; index++){
			// A card is added only when the list is still shorter than the slot index, so after
			// the first draw the same three cards are reused.
			if(nameCard.Count <= index){
				GameObject prefabs = NGUITools.AddChild(myTransform.gameObject, bt_chaInfo);
				Transform set_nameCard = prefabs.transform;
				
				nameCard.Add(set_nameCard);
			}
			TalvoLio.KnightPlayer knight = DordeRex.Singleton<KnightManager>.Instance.GetGameTeamPlayer (index);
			if (knight != null) {
				int atkPoint = DordeRex.Singleton<KnightManager>.Instance.AttackPointUI(knight);

				Transform view = nameCard[index].GetChild(0);
				view.GetChild(0).GetComponent<UILabel>().text = knight.level.ToString();
				view.GetChild(1).GetComponent<UILabel>().text = knight.GetCharName();
				view.GetChild (1).GetChild (0).gameObject.SetActive (knight.CheckUpgradeKnight());
				GameManager.Instance.SetEnergyGauge (knight.GetActionEnergy (), view.GetChild (2));
				UILabel label = view.GetChild (3).GetComponent<UILabel>();
				label.text = atkPoint.ToString();

				totalAtkPoint += atkPoint;

				UIFollowTarget follow = nameCard[index].GetComponent<UIFollowTarget>();
				// When the knight has no body, the card keeps its previous follow target.
				if(knight.body != null){
					follow.target = knight.body;
				}

				// The card is placed at x -1000 before it is shown; its UIFollowTarget then moves
				// it over the knight.
				nameCard[index].localPosition = Vector3.right * -1000f;
				nameCard[index].gameObject.SetActive(true);
				bt_plus.GetChild(index).GetChild(1).gameObject.SetActive(false);
			}else{
				nameCard[index].gameObject.SetActive(false);
				bt_plus.GetChild(index).GetChild(1).gameObject.SetActive(true);
			}
		}

		script_UI_House.SetTotalAtkPoint (totalAtkPoint);
	}

	public void RefreshKnight(TalvoLio.KnightPlayer _knightPlayer){
		if(_knightPlayer != null){
			// IsGameTeam returns the knight's slot, or -1 for a knight outside the team, which is
			// ignored.
			int index = _knightPlayer.IsGameTeam ();
			if(index == -1){
				return;
			}
			Transform view = nameCard[index].GetChild(0);
			view.GetChild(0).GetComponent<UILabel>().text = _knightPlayer.level.ToString();
			view.GetChild(1).GetComponent<UILabel>().text = _knightPlayer.GetCharName();
			view.GetChild (1).GetChild (0).gameObject.SetActive (_knightPlayer.CheckUpgradeKnight());
			GameManager.Instance.SetEnergyGauge (_knightPlayer.GetActionEnergy (), view.GetChild (2));


			// The total is rebuilt from all three slots rather than adjusted, so it matches what
			// DrawSelectKnightIcon reports.
			int totalAtkPoint = 0;
			for(int i=0; i<3; i++){
				TalvoLio.KnightPlayer knight = DordeRex.Singleton<KnightManager>.Instance.GetGameTeamPlayer (i);
				if (knight != null) {
					int atkPoint = DordeRex.Singleton<KnightManager>.Instance.AttackPointUI(knight);
					totalAtkPoint += atkPoint;
				}
			}
			script_UI_House.SetTotalAtkPoint (totalAtkPoint);
		}
	}
	
	private void OnEnable(){
		DrawSelectKnightIcon ();
	}
}
