using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests action 2014 for the player's own clan, which is decoded as one flat record with no
/// child list.
/// </summary>
public class Action2014 : GameAction
{
	private ActionResult actionResult = null;

	public Action2014()
		: base(2014, Singleton<ClanManager>.Instance.Recv_LoadClanData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	/// <summary>
	/// The order is fixed: the base clan fields, then five longs and five strings of generic
	/// parameters, then the raid fields.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int ClanID;
		actionResult["ClanID"] = reader.getInt();
		
		// string ClanName;
		actionResult["ClanName"] = reader.readString();
		
		// int Level;
		actionResult["Level"] = reader.getInt();
		
		// int Exp;
		actionResult["Exp"] = reader.getInt();
		
		// int Point;
		actionResult["Point"] = reader.getInt();
		
		// int UserCount;
		actionResult["UserCount"] = reader.getInt();
		
		// int SlotCount;
		actionResult["SlotCount"] = reader.getInt();
		
		// int MasterID;
		actionResult["MasterID"] = reader.getInt();
		
		// string MasterName;
		actionResult["MasterName"] = reader.readString();
		
		// long RegistTick;
		actionResult["RegistTick"] = reader.getLong();
		
		// int FlagIndex;
		actionResult["FlagIndex"] = reader.getInt();
		
		// int PvpPoint;
		actionResult["PvpPoint"] = reader.getInt();
		
		// long LongParam1;
		actionResult["LongParam1"] = reader.getLong();
		
		// long LongParam2;
		actionResult["LongParam2"] = reader.getLong();
		
		// long LongParam3;
		actionResult["LongParam3"] = reader.getLong();
		
		// long LongParam4;
		actionResult["LongParam4"] = reader.getLong();
		
		// long LongParam5;
		actionResult["LongParam5"] = reader.getLong();
		
		// string StrParam1;
		actionResult["StrParam1"] = reader.readString();
		
		// string StrParam2;
		actionResult["StrParam2"] = reader.readString();
		
		// string StrParam3;
		actionResult["StrParam3"] = reader.readString();
		
		// string StrParam4;
		actionResult["StrParam4"] = reader.readString();
		
		// string StrParam5;
		actionResult["StrParam5"] = reader.readString();
		
		// int RaidLevel;
		actionResult["RaidLevel"] = reader.getInt();
		
		// long RaidPoint;
		actionResult["RaidPoint"] = reader.getLong();
		
		// long RaidPrevPoint;
		actionResult["RaidPrevPoint"] = reader.getLong();
		
		// long RaidTotalPoint;
		actionResult["RaidTotalPoint"] = reader.getLong();
		
		// int RaidStateCount;
		actionResult["RaidStateCount"] = reader.getInt();
		
		// int RaidAttackID;
		actionResult["RaidAttackID"] = reader.getInt();
		
		// long RaidClearTick;
		actionResult["RaidClearTick"] = reader.getLong();
		
		// long RaidAttackTick;
		actionResult["RaidAttackTick"] = reader.getLong();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
