/*
 * Decodes the stage score reply by reading fields in a fixed order. It reads the result code, then
 * a count with that many records of four ints, then the weekly JSON string, five int rates and one
 * float rate.
 */
using UnityEngine;
using TaldatecCore;

/// <summary>
/// Loads the user's stage scores with the weekly challenge's knights and rates
/// (NetStage.Recv_LoadStageScore).
/// </summary>
public class Action2008 : GameAction
{
	/// <summary>
	/// Stays null until DecodePackage runs, so GetResponseData returns null before any reply is
	/// decoded.
	/// </summary>
	private ActionResult actionResult = null;

	public Action2008()
		: base(2008, PrinoNia.NetStage.Recv_LoadStageScore)
	{ }

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["resultCode"] = reader.getInt();

		// A count of zero yields an empty array, so Children_1 is still set. The record keys match
		// CScoreData's field names.
		int count = reader.getInt();
		ActionResult[] children = new ActionResult[count];
		for (int i = 0; i < count; ++i)
		{
			ActionResult result = new ActionResult();
			reader.recordBegin();
			result["StageId"] = reader.getInt();
			result["BestScore"] = reader.getInt();
			result["BestStarCount"] = reader.getInt();
			result["ClearCount"] = reader.getInt();
			reader.recordEnd();
			children[i] = result;
		}
		actionResult["Children_1"] = children;

		// string WeeklyDataJson: the week's knights, a list of CWeeklyKnight.
		actionResult["WeeklyDataJson"] = reader.readString();
		actionResult["WeeklyEquipItemRate1"] = reader.getInt();
		actionResult["WeeklyEquipItemRate2"] = reader.getInt();
		actionResult["WeeklyEquipItemRate3"] = reader.getInt();
		actionResult["WeeklyEquipItemRate4"] = reader.getInt();
		actionResult["WeeklyEquipItemRate5"] = reader.getInt();
		actionResult["WeeklyLevelupRate"] = reader.getFloat();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
