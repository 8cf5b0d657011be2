/*
 * Shows a one-card carousel of ten level-up rewards taken from the event achievement list (IDs 201
 * to 210, in list order). OnStartUI picks the next goal index from the guild level and starts
 * there. ShowUI fills the card from levelUpEventList[curIndex] and marks entries before the goal
 * as complete. MoveNext and MovePrev change curIndex within 0 to 9, then start SetIconMove.
 * SetIconMove slides the card out, calls ShowUI to refresh it, and slides it back, with the
 * itemMove flag refusing overlapping slides.
 */
using TalvoLio;
using PacketModel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_LvUpReward : MonoBehaviour
{
	Transform curItem;
    int curIndex = 0;
    int nextIndex = 0;
    bool itemMove = false;
    /// <summary>
    /// Cached filtered list, rebuilt by ShowUI whenever it does not hold exactly ten entries.
    /// </summary>
    List<CAchiveData> levelUpEventList = new List<CAchiveData>();

    void Awake()
    {
    }

	void ShowUI()
    {
        // With exactly ten cached entries the scan is skipped; otherwise a rebuild that still
        // yields anything but ten closes the window.
        if (levelUpEventList.Count != 10)
        {
            levelUpEventList.Clear();
            int achiveCnt = AchiveManager.Instance.m_eventAchiveList.Count;
            for (int i = 0; i < achiveCnt; i++)
            {
                CAchiveData achiveData = AchiveManager.Instance.m_eventAchiveList[i];
                // Keeps only IDs 201 through 210 inclusive, so a complete set gives exactly ten
                // entries.
                if (achiveData.AchiveID < 201 || achiveData.AchiveID > 210) continue;

                levelUpEventList.Add(achiveData);
            }

            if (levelUpEventList.Count != 10)
            {
                CloseUI();
                return;
            }
        }

        // This nested card is also the transform SetIconMove slides.
        curItem = transform.GetChild(0).GetChild(0);

        CAchiveData data = levelUpEventList[curIndex];
        if (data == null)
        {
            CloseUI();
            return;
        }

        Transform txt_title = transform.Find("txt_Title");
        Transform complete = curItem.Find("complete");
        string title = string.Empty;
        // Example: guild level 35 gives nextIndex 3. Entries 0 to 2 show complete, entry 3 also
        // rewrites the window header, and entries 4 to 9 show goal info only.
        if (curIndex < nextIndex)
        {
            complete.gameObject.SetActive(true);
            title = Localization.Get("Complete");
        }
        else if (curIndex > nextIndex)
        {
            complete.gameObject.SetActive(false);
            title = string.Format(Localization.Get("Goal Info"), data.ConditionValue2);
        }
        else
        {
            complete.gameObject.SetActive(false);
            string next = string.Format(Localization.Get("Next Goal"), data.ConditionValue2);
            // The header label and its first two children get the same text.
            txt_title.GetComponent<UILabel>().text = next;
            txt_title.GetChild(0).GetComponent<UILabel>().text = next;
            txt_title.GetChild(1).GetComponent<UILabel>().text = next;

            title = string.Format(Localization.Get("Goal Info"), data.ConditionValue2);
        }

        curItem.Find("txt_title").GetComponent<UILabel>().text = title;

        string icon = RewardManager.Instance.GetIconName_Big(data.RewardType, data.RewardCode);
        string name = RewardManager.Instance.GetName(data.RewardType, data.RewardCode);
        int grade = RewardManager.Instance.GetGrade(data.RewardType, data.RewardCode);
        curItem.Find("txt_subTitle").GetComponent<UILabel>().text = name;
        curItem.Find("txt_subTitle").GetChild(0).GetComponent<UILabel>().text = name;
        curItem.Find("icon_present").GetComponent<UISprite>().spriteName = icon;
        // Grade 3 gives sprite "star_circle_3".
        curItem.Find("icon_grade").GetComponent<UISprite>().spriteName = "star_circle_"+grade;
    }

    void OnStartUI()
    {
        int guildLv = GuildManager.Instance.GetLevel();
        if (guildLv >= 100)
        {
            CloseUI();
        }
        else
        {
            // Level 35 / 10 = 3 by integer division, so levels 0 to 9 target entry 0 and levels 90
            // to 99 target entry 9.
            nextIndex = guildLv / 10;
            curIndex = nextIndex;
        }

        ShowUI();
    }

    void CloseUI()
    {
        UI_Control.Instance.CloseUI(eGUISetID.LevelUpReward);
    }

    public void MoveNext()
    {
        // Index 9 is the last of the ten entries.
        if (curIndex >= 9)
            return;
        curIndex++;
        StartCoroutine(SetIconMove(1));
    }

    public void MovePrev()
    {
        if (curIndex <= 0)
            return;
        curIndex--;
        StartCoroutine(SetIconMove(-1));
    }

    IEnumerator SetIconMove(int _dir)
    {
        if (itemMove)
            yield break;

        itemMove = true;

        if(_dir != 0)
        {
            // A slide only runs when the card rests at the centre.
            if(curItem.localPosition.x == 0)
            {
                // Direction 1 slides to x = -300, then jumps to +300 and slides back to 0 at 4000
                // units per second; MoveTowards lands exactly on the target, so both loops end.
                Vector3 targetPos = new Vector3(300 * -_dir, 0, 0);

                while (curItem.localPosition != targetPos)
                {
                    curItem.localPosition = Vector3.MoveTowards(curItem.localPosition, targetPos, Time.deltaTime * 4000);
                    yield return null;
                }

                targetPos = Vector3.zero;
                curItem.localPosition = new Vector3(300 * _dir, 0, 0);
                ShowUI();

                while (curItem.localPosition != targetPos)
                {
                    curItem.localPosition = Vector3.MoveTowards(curItem.localPosition, targetPos, Time.deltaTime * 4000);
                    yield return null;
                }
            }
        }

        // Re-centres the card and clears the flag so the next slide can start.
        curItem.localPosition = Vector3.zero;
        itemMove = false;
    }

    void Update()
    {
    }
}
