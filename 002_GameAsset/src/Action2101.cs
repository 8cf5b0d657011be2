using UnityEngine;
using TaldatecCore;
using PrinoNia;

/// <summary>
/// Finds a user by id or by nickname (RequestType 1 by id, 2 by nickname); the screens that search
/// pass their own callback.
/// </summary>
public class Action2101 : GameAction
{
	private ActionResult actionResult = null;

	public Action2101()
		: base(2101, TNetPacket<NetLogin>.Instance.Search_CB)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//int friendUserId;
		writer.writeInt32("friendUserId", actionParam.Get<int>("friendUserId"));
		
		//string friendNickName;
		writer.writeString("friendNickName", actionParam.Get<string>("friendNickName"));
		
		//int RequestType;
		writer.writeInt32("RequestType", actionParam.Get<int>("RequestType"));
		
		//int KnightDataType;
		writer.writeInt32("KnightDataType", actionParam.Get<int>("KnightDataType"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// int UserId;
		actionResult["UserId"] = reader.getInt();
		
		// string NickName;
		actionResult["NickName"] = reader.readString();
		
		// int IconIndex;
		actionResult["IconIndex"] = reader.getInt();
		
		// int GuildLevel;
		actionResult["GuildLevel"] = reader.getInt();
		
		// string ClanName;
		actionResult["ClanName"] = reader.readString();
		
		// int PvpPoint;
		actionResult["PvpPoint"] = reader.getInt();
		
		// long LoginDate;
		actionResult["LoginDate"] = reader.getLong();
		
		// int KnightJobType;
		actionResult["KnightJobType"] = reader.getInt();
		
		// int KnightLevel;
		actionResult["KnightLevel"] = reader.getInt();
		
		// int VipPoint;
		actionResult["VipPoint"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
