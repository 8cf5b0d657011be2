/*
 * Receives stage score replies. On success the load handler sends the score rows to ScoreManager
 * and copies the weekly knight list and the weekly reward rates into StageManager, while the save
 * handler only checks the result code.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using DordeRex;
using TalvoLio;
using PacketModel;

namespace PrinoNia
{
    public class NetStage
    {
        public static void Recv_LoadStageScore(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
            // Scores are loaded before any weekly field is read.
            ActionResult[] childResultList = (ActionResult[])_body["Children_1"];
            Singleton<TalvoLio.ScoreManager>.Instance.LoadNetData(childResultList);

            string weeklyData = (string)_body["WeeklyDataJson"];
            // The weekly JSON is parsed with LitJson into a CWeeklyKnight list only when present;
            // a null or empty string leaves StageManager's current list as it was.
            if (string.IsNullOrEmpty(weeklyData) == false)
            {
                List<CWeeklyKnight> weeklyList = JsonMapper.ToObject<List<CWeeklyKnight>>(weeklyData);
                Singleton<TalvoLio.StageManager>.Instance.SetWeeklyList(weeklyList);
            }

            // The five equip item rates and the level-up rate are written straight into
            // StageManager fields, overwriting earlier values on every successful load.
            Singleton<TalvoLio.StageManager>.Instance.m_weeklyEquipItemRate1 =
                (int)_body["WeeklyEquipItemRate1"];

            Singleton<TalvoLio.StageManager>.Instance.m_weeklyEquipItemRate2 =
                (int)_body["WeeklyEquipItemRate2"];

            Singleton<TalvoLio.StageManager>.Instance.m_weeklyEquipItemRate3 =
               (int)_body["WeeklyEquipItemRate3"];
            
            Singleton<TalvoLio.StageManager>.Instance.m_weeklyEquipItemRate4 =
               (int)_body["WeeklyEquipItemRate4"];
            
            Singleton<TalvoLio.StageManager>.Instance.m_weeklyEquipItemRate5 =
               (int)_body["WeeklyEquipItemRate5"];

            Singleton<TalvoLio.StageManager>.Instance.m_weeklyLevelupRate =
               (float)_body["WeeklyLevelupRate"];
        }

        /// <summary>
        /// Only checks the result code; neither outcome changes client state here.
        /// </summary>
        public static void Recv_SaveStageScore(eNetReceiveType type, GameAction gameAction)
        {
            ActionResult _body = (ActionResult)gameAction.GetResponseData();

            int nResultCode = (int)_body["resultCode"];
            if ((int)eResultCode.success != nResultCode)
            {
                return;
            }
        }
    }
}
