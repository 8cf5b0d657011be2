/*
 * Loads and updates knight data: ReqLoadKnight and Send_UpdateKnight send requests through
 * GameAction.Send with ResLoadKnight or Recv_UpdateKnight as the reply handler. Both replies hand
 * their Children_1 rows to KnightManager.LoadNetData, with true as the flag from the load reply
 * and false from the update reply.
 */
using System;
using UnityEngine;
using LitJson;

using DordeRex;
using TalvoLio;
using PacketModel;

namespace PrinoNia
{
    public class NetKnight
    {
        /// <summary>
        /// Sends an empty parameter set, so the request carries only its action id.
        /// </summary>
        public static void ReqLoadKnight()
        {
            ActionParam param = new ActionParam();

            GameAction.Send((int)eNetActionType.LoadKnight, param, false, ResLoadKnight);
        }

        public static void ResLoadKnight(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }

            // Knight rows reach KnightManager only when the result code is success.
            ActionResult[] childResultList = (ActionResult[])_body["Children_1"];
            Singleton<KnightManager>.Instance.LoadNetData(childResultList, true);
        }

        /// <summary>
        /// Only checks the result code; neither outcome changes client state here.
        /// </summary>
        public static void Recv_SaveKnight(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
        }

        /// <summary>
        /// The success and fail actions are passed along to GameAction.Send beside
        /// Recv_UpdateKnight; the fail action defaults to null.
        /// </summary>
        public static void Send_UpdateKnight(int reqType, int knightCode, int param1, long param2, string param3, Action _successAction, Action _failAction = null)
        {
            //클라이언트에서 서버에 저장요청
            ActionParam param = new ActionParam();
            param["ReqType"] = reqType;
            param["KnightCode"] = knightCode;
            param["IntParam"] = param1;
            param["LongParam"] = param2;
            param["StrParam"] = param3;

            GameAction.Send((int)eNetActionType.KnightUpdate, param, true, Recv_UpdateKnight, _successAction, _failAction);
        }

        public static void Recv_UpdateKnight(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int reqType = (int)_body["ReqType"];
            int nKnightCode = (int)_body["knightCode"];
            int nParam1 = (int)_body["IntParam"];
            long nParam2 = (long)_body["LongParam"];
            string strParam = (string)_body["StrParam"];

            ActionResult[] childResultList = (ActionResult[])_body["Children_1"];

            // No result-code check here: the child rows are loaded whatever the result, with false
            // as the second argument.
            Singleton<KnightManager>.Instance.LoadNetData(childResultList, false);
           
        }

    }
}
