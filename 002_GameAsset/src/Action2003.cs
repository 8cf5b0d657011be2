using UnityEngine;
using TaldatecCore;

/// <summary>
/// Loads every knight the server holds for the user.
/// </summary>
public class Action2003 : GameAction
{
	private ActionResult actionResult = null;

	public Action2003()
		: base(2003, PrinoNia.NetKnight.ResLoadKnight)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// Each knight carries the fields KnightData.SetData reads, after its Id and Code.
			reader.recordBegin();
			
			// long Id;
			result["Id"] = reader.getLong();
			
			// int Code;
			result["Code"] = reader.getInt();
			
			// string Name;
			result["Name"] = reader.readString();
			
			// short Level;
			result["Level"] = reader.getShort();
			
			// short ActionEnergy;
			result["ActionEnergy"] = reader.getShort();
			
			// long ActionChargeTime;
			result["ActionChargeTime"] = reader.getLong();
			
			// int LevelGrade;
			result["LevelGrade"] = reader.getInt();
			
			// int WeaponLevel;
			result["WeaponLevel"] = reader.getInt();
			
			// bool MissionReward;
			result["MissionReward"] = reader.getByte() == (byte)0 ? false : true;
			
			// bool EnterRaid;
			result["EnterRaid"] = reader.getByte() == (byte)0 ? false : true;
			
			// long UpdateTime;
			result["UpdateTime"] = reader.getLong();
			
			// int equipCode1;
			result["equipCode1"] = reader.getInt();
			
			// int equipCode2;
			result["equipCode2"] = reader.getInt();
			
			// int equipCode3;
			result["equipCode3"] = reader.getInt();
			
			// int equipCode4;
			result["equipCode4"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
