using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests action 2021 for the member list of a clan found by ID or by name.
/// </summary>
public class Action2021 : GameAction
{
	private ActionResult actionResult = null;

	public Action2021()
		: base(2021, Singleton<ClanManager>.Instance.Recv_FindClanMemberData)
	{ }
	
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
	/// The reply echoes the search fields first, so a reply can be matched to the search that
	/// produced it.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// FindType CmdType;
		actionResult["CmdType"] = reader.getInt();
		
		// int FindClanID;
		actionResult["FindClanID"] = reader.getInt();
		
		// string FindClanName;
		actionResult["FindClanName"] = reader.readString();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// Member records end with PvpPoint, as in action 2015.
			reader.recordBegin();
			
			// int UserID;
			result["UserID"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// int MemberType;
			result["MemberType"] = reader.getInt();
			
			// int Point;
			result["Point"] = reader.getInt();
			
			// long LongParam1;
			result["LongParam1"] = reader.getLong();
			
			// long LongParam2;
			result["LongParam2"] = reader.getLong();
			
			// long LongParam3;
			result["LongParam3"] = reader.getLong();
			
			// string StrParam1;
			result["StrParam1"] = reader.readString();
			
			// string StrParam2;
			result["StrParam2"] = reader.readString();
			
			// string StrParam3;
			result["StrParam3"] = reader.readString();
			
			// int guildLevel;
			result["guildLevel"] = reader.getInt();
			
			// int knightJobType;
			result["knightJobType"] = reader.getInt();
			
			// int knightLevel;
			result["knightLevel"] = reader.getInt();
			
			// long loginTick;
			result["loginTick"] = reader.getLong();
			
			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
