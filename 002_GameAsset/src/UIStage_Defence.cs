using UnityEngine;
using System.Collections.Generic;
using TalvoLio;
using GameAsset;

/// <summary>
/// The defence mode screen (eGUISetID.GameMode_Defense). UI_TeamSet saves the defence team through
/// KnightManager.SetDefenceJobIndex and, on closing, calls UIOff_TeamSet so this screen shows the
/// team again: "set_team" holds one slot per team member, its label the knight's level. Its start plays the
/// defence stage (game mode 13) with that team, which Cha_Control takes from KnightManager.GetDefencePlayer.
/// </summary>
public class UIStage_Defence : MonoBehaviour
{
	public void UIOff_TeamSet()
	{
		List<int> team = KnightManager.Instance.GetDefenceJobIndex();
		Transform set_team = transform.Find("set_team");
		for (int i = 0; i < team.Count; i++)
		{
			KnightPlayer knight = KnightManager.Instance.FindJob((short)team[i]);
			set_team.Find("slot" + i + "/num_level").GetComponent<UILabel>().text = knight.level.ToString();
		}
	}

	public void StageStart()
	{
		AssetStageData stage = AssetManager.Instance.StageList.FindStage((int)MAP_TYPE.DEFENCE, 1, 1);
		StageManager.Instance.SetStageMode((int)eGameMode.Defence, stage);
	}
}
