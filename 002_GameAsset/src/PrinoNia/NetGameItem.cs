/*
 * Loads and updates game items from the server. A load reply with a zero result code hands its
 * Children_1 rows to GuildItemManager with true. Send_UpdateGameItem packs an update request whose
 * reply goes to Recv_UpdateGameItem, which feeds the same loader with false.
 */
using UnityEngine;
using TalvoLio;
using DordeRex;

namespace PrinoNia
{
  public class NetGameItem
  {
    // 아이템 데이터를 요청한다
    public static void ResLoadGameItem(NetWriter.eNetReceiveType type, GameAction gameAction)
    {
      var response = gameAction.GetResponseData();

      int resultCode = (int)response["resultCode"];
      // A nonzero result code drops the whole reply, so the item data keeps whatever it held
      // before.
      if (resultCode != 0) return;

      ActionResult[] result = (ActionResult[])response["Children_1"];

			GuildItemManager.Instance.LoadNetData(result, true);
    }

    // 아이템정보를 갱신한다
    public static void Recv_SaveGameItem(NetWriter.eNetReceiveType type, GameAction gameAction)
    {
      var response = gameAction.GetResponseData();

      int resultCode = (int)response["resultCode"];
      if (resultCode != 0) return;
    }

    // 아이템 업데이트
    public static void Send_UpdateGameItem(int reqType, int itemCode, int param1, long param2, string param3)
    {
      var param = new ActionParam();

      param["ReqType"] = reqType;  // 요청 타입
      param["ItemCode"] = itemCode;
      param["IntParam"] = param1; // ref data to send
      param["LongParam"] = param2;
      param["StrParam"] = param3;

      // The reply is routed to Recv_UpdateGameItem, so the result of an update reaches
      // GuildItemManager through that callback only.
      GameAction.Send((int)eCommand.UPDATE_GAME_ITEM, param, true, Recv_UpdateGameItem);
    }

    // 게임 아이템을 업데이트 한다
    public static void Recv_UpdateGameItem(NetWriter.eNetReceiveType type, GameAction gameAction)
    {
      var response = gameAction.GetResponseData();

      int reqType = (int)response["ReqType"];  // 요청 타입
      int itemCode = (int)response["ItemCode"];
      int param1 = (int)response["IntParam"]; // 보내는 ref 데이터
      long param2 = (long)response["LongParam"];
      string param3 = (string)response["StrParam"];

      ActionResult[] result = (ActionResult[])response["Children_1"];
			GuildItemManager.Instance.LoadNetData(result, false);
    }
  }
}
