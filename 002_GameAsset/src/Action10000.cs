using UnityEngine;
using TaldatecCore;

/// <summary>
/// Runs a GM command of the given Type on a target user.
/// </summary>
public class Action10000 : GameAction
{
	private ActionResult actionResult = null;

	public Action10000()
		: base(10000, PrinoNia.NetUser.Recv_GMCommand)
	{ }
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
		//string Target;
		writer.writeString("Target", actionParam.Get<string>("Target"));
		
		//int Type;
		writer.writeInt32("Type", actionParam.Get<int>("Type"));
		
		//int Value1;
		writer.writeInt32("Value1", actionParam.Get<int>("Value1"));
		
		//int Value2;
		writer.writeInt32("Value2", actionParam.Get<int>("Value2"));
		
		//string Value3;
		writer.writeString("Value3", actionParam.Get<string>("Value3"));
		
	}
	protected override void DecodePackage(NetReader reader)
    {
		actionResult = new ActionResult();
		
		// int Result;
		actionResult["Result"] = reader.getInt();
		
		// int Type;
		actionResult["Type"] = reader.getInt();
		
		// string ResultValue1;
		actionResult["ResultValue1"] = reader.readString();
		
		// string ResultValue2;
		actionResult["ResultValue2"] = reader.readString();
		
		// string ResultValue3;
		actionResult["ResultValue3"] = reader.readString();
		
		// string Target;
		actionResult["Target"] = reader.readString();
	}
	public override ActionResult GetResponseData(){
		return actionResult;
	}
}
