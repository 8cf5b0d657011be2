/*
 * Drives the login scene from launch to account sign-in, and animates a rotating two-map
 * background with a blending sky behind it. On first launch Start picks the UI language from the
 * system setting and may show two terms lists. Once both terms are accepted, or the terms are
 * skipped, ServerCheck runs. ServerCheck picks a server from saved prefs or the country code, or
 * else shows a server picker. Then VersionCheck reads the local setup and the server's version
 * data, and either blocks play or goes on through CheckPush to StartLogIn. StartLogIn either waits
 * to auto-login or shows the start page, from which normal, guest, social or nickname flows hand
 * off to NetManager and UserManager.
 */
using UnityEngine;
using System.Collections;
using DordeRex;
using GameAsset;
using TalvoLio;
using PrinoNia;
using LitJson;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class UI_LogIn : MonoBehaviour
{
    /// <summary>
    /// Number of server buttons built in the picker and scanned when highlighting the selection;
    /// indexes 0 to 7 are cast to Server.
    /// </summary>
    const int MAXNATION = 8;

    public UIInput id;
    public UIInput pw;
    /// <summary>
    /// Acceptance flags for the two terms sections; CheckAllTerm continues only when both are true.
    /// </summary>
    bool[] terms = new bool[2];
    string packageName = string.Empty;
    /// <summary>
    /// Read from the "isContinue" pref in Start. It is 0 until VersionCheck first runs, and decides
    /// whether the language and terms step is shown.
    /// </summary>
    int isContinue;
    /// <summary>
    /// Selected server as a Server enum index; -1 means none is chosen yet, which makes ServerCheck
    /// open the picker and SetServerConfirm refuse.
    /// </summary>
    int serverIndex = -1;

    public Transform bg_nickname;
    public Transform bt_delete;
    public Transform set_terms;
    public Transform mark_useGrade;

    public Transform storeEvent;
    public Transform coreEvent;

    public Transform set_server;
    public GameObject bt_server;

    Transform set_startLogin;
    Transform set_inputLogin;
    public Transform mapParent;
    public Transform sky;
    Transform bt_serverSelect;
    public UILabel copyright;
    public Transform ci;
    public GameObject txt_versionCheck;
    public Transform loginbox;
    public GameObject set_autoPlaytxt;

    public GameObject bt_channel;
    public Transform set_channel;

    public Transform bt_language;
    public Transform set_language;
    public GameObject bt_nation;
    public Transform set_imei;

    /// <summary>
    /// Set by the guest and login entry points; NickNamePageOn uses it to show or hide the help
    /// panel.
    /// </summary>
    bool isGuest = false;
    public UIInput nickname;


    System.DateTime saveFaceBookLoginDate = System.DateTime.MinValue;

    /// <summary>
    /// Leaves the age-grade mark up for 3 seconds, then fades its panel out.
    /// </summary>
    IEnumerator DisableMark()
    {
        yield return new WaitForSeconds(3f);
        GameManager.Instance.PanelFadeOut(mark_useGrade.GetComponent<UIPanel>());
    }

    /// <summary>
    /// Caches the two login panels by child order of loginbox: child 0 is the start page and child
    /// 1 is the ID/password page, and the page methods and ServerCheck rely on that order. One-time
    /// setup (store and core event objects and FacebookMng.Init) runs only while GameManager
    /// reports it is not initialized.
    /// </summary>
    void Awake()
    {
        SceneManager.Instance.StartScene(eSceneType.Login);
        SceneManager.Instance.OnEnterScene(eSceneType.Login);

        set_startLogin = loginbox.GetChild(0);
        set_inputLogin = loginbox.GetChild(1);
        
        if (mark_useGrade != null)
        {
            if (mark_useGrade.gameObject.activeInHierarchy)
            {
                StartCoroutine(DisableMark());
            }
        }

        bt_serverSelect = set_startLogin.Find("bt_server");
        ShowMap();

        PlayerPrefs.SetInt("prevGameMode", 0);

        if (false == GameManager.Instance.GetInit())
        {
            Instantiate(storeEvent);
            Instantiate(coreEvent);
            FacebookMng.Init();
        }
    }

    /// <summary>
    /// Picks one of the first 12 knights (Range upper bound is exclusive, so 0 to 11), builds a
    /// temporary player for it with a random value from 2 to 5, and hands it to CharacterManager.
    /// </summary>
    void ShowCharacter()
    {
        int rndidx = UnityEngine.Random.Range(0, 12);
        int code = AssetManager.Instance.KnightList[rndidx]._code;
        KnightPlayer data = KnightManager.Instance.GetCreateTempPlayer(0, code, -1);
        data.SetDefaultKnight(UnityEngine.Random.Range(2, 6), 59);
        CharacterManager.Instance.SetCharacterFromDetail(-1, 0, data);
    }

    /// <summary>
    /// Loads two random maps (indexes 0 to 24) and their matching skies into sky textures _Tex1 and
    /// _Tex2. The second map is flipped 180 degrees about X so the pair covers both halves of the
    /// rotation done in Update. Each of the first two children of mapParent then gets one map
    /// texture as main and the other as blend, cross-wise.
    /// </summary>
    void ShowMap()
    {
        sky.gameObject.SetActive(true);
        mapParent.gameObject.SetActive(true);

        Transform[] newMap = new Transform[2];
        Texture[] mapTex = new Texture[2];

        for (int i = 0; i < 2; i++)
        {
            int rndMap = UnityEngine.Random.Range(0, 25);
            int skyType = AssetManager.Instance.MapList.FindIndex(rndMap)._sky;

            sky.renderer.material.SetTexture("_Tex" + (i + 1).ToString(), Resources.Load("Map/sky" + skyType) as Texture);

            GameObject map = Resources.Load("Map/map" + rndMap.ToString()) as GameObject;
            newMap[i] = Instantiate(map.transform) as Transform;
            mapTex[i] = newMap[i].Find("map").renderer.material.mainTexture;

            newMap[i].parent = mapParent;
            newMap[i].localPosition = Vector3.zero;
            newMap[i].localRotation = Quaternion.Euler(180 * i, 0, 0);
        }

        mapParent.GetChild(0).renderer.material.SetTexture("_MainTex", mapTex[1]);
        mapParent.GetChild(0).renderer.material.SetTexture("_BlendTex", mapTex[0]);
        mapParent.GetChild(1).renderer.material.SetTexture("_MainTex", mapTex[0]);
        mapParent.GetChild(1).renderer.material.SetTexture("_BlendTex", mapTex[1]);
    }

    void Start()
    {
        // The device ID pref is only logged here.
        string deviceIDKey = PlayerPrefs.GetString("s_DeviceID");
        Debug.Log("deviceIDKey " + deviceIDKey);

        isContinue = PlayerPrefs.GetInt("isContinue");

        GameCenterManager.Instance.Build();

        // GetInt returns 0 for a missing key, so a fresh install takes this branch. VersionCheck
        // later stores 1, so later launches skip straight to ServerCheck.
        if (0 == isContinue)
        {
            TextAsset ta = null;
            TextAsset ta2 = null;
            
            InitLanguage();

            // Terms texts are loaded only for Korean. For any other language ta stays null, so the
            // else branch skips the terms screen.
            switch (Localization.language)
            {
                case "Korean":
                    ta = Resources.Load("Script/terms1") as TextAsset;
                    ta2 = Resources.Load("Script/terms2") as TextAsset;
                    break;
            }

            if (ta != null && ta2 != null && set_terms != null)
            {
                set_terms.gameObject.SetActive(true);

                Transform termCheck = set_terms.Find("section1/toggle");
                EventDelegate.Add(termCheck.GetComponent<UIToggle>().onChange, CheckTerm1);
                ;
                termCheck = set_terms.Find("section2/toggle");
                EventDelegate.Add(termCheck.GetComponent<UIToggle>().onChange, CheckTerm2);
                ;

                // Splitting on both CRLF and LF keeps one list line per source line whatever line
                // endings the text asset has.
                string[] err_terms1 = ta.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);
                string[] err_terms2 = ta2.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);

                UITextList list1 = set_terms.Find("section1/textList").GetComponent<UITextList>();
                UITextList list2 = set_terms.Find("section2/textList").GetComponent<UITextList>();

                // Both coroutines run in parallel, each adding one line per frame.
                StartCoroutine(AddTxtList(list1, err_terms1));
                StartCoroutine(AddTxtList(list2, err_terms2));
            }
            else
            {
                ServerCheck(false);
            }

            PlayerPrefs.SetInt("review", 0);
        }
        else
        {
            ServerCheck(false);
        }

        // The language icon is refreshed on every launch, even when InitLanguage did not run.
        string name = GameManager.Instance.RefreshLanguageIcon();
        bt_language.Find("icon_language").GetComponent<UISprite>().spriteName = name;
        if (Localization.language == "Korean")
        {
            ci.renderer.material.mainTextureOffset = Vector2.zero;
        }

        copyright.text = "Copyright ⓒ EVVAFEN. All rights reserved.";
        ci.GetComponent<TweenScale>().Play();
    }

    /// <summary>
    /// Maps the device language to a Localization key, and any language not listed falls back to
    /// English. Some keys differ from the enum names, e.g. ChineseTraditional becomes "China2" and
    /// Vietnamese becomes "Vietnam".
    /// </summary>
    void InitLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                Localization.language = "Korean";
                break;
            case SystemLanguage.Japanese:
                Localization.language = "Japanese";
                break;
            case SystemLanguage.English:
                Localization.language = "English";
                break;
            case SystemLanguage.Indonesian:
                Localization.language = "Indonesian";
                break;
            case SystemLanguage.ChineseTraditional:
                Localization.language = "China2";
                break;
            case SystemLanguage.Thai:
                Localization.language = "Thai";
                break;
            case SystemLanguage.Portuguese:
                Localization.language = "Portuguese";
                break;
            case SystemLanguage.German:
                Localization.language = "German";
                break;
            case SystemLanguage.French:
                Localization.language = "French";
                break;
            case SystemLanguage.Vietnamese:
                Localization.language = "Vietnam";
                break;
            case SystemLanguage.Russian:
                Localization.language = "Russian";
                break;
            default:
                Localization.language = "English";
                break;
        }
    }

    /// <summary>
    /// Adds one line per frame rather than all at once, so a 100-line text fills in over 100
    /// frames.
    /// </summary>
    IEnumerator AddTxtList(UITextList _list, string[] _txt)
    {
        for (int i = 0; i < _txt.Length; i++)
        {
            _list.Add(_txt[i]);
            yield return null;
        }
    }

    /// <summary>
    /// UIToggle.current is the toggle whose onChange is firing, so this records the section 1
    /// state, including an uncheck.
    /// </summary>
    public void CheckTerm1()
    {
        terms[0] = UIToggle.current.value;
        CheckAllTerm();
    }

    public void CheckTerm2()
    {
        terms[1] = UIToggle.current.value;
        CheckAllTerm();
    }

    /// <summary>
    /// Returns early while any flag is false. When both are true it destroys the terms panel and
    /// starts the server check; after that the toggles are gone, so this does not run twice.
    /// </summary>
    void CheckAllTerm()
    {
        for (int i = 0; i < 2; i++)
        {
            if (!terms[i])
                return;
        }

        if (set_terms != null)
        {
            Destroy(set_terms.gameObject);
        }
        ServerCheck(false);
    }

    /// <summary>
    /// Waits 1.5 seconds, then quits through QuitNow.
    /// </summary>
    IEnumerator Quit()
    {
        yield return new WaitForSeconds(1.5f);
        QuitNow();
    }

    /// <summary>
    /// Joins the dot-separated parts and parses the result, e.g. "1.2.3" becomes "123" and then
    /// 123. Convert.ToInt32 throws if any part is not numeric.
    /// </summary>
    int VersionInt(string _str)
    {
        string[] arr = _str.Split(new char[] { '.' });
        string rt = string.Empty;

        for (int i = 0; i < arr.Length; i++)
        {
            rt += arr[i];
        }

        return Convert.ToInt32(rt);
    }

    /// <summary>
    /// Compares part by part as integers and treats missing parts as 0. So "1.10" vs "1.9" compares
    /// 10 with 9 and returns 1, and "1.2" vs "1.2.0" returns 0.
    /// </summary>
    int CompareVersion(string _a, string _b)
    {
        string[] a = _a.Split(new char[] { '.' });
        string[] b = _b.Split(new char[] { '.' });

        for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
        {
            int x = i < a.Length ? Convert.ToInt32(a[i]) : 0;
            int y = i < b.Length ? Convert.ToInt32(b[i]) : 0;
            if (x != y)
                return x.CompareTo(y);
        }

        return 0;
    }

    /// <summary>
    /// Marks the session as continued, starts the request to the account server's Version.html, and
    /// reads the local GameSetup JSON for the client version and package name while the request
    /// runs. Then it waits for the response. On an error it reopens the server picker; otherwise it
    /// acts on the service flag and the minimum version.
    /// </summary>
    IEnumerator VersionCheck()
    {
        PlayerPrefs.SetInt("isContinue", 1);

        string versionCheckUrl = TNetPacket<NetLogin>.Instance.GetAccountServerUrl();
        Debug.Log(versionCheckUrl);
        // The day-hour-minute-second stamp in the query makes each request URL differ, so a cached
        // copy of the version file is not returned.
        WWW www = new WWW(versionCheckUrl + "/Version.html?t=" + DateTime.Now.ToString("ddHHmmss"));

        string jsonString = GameManager.Instance.GetResourceText("Script/GameSetup");

        JsonData data = JsonMapper.ToObject(jsonString);
        string myVersion = data["Version"].ToString();
        packageName = data["PackageName"].ToString();
        GameManager.Instance.SetPackageName(packageName);

        HiNetSetup.SetVersion(myVersion);
        txt_versionCheck.GetComponent<UILabel>().text = Localization.Get("version check") + " " + myVersion;
        txt_versionCheck.SetActive(true);

        // Waits for the request started above to finish.
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            txt_versionCheck.SetActive(false);
            GameManager.Instance.SimpleError("errorMsg_905");
            ServerCheck(true);
        }
        else if (www.isDone)
        {
            txt_versionCheck.SetActive(false);

            JsonData data_server = JsonMapper.ToObject(www.text);

            string minVersion = string.Empty;

            minVersion = data_server["MinVersion"].ToString();

            string service = data_server["Service"].ToString();
            string notice = data_server["Notice"].ToString();
            string banner = data_server["Banner_on"].ToString();
            
            // The banner flag is enabled only for the exact text "true".
            GameManager.Instance.SetBannerOn(banner == "true");

            int minVersion_int = VersionInt(minVersion);
            int myVersion_int = VersionInt(myVersion);

            // An optional non-empty Login_IP replaces the account server URL for later requests;
            // an empty value keeps the current one.
            if (data_server.ContainsKey("Login_IP"))
            {
                string loginServerIP = data_server["Login_IP"].ToString();

                if (false == string.IsNullOrEmpty(loginServerIP))
                {
                    TNetPacket<NetLogin>.Instance.SetAccountServerUrl(loginServerIP);
                }
            }

            Debug.Log(minVersion_int);
            Debug.Log(myVersion_int);

            // A service value of "0" shows the notice with quit as the confirm action, and the
            // version check goes no further.
            if (service == "0")//점검중
            {
                GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, notice, QuitNow, null);
            }
            else if (CompareVersion(myVersion, minVersion) >= 0)
            {
                CheckPush();
            }
            else
            {
                GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.CONFIRM, Localization.Get("confirm_download_newVersion") + "\nnew : " + minVersion,
                                                 NetManager.OpenDownLoadUrl, null);
            }
        }

        Debug.Log("Version Check Complete");
    }

    public void QuitNow()
    {
        Application.Quit();
    }

    /// <summary>
    /// Asks about push alarms only while no "pushOn" pref exists. Either answer stores the pref and
    /// restarts at ServerCheck, so the version check runs again and this time reaches StartLogIn.
    /// </summary>
    void CheckPush()
    {
        if (false == PlayerPrefs.HasKey("pushOn"))
        {
            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("AcceptPushAlarm"),
                                             AceptPush, DenyPush, null);
        }
        else
        {
            StartLogIn();
        }
    }

    void AceptPush()
    {
        PlayerPrefs.SetInt("pushOn", 1);
        ServerCheck(false);
    }

    void DenyPush()
    {
        PlayerPrefs.SetInt("pushOn", 0);
        ServerCheck(false);
    }

    /// <summary>
    /// Returns true when the lowercased graphics vendor name contains any of the three listed
    /// substrings.
    /// </summary>
    public bool DetectEmulator()
    {
        var detect = false;

        if (SystemInfo.graphicsDeviceVendor.ToLower().Contains("google") ||
            SystemInfo.graphicsDeviceVendor.ToLower().Contains("nvidia") ||
            SystemInfo.graphicsDeviceVendor.ToLower().Contains("intel"))
        {
            detect = true;
        }

        return detect;
    }

    public void ServerCheckForce()
    {
        ServerCheck(true);
    }

    /// <summary>
    /// Hides both login pages, sets the default login buttons, and sets the market name to
    /// "KOR_aos_". It then resolves serverIndex: from the "Server" pref if saved, otherwise from
    /// the country code. Passing true, or failing to resolve a server, shows the picker; otherwise
    /// it applies the server and starts VersionCheck.
    /// </summary>
    void ServerCheck(bool _forceOn)
    {
        set_startLogin.gameObject.SetActive(false);
        set_inputLogin.gameObject.SetActive(false);

        serverIndex = PlayerPrefs.GetInt("Server", -1);
        Debug.Log(" PlayerPrefs - Server : " + serverIndex);

        string marketName = string.Empty;

        Transform bt_evvafen = set_startLogin.Find("bt_evvafen");

        Transform bt_google = set_startLogin.Find("bt_google");
        Transform bt_zplay = set_startLogin.Find("bt_zplay");
        Transform bt_gamecenter = set_startLogin.Find("bt_gamecenter");
        Transform bt_guest = set_startLogin.Find("bt_guest");
        string thirdAddress = string.Empty;

        thirdAddress = "_aos_";

        bt_google.gameObject.SetActive(true);
        bt_gamecenter.gameObject.SetActive(false);
        bt_evvafen.gameObject.SetActive(true);
        bt_guest.gameObject.SetActive(true);
        bt_serverSelect.gameObject.SetActive(true);

        marketName = "KOR";

        string countryCode = GameManager.Instance.GetCountryCode();
        if (string.IsNullOrEmpty(countryCode) == false)
        {
            countryCode = countryCode.ToLower();
        }

        // Country detection runs only when no server pref is saved. A detected server is used for
        // this run but is not written to prefs here; only SetServerConfirm saves it.
        if (serverIndex == -1)
        {
            // On a detected emulator the country code is cleared, which selects the empty case and
            // forces the picker.
            bool isEmu = DetectEmulator();
            if (isEmu)
            {
                countryCode = string.Empty;
            }

            // "" leaves the index at -1 so the picker opens, and listed codes map to their
            // servers. Any other code, including a null one that matches no case label, falls to
            // Global.
            switch (countryCode)
            {
                case "":
                    {
                        serverIndex = -1;
                    }
                    break;
                case "kr":
                    {
                        serverIndex = (int)Server.Korea;
                    }
                    break;
                case "sg":
                    {
                        serverIndex = (int)Server.Singapore;
                    }
                    break;
                case "ph":
                    {
                        serverIndex = (int)Server.Philippines;
                    }
                    break;
                case "th":
                    {
                        serverIndex = (int)Server.Thai;
                    }
                    break;
                case "my":
                    {
                        serverIndex = (int)Server.Malaysia;
                    }
                    break;
                case "vn":
                    {
                        serverIndex = (int)Server.Vietnam;
                    }
                    break;
                default:
                    {
                        serverIndex = (int)Server.Global;
                    }
                    break;
            }
        }

        TNetPacket<NetLogin>.Instance.SetMarketName(marketName + thirdAddress);

        Debug.Log("_forceOn : " + _forceOn + "   ||  serverIndex : " + serverIndex);
        if (_forceOn || serverIndex == -1)
        {
            set_server.gameObject.SetActive(true);
            GameObject target = set_server.GetChild(0).gameObject;

            // Buttons are built only while the grid is empty, so reopening the picker reuses them.
            // Each stores its index i in ButtonHelper for SetServer, and its label key is "sv_"
            // plus the enum name.
            if (set_server.GetChild(0).childCount == 0)
            {
                for (int i = 0; i < MAXNATION; i++)
                {
                    Transform go = NGUITools.AddChild(target, bt_server).transform;
                    go.localPosition = GameManager.Instance.SetIconArrayPosXY(MAXNATION, 2, i, 316f, 96f);
                    EventDelegate.Add(go.GetComponent<UIButton>().onClick, SetServer);
                    go.GetComponent<ButtonHelper>().index = i;

                    go.GetChild(1).GetComponent<UILabel>().text = Localization.Get("sv_" + (Server)i);

                    string spriteName = string.Empty;
                    switch ((Server)i)
                    {
                        case Server.Global:
                            {
                                spriteName = "icon_glb";
                            }
                            break;
                        case Server.Korea:
                            {
                                spriteName = "icon_kr";
                            }
                            break;
                        case Server.Singapore:
                            {
                                spriteName = "icon_sg";
                            }
                            break;
                        case Server.Philippines:
                            {
                                spriteName = "icon_ph";
                            }
                            break;
                        case Server.Japan:
                            {
                                spriteName = "icon_jp";
                            }
                            break;
                        case Server.Thai:
                            {
                                spriteName = "icon_tl";
                            }
                            break;
                        case Server.Vietnam:
                            {
                                spriteName = "icon_vn";
                            }
                            break;
                        case Server.Malaysia:
                            {
                                spriteName = "icon_my";
                            }
                            break;
                        case Server.Indonesia:
                            {
                                spriteName = "icon_in";
                            }
                            break;
                        case Server.China:
                            {
                                spriteName = "icon_cn";
                            }
                            break;
                    }
                    go.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = spriteName;
                }
            }

            // Turns on the first child (the selection mark) only on the button whose index equals
            // serverIndex; with -1 no mark is shown.
            for (int i = 0; i < MAXNATION; i++)
            {
                Transform s = set_server.GetChild(0).GetChild(i).GetChild(0);
                if (i == serverIndex)
                {
                    s.gameObject.SetActive(true);
                }
                else
                {
                    s.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            SetServerButton();
            StartCoroutine(VersionCheck());
        }
    }

    /// <summary>
    /// Reads the clicked button's stored index and moves the selection mark to it, without saving
    /// anything yet.
    /// </summary>
    public void SetServer()
    {
        serverIndex = UIButton.current.GetComponent<ButtonHelper>().index;

        for (int i = 0; i < MAXNATION; i++)
        {
            Transform s = set_server.GetChild(0).GetChild(i).GetChild(0);
            if (i == serverIndex)
            {
                s.gameObject.SetActive(true);
            }
            else
            {
                s.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ignores the confirm until a server is picked. Otherwise it applies and saves the choice,
    /// closes the picker and starts the version check.
    /// </summary>
    public void SetServerConfirm()
    {
        if (serverIndex == -1)
            return;

        SetServerButton();
        PlayerPrefs.SetInt("Server", serverIndex);

        set_server.gameObject.SetActive(false);

        StartCoroutine(VersionCheck());
    }

    void ServerNameEf()
    {
        bt_serverSelect.Find("ef_shone").gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the server name on the select button and passes the index to GameManager. For Japan,
    /// Thai, Vietnam and Malaysia it shows only the Facebook button, hiding Google and Game Center;
    /// other servers just hide Facebook and keep the Google and Game Center states from
    /// ServerCheck.
    /// </summary>
    void SetServerButton()
    {
        Transform labelName = bt_serverSelect.GetChild(0);
        labelName.GetComponent<UILabel>().text = Localization.Get("sv_" + (Server)serverIndex);
        GameManager.Instance.SetServer(serverIndex);

        Transform bt_google = set_startLogin.Find("bt_google");
        Transform bt_gamecenter = set_startLogin.Find("bt_gamecenter");
        Transform bt_facebook = set_startLogin.Find("bt_facebook");

        switch ((Server)serverIndex)
        {
            case Server.Japan:
                {
                    bt_google.gameObject.SetActive(false);
                    bt_gamecenter.gameObject.SetActive(false);
                    bt_facebook.gameObject.SetActive(true);
                }
                break;
            case Server.Thai:
                {
                    bt_google.gameObject.SetActive(false);
                    bt_gamecenter.gameObject.SetActive(false);
                    bt_facebook.gameObject.SetActive(true);
                }
                break;
            case Server.Vietnam:
                {
                    bt_google.gameObject.SetActive(false);
                    bt_gamecenter.gameObject.SetActive(false);
                    bt_facebook.gameObject.SetActive(true);
                }
                break;
            case Server.Malaysia:
                {
                    bt_google.gameObject.SetActive(false);
                    bt_gamecenter.gameObject.SetActive(false);
                    bt_facebook.gameObject.SetActive(true);
                }
                break;
            default:
                {
                    bt_facebook.gameObject.SetActive(false);
                }
                break;
        }

        // Clearing the language grid makes ChangeLanguage rebuild it next time. Destroy takes
        // effect at end of frame, so childCount stays the same while this loop runs.
        for (int i = 0; i < set_language.GetChild(0).childCount; i++)
        {
            Destroy(set_language.GetChild(0).GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Prefills the ID from prefs and the password from device prefs. If UserManager already holds
    /// a password, the decoded value replaces the prefilled one; a decode exception is ignored and
    /// the prefs value stays.
    /// </summary>
    public void StartLogIn()
    {
        string saveId = PlayerPrefs.GetString("save_AccountId");
        string savePw = Crypto.GetDevicePrefsString("save_AccountPw");

        id.value = saveId;
        pw.value = savePw;

        if (string.IsNullOrEmpty(UserManager.Instance.Password) == false)
        {
            try
            {
                pw.value = new DESAlgorithmNew().DecodePwd(UserManager.Instance.Password, "CHANGEME");
            }
            catch (Exception)
            {
            }
        }


        if (UserManager.Instance.IsDevelopType())
        {
            loginbox.Find("txt_dev").gameObject.SetActive(true);
        }
        else
        {
            loginbox.Find("txt_dev").gameObject.SetActive(false);
        }

        GameManager.Instance.SetEnableQuickLogin(false);

        // With a saved auth token it waits for a tap to log in automatically; otherwise it shows
        // the start page.
        if (UserManager.Instance.HasLoginAuthToken())
        {
            Debug.Log("zzzz Auto LogIn On!");
            StartCoroutine(AutoLogin());
        }
        else
        {
            Debug.Log("zzzz Auto LogIn Off!");
            StartPage();
        }
    }

    /// <summary>
    /// Each frame, checks for a key or tap and raycasts it from the camera under the first child of
    /// the "pack_ui" object, 5 units deep. A press that hits no UI collider sends the quick auth
    /// request and ends the coroutine; presses on UI buttons are left to those buttons.
    /// </summary>
    IEnumerator AutoLogin()
    {
        bool stop = false;
        set_autoPlaytxt.SetActive(true);

        while (stop == false)
        {
            yield return null;
            if (Input.anyKeyDown)
            {
                Ray ray_ui = GameObject.FindWithTag("pack_ui").transform.GetChild(0).camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit casthit_ui;

                if (!Physics.Raycast(ray_ui, out casthit_ui, 5f))
                {
                    stop = true;
                    TNetPacket<NetLogin>.Instance.AccountQuickAuth();
                    // Ends here, so the auto-play text stays visible until a page method such as
                    // NullPage or StartPage turns it off.
                    yield break;
                }
            }
        }
        set_autoPlaytxt.SetActive(false);
    }

    /// <summary>
    /// Always stores the download URL. With exactly one channel it returns without showing the
    /// list. Otherwise it builds _count buttons once, while the list is empty, and names only those
    /// with a matching entry in aa.
    /// </summary>
    public void ShowChannelUI(List<PK_ChannelList> aa, string _url, int _count, string _info)
    {
        NetManager.downLoadUrl = _url;
        Debug.Log("downLoadUrl" + NetManager.downLoadUrl);

        if (_count == 1)
        {
            return;
        }

        set_channel.gameObject.SetActive(true);

        Transform target = set_channel.GetChild(0);

        if (target.childCount == 0)
        {
            for (int i = 0; i < _count; i++)
            {
                Transform go = NGUITools.AddChild(target.gameObject, bt_channel).transform;
                go.localPosition = GameManager.Instance.SetIconArrayPosY(_count, i, 90);
                go.GetChild(0).gameObject.SetActive(false);
                go.GetComponent<ButtonHelper>().index = i;

                if (aa.Count > i)
                {
                    go.Find("name").GetComponent<UILabel>().text = aa[i].Param1;
                }
            }
        }
    }

    /// <summary>
    /// Builds one button per language on first open only. It places them after all are added,
    /// because the grid position depends on the final child count (4 per row here).
    /// </summary>
    public void ChangeLanguage()
    {
        set_language.gameObject.SetActive(true);
        Transform target = set_language.GetChild(0);

        if (target.childCount == 0)
        {
            List<string> lang = new List<string>();
            GameManager.Instance.LanguageTxtAdd(ref lang);

            for (int i = 0; i < lang.Count; i++)
            {
                Transform go = NGUITools.AddChild(target.gameObject, bt_nation).transform;
                EventDelegate.Add(go.GetComponent<UIButton>().onClick, SelectLanguage);
                go.GetChild(0).GetComponent<UISprite>().spriteName = "icon_" + lang[i];
                go.GetChild(1).GetComponent<UISprite>().spriteName = "txt_" + lang[i];
            }

            for (int i = 0; i < target.childCount; i++)
            {
                target.GetChild(i).localPosition = GameManager.Instance.SetIconArrayPosXY(target.childCount, 4, i, 130f, 110f);
            }
        }
    }

    public void ChangeLanguageConfirm()
    {
        set_language.gameObject.SetActive(false);
    }

    /// <summary>
    /// Strips the 5-character "icon_" prefix from the clicked flag's sprite name, e.g.
    /// "icon_Korean" becomes "Korean", and uses the rest as the language key.
    /// </summary>
    public void SelectLanguage()
    {
        string nationame = UIButton.current.transform.GetChild(0).GetComponent<UISprite>().spriteName;
        nationame = nationame.Substring(5);

        GameManager.Instance.SetLanguage(nationame);

        string name = GameManager.Instance.RefreshLanguageIcon();
        bt_language.Find("icon_language").GetComponent<UISprite>().spriteName = name;

        ChangeLanguageConfirm();
    }

    public void FacebookLoginClick()
    {
        FacebookMng.Login(false);
    }

    public void OpenIMEI()
    {
        set_imei.gameObject.SetActive(true);
    }

    public void CloseIMEI()
    {
        set_imei.gameObject.SetActive(false);
    }

    /// <summary>
    /// A non-empty entry is stored as its MD5 string under "save_DeviceUniqueID"; an empty one
    /// leaves any stored value unchanged. Either way the panel closes and the start page returns.
    /// </summary>
    public void InputIMEI()
    {
        string s = set_imei.Find("set_input_id/bg_input").GetComponent<UIInput>().value;

        if (!string.IsNullOrEmpty(s))
        {
            string uniqueID = NetWriter.getMd5String(s);
            PlayerPrefs.SetString("save_DeviceUniqueID", uniqueID);
        }

        CloseIMEI();
        NickNamePageOff();
    }

    /// <summary>
    /// Rejects an ID outside 6 to 40 characters or a password outside 4 to 32 with a toast; e.g. a
    /// 3-character ID stops at the first check. On success it saves both fields for StartLogIn,
    /// passes them to UserManager, hides the pages and starts the normal-account login.
    /// </summary>
    public void LogInClick()
    {
        isGuest = false;

        if (id.value.Length < 6 || id.value.Length > 40)
        {
            string s = string.Format(Localization.Get("errorMsg_901"), 6, 40);
            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, s);
            return;
        }

        if (pw.value.Length < 4 || pw.value.Length > 32)
        {
            string s = string.Format(Localization.Get("errorMsg_902"), 4, 32);
            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, s);
            return;
        }

        Debug.Log(id.value);

        PlayerPrefs.SetString("save_AccountId", id.value);
        Crypto.SetDevicePrefsString("save_AccountPw", pw.value);

        UserManager.Instance.SetAccountName(id.value, false);
        UserManager.Instance.SetPassword(pw.value, false);

        NullPage();
        NetManager.Instance.EvvafenLogin(eAccountType.Normal);
    }

    void RegistCancel()
    {
        SignUpPage();
    }

    public void LogInCB()
    {
        StartPage();
    }

    /// <summary>
    /// On a successful sign-up it logs in right away with the values still in the input fields.
    /// </summary>
    public void SignUpCB(bool isSuccess)
    {
        if (isSuccess == true)
        {
            LogInClick();
        }
    }

    public void NullPage()
    {
        set_autoPlaytxt.SetActive(false);
        set_startLogin.gameObject.SetActive(false);
        set_inputLogin.gameObject.SetActive(false);
    }

    public void StartPage()
    {
        set_autoPlaytxt.SetActive(false);
        set_startLogin.gameObject.SetActive(true);
        set_inputLogin.gameObject.SetActive(false);
    }

    public void SignUpPage()
    {
        set_autoPlaytxt.SetActive(false);
        set_startLogin.gameObject.SetActive(false);
        set_inputLogin.gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks the session as guest before confirming, so the nickname page later shows the guest
    /// help panel.
    /// </summary>
    public void GuestBtnClick()
    {
        Debug.Log("Guest Login Click");
        isGuest = true;

        GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.YESNO, Localization.Get("Off_LineAttention"), GuestLoginConfirm);
    }

    public void GuestLoginConfirm()
    {
        NullPage();
        NetManager.Instance.GuestLogin();
    }

    /// <summary>
    /// Proceeds with the guest login only when permission is granted; otherwise it shows the
    /// phone-state error.
    /// </summary>
    public void GuestLoginPermission(bool _true)
    {
        Debug.Log("PermissionTrue : " + _true);

        if (_true)
        {
            NullPage();
            NetManager.Instance.GuestLogin();
        }
        else
        {
            GameManager.Instance.SimpleError("Read_Phone_State");
        }
    }

    public void OfflineBtnClick()
    {
        Debug.Log("OffLine Button Click");
        NetManager.Instance.OfflineLogin();
    }

    public void OnLoginCompleted()
    {
    }

    /// <summary>
    /// Sets account type 1 before the social sign-up request.
    /// </summary>
    void ConnectToServerSignUp()
    {
        Debug.Log("ConnectToServerSignUp !!!");
        UserManager.Instance.SetAccountType(1, false);
        NetManager.Instance.SocialSignUp();
    }

    void ConnectToServerLoginWithGuest()
    {
        Debug.Log("ConnectToServerLoginWithGuest !!!");
    }


    /// <summary>
    /// Runs the external login task. On error it shows the social failure; otherwise it signs in
    /// with the returned user ID, and the name and guest values are not used further.
    /// </summary>
    public void ShowAgreementBBM()
    {
        Solvevel.LoginTask.Execute((e, result) =>
        {
            if (e != null) SocialLogInFail();
            else DelegateBBM_Login(result.UserId, null, null, result.IsGuest);
        });
    }

    public void SocialSignIn()
    {
        isGuest = false;
        GameCenterManager.Instance.SocialSignIn(true);
    }

    /// <summary>
    /// Shows the toggle's effect object when the toggle is off and hides it when it is on.
    /// </summary>
    public void ToggleAgreeBBM()
    {
        UIToggle toggle = UIToggle.current;
        toggle.transform.Find("bg/ef").gameObject.SetActive(!toggle.value);
    }

    /// <summary>
    /// On success it sets the account type (5 when none is given) and uses the external ID as both
    /// account name and password before requesting social sign-up; on failure it shows the error
    /// and returns to the start page.
    /// </summary>
    public void ActionSocialSignIn(bool success, string id, eAccountType accountType = eAccountType.None)
    {
        if (success == true)
        {
            if (accountType == eAccountType.None)
            {
                UserManager.Instance.SetAccountType(5, false);
            }
            else
            {
                UserManager.Instance.SetAccountType((int)accountType, false);
            }

            UserManager.Instance.SetAccountName(id, false);
            UserManager.Instance.SetPassword(id, false);
            Debug.Log("callbackGooglePlay true, AccountID " + UserManager.Instance.AccountName);
            Debug.Log("callbackGameCenter true, AccountID " + UserManager.Instance.AccountName);
            NetManager.Instance.SocialSignUp();
        }
        else
        {
            Debug.Log("callbackGooglePlay false");
            SocialLogInFail();
        }
    }

    public void NickNamePageOn()
    {
        bg_nickname.GetComponent<GUISetTweenScale>().TweenStart(true, 0f);
        bg_nickname.Find("set_input_id/bg_input").GetComponent<UIInput>().label.text = Localization.Get("input Nick");
        bg_nickname.Find("set_help").gameObject.SetActive(isGuest);
    }

    public void NickNamePageOff()
    {
        bg_nickname.GetComponent<GUISetTweenScale>().TweenStart(false, 0f);
        StartPage();
    }

    /// <summary>
    /// Nicknames must be 2 to 12 characters. Online play sends action 2000 with the server ID, the
    /// nickname and reward code 0, and the reply goes to NetGuild.Recv_CreateUser; offline play
    /// starts a new local game with the name.
    /// </summary>
    public void SetNickName()
    {
        if (nickname.value.Length < 2 || nickname.value.Length > 12)
        {
            GameManager.Instance.SimpleError("errorCode_20001");
            return;
        }

        if (NetManager.Instance.IsNetworkPlay())
        {
            int code = 0;

            ActionParam __param = new ActionParam();
            __param["ServerID"] = GameSetting.Instance.GameSvID;
            __param["NickName"] = nickname.value;
            __param["RewardCode"] = code;

            GameAction.Send(2000, __param, true, NetGuild.Recv_CreateUser);
        }
        else
        {
            GameManager.Instance.NewStart(nickname.value);
        }
    }

    public void DeleteAll()
    {
        PlayerPrefs.SetInt("review", 0);
        NickNamePageOn();
    }

    public void DelegateBBM_Login(string inUserId, string inDisplayName, string inNickname, bool inIsGuest)
    {
        ActionSocialSignIn(true, inUserId);
    }

    public void SocialLogInFail()
    {

        GameManager.Instance.SimpleError("errorCode_20013");
        StartPage();
    }

    /// <summary>
    /// Blends the sky from 0 to 1 for even indexes and from 1 to 0 for odd ones, at 1 unit per
    /// second, so each switch takes about one second. MoveTowards lands exactly on the target, so
    /// the loop ends.
    /// </summary>
    IEnumerator SwitchSky(int _index)
    {
        float factor = 0;
        float targetFactor = 1;

        if (_index % 2 == 1)
        {
            factor = 1;
            targetFactor = 0;
        }

        while (factor != targetFactor)
        {
            yield return null;
            factor = Mathf.MoveTowards(factor, targetFactor, Time.deltaTime);
            sky.renderer.material.SetFloat("_Blend", factor);
        }

        Debug.Log("sky - finish");
    }

    /// <summary>
    /// Background rotation in degrees and the count of sky switches already started; both only
    /// grow.
    /// </summary>
    float rot = 0f;
    int mapIndex = 0;

    void Update()
    {
        // Rotates 10 degrees per second. A sky switch starts on crossing 90 + 180 * mapIndex
        // degrees: at 90 (after 9 seconds), then 270 and 450, so one every 18 seconds, alternating
        // direction.
        rot += Time.deltaTime * 10f;
        mapParent.rotation = Quaternion.Euler(rot, 0f, 0);

        if (rot > 90 + (180 * mapIndex))
        {
            StartCoroutine(SwitchSky(mapIndex));
            mapIndex++;
        }

        // Back/Escape is ignored while a network request is active. Otherwise it closes the
        // topmost layer in this order: popup (also switching to the sign-up page), language panel,
        // input page, nickname page. With none of them open it quits the app.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            if (GameManager.Instance.GetNetWorking() || GameManager.Instance.GetNetWorkToggle())
            {
                return;
            }

            if (GameManager.Instance.IsPopupOn())
            {
                SignUpPage();
                GameManager.Instance.ClosePopup();
            }
            else if (set_language.gameObject.activeInHierarchy)
            {
                set_language.gameObject.SetActive(false);
            }
            else if (set_language.gameObject.activeInHierarchy)
            {
                set_language.gameObject.SetActive(false);
            }
            else if (set_inputLogin.gameObject.activeInHierarchy)
            {
                StartPage();
            }
            else if (bg_nickname.gameObject.activeInHierarchy)
            {
                NickNamePageOff();
            }
            else
            {
                GameManager.Instance.ApplicationQuit();
            }
        }
    }

    const int MAX_DEVSECRETNUM = 247483640; //int의 최대값 2,147,483,647. 10진수 10개.
    int devSecretNum = 0;
    /// <summary>
    /// Index 5 resets the code. Any other press shifts the value one decimal place and adds the
    /// button's index while the value is below the cap, e.g. indexes 1 then 2 give 12. Only the
    /// four listed values change the service type; any other value does nothing.
    /// </summary>
    public void DevButton()
    {
        int index = UIButton.current.GetComponent<ButtonHelper>().index;

        if (index == 5)
        {
            devSecretNum = 0;
            return;
        }

        if (devSecretNum < MAX_DEVSECRETNUM)
        {
            devSecretNum *= 10;
            devSecretNum += index;
        }

        switch (devSecretNum)
        {
            case 24131:
                GameManager.Instance.SimpleError_Direct("real1");
                UserManager.Instance.SetSelectServiceType(5);
                UserManager.Instance.SetServiceType("real1");
                break;
            case 24132:
                GameManager.Instance.SimpleError_Direct("real2");
                UserManager.Instance.SetSelectServiceType(6);
                UserManager.Instance.SetServiceType("real2");
                break;
            case 24133:
                GameManager.Instance.SimpleError_Direct("dev");
                UserManager.Instance.SetSelectServiceType(0);
                UserManager.Instance.SetServiceType("dev");
                break;
            case 24134:
                GameManager.Instance.SimpleError_Direct("genghis");
                UserManager.Instance.SetSelectServiceType(101);
                UserManager.Instance.SetServiceType("genghis");
                break;
            default:
                break;
        }
    }
}
