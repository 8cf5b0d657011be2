/*
 * Requests friend data with no parameters and decodes an InviteFriend int followed by three
 * counted arrays, Children_1 to Children_3. Each array holds one-string records with a
 * FriendUserId. The arrays are read one after another, so each count is found only after the
 * previous array has been fully consumed.
 */
using UnityEngine;
using TaldatecCore;

public class Action2024 : GameAction
{
	private ActionResult actionResult = null;

	public Action2024()
		: base(2024, TalvoLio.BBMFriendManager.Recv_LoadFriendData)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
	}
	protected override void DecodePackage(NetReader reader)
    {
		// The value is stored under the key InviteFriend, capitalised unlike the wire comment
		// below, so lookups must use InviteFriend.
		actionResult = new ActionResult();
		
		// int inviteFriend;
		actionResult["InviteFriend"] = reader.getInt();

		// int Children_1Cnt;
		int Children_1Cnt_C = reader.getInt();
		ActionResult[] Children_1_C = new ActionResult[Children_1Cnt_C];
		
		for (int i=0; i<Children_1Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// string FriendUserId;
			result["FriendUserId"] = reader.readString();
			
			reader.recordEnd();
			Children_1_C[i] = result;
		}
		actionResult["Children_1"] = Children_1_C;
		
		// int Children_2Cnt;
		int Children_2Cnt_C = reader.getInt();
		// FriendUserId is read as a string in all three arrays, unlike the int user ids read by
		// other actions.
		ActionResult[] Children_2_C = new ActionResult[Children_2Cnt_C];
		
		for (int i=0; i<Children_2Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// string FriendUserId;
			result["FriendUserId"] = reader.readString();
			
			reader.recordEnd();
			Children_2_C[i] = result;
		}
		actionResult["Children_2"] = Children_2_C;
		
		// int Children_3Cnt;
		int Children_3Cnt_C = reader.getInt();
		ActionResult[] Children_3_C = new ActionResult[Children_3Cnt_C];
		
		for (int i=0; i<Children_3Cnt_C; ++i) {
			ActionResult result = new ActionResult();
			reader.recordBegin();
			
			// string FriendUserId;
			result["FriendUserId"] = reader.readString();
			
			reader.recordEnd();
			Children_3_C[i] = result;
		}
		actionResult["Children_3"] = Children_3_C;
		
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
