/*
 * Requests a per-account share link at Start and shows it in txt_link; ClickCopy then copies it to
 * the clipboard. The request is signed with an MD5 of a fixed prefix plus the account name, and
 * the link is read from data.url in the JSON reply. urlOn only becomes true when that succeeds, so
 * ClickCopy does nothing until a link is shown.
 */
using TalvoLio;
using LitJson;
using System;
using UnityEngine;

public class UI_LinkShare : MonoBehaviour
{
    bool urlOn = false;
    string shareUrl = string.Empty;

    void Start()
    {
        // Clears the label so it stays empty if the request fails.
        transform.Find("txt_link").GetComponent<UILabel>().text = string.Empty;
        string url = "http://passport.example/getShareUrl/index";
        string userAccount = UserManager.Instance.AccountName;
        string sign = "SHARE_SIGN_SECRET_PLACEHOLDER" + userAccount;
        var md5 = ZSDKManager.MD5HashFunc(sign);
        string parms = "&alvara_uid=" + userAccount + "&sign=" + md5;
        try
        {
            string responseMessage = ZSDKManager.SendTSI(url, parms);
            JsonData req = JsonMapper.ToObject(responseMessage);
            shareUrl = req["data"]["url"].ToString();
            ShowUI(shareUrl);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    void ShowUI(string _url)
    {
        urlOn = true;
        transform.Find("txt_link").GetComponent<UILabel>().text = _url;
    }
    public void ClickCopy()
    {
        if (urlOn == false)
            return;
        // A TextEditor that is never shown carries shareUrl to the system clipboard.
        TextEditor editor = new TextEditor();
        editor.content = new GUIContent(shareUrl);
        editor.OnFocus();
        editor.Copy();
        GameManager.Instance.SimpleError("Link Copy Success");
    }

    public void ShareWeChat()
    {
    }
}
