using UnityEngine;
using TaldatecCore;
using DordeRex;
using TalvoLio;

/// <summary>
/// Asks for the arena ladder (RequestArenaData); the reply is one record per step, handed to
/// ArenaManager.Recv_ArenaData.
/// </summary>
public class Action2106 : GameAction
{
	private ActionResult actionResult = null;

	public Action2106()
		: base(2106, Singleton<ArenaManager>.Instance.Recv_ArenaData)
	{ }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		//bool Refresh;
		writer.writeBool("Refresh", actionParam.Get<bool>("Refresh"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// enEventCode resultCode;
		actionResult["resultCode"] = reader.getInt();

		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			result["ArenaIndex"] = reader.getInt();
			result["UserId"] = reader.getInt();
			result["NickName"] = reader.readString();
			result["GuildLevel"] = reader.getInt();
			result["PvpPoint"] = reader.getInt();
			result["PvpRank"] = reader.getInt();
			// string KnightList: "code:level" of each knight, separated by commas.
			result["KnightList"] = reader.readString();
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
