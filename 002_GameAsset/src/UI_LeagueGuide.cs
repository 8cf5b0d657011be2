/*
 * Fills the league guide at Start with reward numbers that are all scaled by a multiplier from
 * ServerAsset. The multiplier is read with 1 as the default argument and is forced to 1 when it is
 * zero or negative. Child 1 gets fixed rewards for ranks one to six. Child 0 gets ten bt_league
 * rows placed by GameManager.SetIconArrayPosY.
 */
using TalvoLio;
using DordeRex;
using UnityEngine;

public class UI_LeagueGuide : MonoBehaviour
{
    #region 引用
    public GameObject bt_league;
    #endregion

    void Start()
    {
        int mutiple = ServerAsset.Instance.GetInt("PvpWeeklyReawrdRate", 1);
        if (mutiple <= 0)
            mutiple = 1;

        Transform top = transform.GetChild(1).transform;
        // The base rewards are 150, 130, 110, 85, 60 and 30. With a multiplier of 2, rank 1 shows
        // 300.
        top.Find("img_rank1/txt_reward").GetComponent<UILabel>().text = (150 * mutiple).ToString();
        top.Find("img_rank2/txt_reward").GetComponent<UILabel>().text = (130 * mutiple).ToString();
        top.Find("img_rank3/txt_reward").GetComponent<UILabel>().text = (110 * mutiple).ToString();
        top.Find("txt_Rank4/txt_reward85").GetComponent<UILabel>().text = (85 * mutiple).ToString();
        top.Find("txt_Rank5/img_gem/txt_reward60").GetComponent<UILabel>().text = (60 * mutiple).ToString();
        top.Find("txt_Rank6/img_gem/txt_reward30").GetComponent<UILabel>().text = (30 * mutiple).ToString();

        var parentObj = transform.GetChild(0).gameObject;
        // Row i covers points i*200 to (i+1)*200. Only the last row, i = 9, is open-ended and
        // shows "1800 +".
        for (int i = 0; i < 10; i++)
        {
            Transform achievement = NGUITools.AddChild(parentObj, bt_league).transform;
            achievement.localPosition = GameManager.Instance.SetIconArrayPosY(10, i, -90);
            if (i == 9)
            {
                achievement.GetChild(0).GetComponent<UILabel>().text = i * 200 + " +";
            }
            else
            {
                // For i = 0 the label is "0", padding and a line break, then " - 200".
                achievement.GetChild(0).GetComponent<UILabel>().text = i * 200 + "      \n - " + (i + 1) * 200;
            }

            // The badge sprite and league name keys are 1-based, running from 1 to 10.
            achievement.GetChild(1).GetComponent<UISprite>().spriteName = "icon_badge2_" + (i + 1);

            achievement.GetChild(2).GetComponent<UILabel>().text = Localization.Get("league_" + (i + 1));
            achievement.GetChild(3).GetComponent<UILabel>().text = 10.ToString();
            // Child 4 shows 1000*(i+1), for example 3000 on the third row. Child 3 is always 10.
            achievement.GetChild(4).GetComponent<UILabel>().text = (1000 * (i + 1)).ToString();
            // The row reward is 5*(i+1) times the multiplier. The tenth row with a multiplier of 2
            // shows 100.
            int reward = (5 * (i + 1)) * mutiple;
            achievement.GetChild(5).GetComponent<UILabel>().text = reward.ToString();
        }
    }
}
