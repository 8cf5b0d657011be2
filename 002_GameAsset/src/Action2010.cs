using UnityEngine;
using TaldatecCore;

/// <summary>
/// Requests action 2010 and decodes four friend lists that share one field layout, except that only
/// the first list carries three flag bytes.
/// </summary>
public class Action2010 : GameAction
{
	private ActionResult actionResult = null;

	public Action2010()
		: base(2010, PrinoNia.NetGuild.Recv_LoadFriend)
	{ }
	
	/// <summary>
	/// Only the friend type is sent; the reply echoes it back as FriendType.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//eFriendType FriendType;
		writer.writeInt32("FriendType", actionParam.Get<int>("friendType"));
		
	}
	/// <summary>
	/// The four lists arrive one after another, each with its own count, so the lists must be
	/// decoded in order 1 to 4.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// enEventCode resultCode;
		actionResult["resultCode"] = reader.getInt();
		
		// eFriendType FriendType;
		actionResult["FriendType"] = reader.getInt();
		
		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// Records in the first list end with three one-byte flags, useFriend, sendItem and
			// recvItem, that the other lists lack.
			reader.recordBegin();
			
			// int UserId;
			result["UserId"] = reader.getInt();
			
			// eFriendType FriendType;
			result["FriendType"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// int IconIndex;
			result["IconIndex"] = reader.getInt();

			// int GuildLevel;
			result["GuildLevel"] = reader.getInt();

			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();

			// long LoginDate;
			result["LoginDate"] = reader.getLong();

			// int KnightJobType;
			result["KnightJobType"] = reader.getInt();

			// int KnightLevel;
			result["KnightLevel"] = reader.getInt();

			// bool useFriend;
			result["useFriend"] = reader.getByte() == (byte)0 ? false : true;

			// bool sendItem;
			result["sendItem"] = reader.getByte() == (byte)0 ? false : true;

			// bool recvItem;
			result["recvItem"] = reader.getByte() == (byte)0 ? false : true;
			
			// Any nonzero flag byte decodes as true, so 0 gives false and 1 or 255 both give true.
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
		// int Children_2Cnt;
		int Children_2Cnt_C = reader.getInt();
		ActionResult[] Children_2_C = new ActionResult[Children_2Cnt_C];
		
		for (int i=0; i<Children_2Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// The second list has the same layout as the first but stops after KnightLevel, with
			// no flag bytes.
			reader.recordBegin();
			
			// int UserId;
			result["UserId"] = reader.getInt();
			
			// eFriendType FriendType;
			result["FriendType"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// int IconIndex;
			result["IconIndex"] = reader.getInt();

			// int GuildLevel;
			result["GuildLevel"] = reader.getInt();

			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();

			// long LoginDate;
			result["LoginDate"] = reader.getLong();

			// int KnightJobType;
			result["KnightJobType"] = reader.getInt();

			// int KnightLevel;
			result["KnightLevel"] = reader.getInt();
			
			reader.recordEnd();
			Children_2_C[i] = result;
		}
		actionResult["Children_2"] = Children_2_C;
		
		// int Children_3Cnt;
		int Children_3Cnt_C = reader.getInt();
		ActionResult[] Children_3_C = new ActionResult[Children_3Cnt_C];
		
		for (int i=0; i<Children_3Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// The third list uses the same nine fields as the second.
			reader.recordBegin();
			
			// int UserId;
			result["UserId"] = reader.getInt();
			
			// eFriendType FriendType;
			result["FriendType"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// int IconIndex;
			result["IconIndex"] = reader.getInt();

			// int GuildLevel;
			result["GuildLevel"] = reader.getInt();

			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();

			// long LoginDate;
			result["LoginDate"] = reader.getLong();

			// int KnightJobType;
			result["KnightJobType"] = reader.getInt();

			// int KnightLevel;
			result["KnightLevel"] = reader.getInt();
			
			reader.recordEnd();
			Children_3_C[i] = result;
		}
		actionResult["Children_3"] = Children_3_C;
		
		// int Children_4Cnt;
		int Children_4Cnt_C = reader.getInt();
		ActionResult[] Children_4_C = new ActionResult[Children_4Cnt_C];
		
		for (int i=0; i<Children_4Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			// The fourth list also uses those nine fields; a shift in any earlier list's layout
			// would misalign it.
			reader.recordBegin();
			
			// int UserId;
			result["UserId"] = reader.getInt();
			
			// eFriendType FriendType;
			result["FriendType"] = reader.getInt();
			
			// string NickName;
			result["NickName"] = reader.readString();
			
			// int IconIndex;
			result["IconIndex"] = reader.getInt();

			// int GuildLevel;
			result["GuildLevel"] = reader.getInt();

			// int PvpPoint;
			result["PvpPoint"] = reader.getInt();

			// long LoginDate;
			result["LoginDate"] = reader.getLong();

			// int KnightJobType;
			result["KnightJobType"] = reader.getInt();

			// int KnightLevel;
			result["KnightLevel"] = reader.getInt();
			
			reader.recordEnd();
			Children_4_C[i] = result;
		}
		actionResult["Children_4"] = Children_4_C;
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
