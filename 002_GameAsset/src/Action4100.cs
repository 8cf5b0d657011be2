using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Requests a reward; the request is the CUserRewardPacket, and the reply gives the result strings
/// and the granted items.
/// </summary>
public class Action4100 : GameAction
{
	private ActionResult actionResult = null;

	public Action4100()
		: base(4100, Singleton<RewardManager>.Instance.Recv_UserReward)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		// CUserRewardPacket packet;
		writer.writePacket("Packet", actionParam.GetValue<PacketModel.CUserRewardPacket>());
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// int reqType;
		actionResult["reqType"] = reader.getInt();
		
		// string paramStr;
		actionResult["paramStr"] = reader.readString();
		
		// string resultStr1;
		actionResult["resultStr1"] = reader.readString();
		
		// string resultStr2;
		actionResult["resultStr2"] = reader.readString();
		
		// string resultStr3;
		actionResult["resultStr3"] = reader.readString();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// One granted item.
			reader.recordBegin();
			
			// int Type;
			result["Type"] = reader.getInt();
			
			// long AssetCode;
			result["AssetCode"] = reader.getLong();
			
			// int Count;
			result["Count"] = reader.getInt();
			
			// long ItemId;
			result["ItemId"] = reader.getLong();
			
			// string ResultStr;
			result["ResultStr"] = reader.readString();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
