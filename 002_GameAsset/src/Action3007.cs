using UnityEngine;
using TaldatecCore;

/// <summary>
/// Registers (or with Remove set, removes) the push registration id of the device.
/// </summary>
public class Action3007 : GameAction
{
	private ActionResult actionResult = null;

	public Action3007()
		: base(3007, PrinoNia.NetUser.ResPushId)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//string ProviderName;
		writer.writeString("ProviderName", actionParam.Get<string>("ProviderName"));
		
		//string RegistrationId;
		writer.writeString("RegistrationId", actionParam.Get<string>("RegistrationId"));
		
		//bool Remove;
		writer.writeBool("Remove", actionParam.Get<bool>("Remove"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int resultCode;
		actionResult["resultCode"] = reader.getInt();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
