/*
 * Plays a three-slide intro story on a coroutine and then calls NextScene, either when the slides
 * end or when Skip is called. Each slide loads a texture and a localized caption, plays the
 * image's color tween forward, and eases its scale from 1.3 toward 1 over about 2.4 seconds.
 * NextScene fills three temporary knight slots and then sets the stage mode to tutorial.
 */
using TalvoLio;
using DordeRex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Intro : MonoBehaviour
{
    public Transform bg_black;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ShowStory());
    }

    public void Skip()
    {
        NextScene();
        return;
    }

    IEnumerator ShowStory()
    {
        // Waits one frame before finding the children, so the lookups run after Start has
        // returned.
        yield return null;
        UILabel txt_story = bg_black.Find("txt_story").GetComponent<UILabel>();
        Transform img = bg_black.Find("img");
        for (int i = 0; i < 3; i++)
        {
            float duration = 2;
            img.gameObject.SetActive(true);
            // The texture path is 1-based (story1 to story3) but the caption key is 0-based
            // (story0_0 to story0_2).
            img.GetComponent<UITexture>().mainTexture = Resources.Load("story/story" + (i + 1)) as Texture;
            img.GetComponent<TweenColor>().tweenFactor = 0;
            img.GetComponent<TweenColor>().to = Color.white;
            // Each frame the scale moves toward 1 by a fraction equal to Time.deltaTime. Over 2
            // seconds the gap shrinks by about e^-2, so it goes from 0.3 to about 0.04.
            img.localScale = Vector3.one * 1.3f;
            img.GetComponent<TweenColor>().PlayForward();
            string txt = "story0_" + i;
            txt_story.text = Localization.Get(txt);
            while (duration > 0)
            {
                if (img.gameObject.activeInHierarchy)
                {
                    // The scale only eases while the image is active, but the timer counts down
                    // either way.
                    img.localScale = Vector3.Lerp(img.localScale, Vector3.one, Time.deltaTime);
                }
                duration -= Time.deltaTime;
                yield return null;
            }
            // In this 0.4 second tail the scale keeps easing with no active check.
            duration = 0.4f;
            while (duration > 0)
            {
                yield return null;
                duration -= Time.deltaTime;
                img.localScale = Vector3.Lerp(img.localScale, Vector3.one, Time.deltaTime);
            }

        }
        NextScene();
    }

    void NextScene()
    {
        int[] defaultKnightsKeys = new int[] {
            30001001,
            30001011,
            30001009
        };
        // Each key is given to the slot with the same index, 0 to 2.
        for (int i = 0; i < defaultKnightsKeys.Length; i++)
        {
            KnightManager.Instance.SetTempKnightPlayer(i, defaultKnightsKeys[i]);
        }

        StageManager.Instance.SetStageModeTutorial();
    }
}
