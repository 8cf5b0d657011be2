using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests action 2020 to look up a clan by ID or by name, as chosen by CmdType.
/// </summary>
public class Action2020 : GameAction
{
	private ActionResult actionResult = null;

	public Action2020()
		: base(2020, Singleton<ClanManager>.Instance.Recv_FindClanData)
	{ }
	
	/// <summary>
	/// All three fields are always written; the one that CmdType does not use is still sent.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//FindType CmdType;
		writer.writeInt32("CmdType", actionParam.Get<int>("CmdType"));
		
		//int FindClanID;
		writer.writeInt32("FindClanID", actionParam.Get<int>("FindClanID"));
		
		//string FindClanName;
		writer.writeString("FindClanName", actionParam.Get<string>("FindClanName"));
		
	}
	/// <summary>
	/// This reply resembles action 2014 but has no generic parameters; it adds RaidType and lacks
	/// RaidStateCount, RaidAttackID and RaidAttackTick.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// FindType CmdType;
		actionResult["CmdType"] = reader.getInt();
		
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

		// int RaidLevel;
		actionResult["RaidLevel"] = reader.getInt();

		// long RaidPoint;
		actionResult["RaidPoint"] = reader.getLong();

		// long RaidPrevPoint;
		actionResult["RaidPrevPoint"] = reader.getLong();

		// long RaidTotalPoint;
		actionResult["RaidTotalPoint"] = reader.getLong();

		// int RaidType;
		actionResult["RaidType"] = reader.getInt();

		// long RaidClearTick;
		actionResult["RaidClearTick"] = reader.getLong();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
