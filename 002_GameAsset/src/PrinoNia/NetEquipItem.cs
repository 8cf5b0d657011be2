/*
 * Loads and updates equipment data from the server. A load reply with a zero result code hands its
 * Children_1 rows to InvenManager with true. Send_UpdateEquipItem packs an update request whose
 * reply goes to Recv_UpdateEquipItem, which feeds the same loader with false.
 */
using UnityEngine;
using TalvoLio;
using DordeRex;

namespace PrinoNia
{
  public class NetEquipItem
  {
		// 장비 데이터를 요청한다
    public static void ResLoadEquipItem(NetWriter.eNetReceiveType type, GameAction gameAction)
    {
      var response = gameAction.GetResponseData();

      int resultCode = (int)response["resultCode"];
      // A nonzero result code drops the whole reply, so the inventory keeps whatever it held
      // before.
      if (resultCode != 0) return;

      ActionResult[] result = (ActionResult[])response["Children_1"];

			InvenManager.Instance.LoadNetData(result, true);
    }

		// 장비정보를 갱신한다
		public static void Recv_SaveEquipItem(NetWriter.eNetReceiveType type, GameAction gameAction)
    {
      var response = gameAction.GetResponseData();

      int resultCode = (int)response["resultCode"];
      if (resultCode != 0) return;
    }      

		// 장비 업데이트
    public static void Send_UpdateEquipItem(int reqType, long equipId, int param1, long param2, string param3)
    {
      var param = new ActionParam();

      param["ReqType"] = reqType;  // 요청 타입
      param["EquipID"] = equipId;
      param["IntParam"] = param1; // ref data to send
      param["LongParam"] = param2;
      param["StrParam"] = param3;

      // The reply is routed to Recv_UpdateEquipItem, so the result of an update reaches
      // InvenManager through that callback only.
      GameAction.Send((int)eCommand.UPDATE_EQUIP_ITEM, param, true, Recv_UpdateEquipItem);
    }

		// 장비 아이템을 업데이트 한다
    public static void Recv_UpdateEquipItem(NetWriter.eNetReceiveType type, GameAction gameAction)
    {
      var response = gameAction.GetResponseData();

      int reqType = (int)response["ReqType"];  // 요청 타입
      long equipId = (long)response["EquipID"];
      int param1 = (int)response["IntParam"]; // 보내는 ref 데이터
      long param2 = (long)response["LongParam"];
      string param3 = (string)response["StrParam"];

      ActionResult[] result = (ActionResult[])response["Children_1"];

      InvenManager.Instance.LoadNetData(result, false);
    }
  }
}
