using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's own helper that lives through every scene (made on first use, kept with
/// DontDestroyOnLoad): common popups and error toasts, scene moves through the loading scene,
/// loading of GUI and objects from Resources, the tutorial step, grade colours, icon layouts,
/// server and language settings, the chat text list, the network-busy flags and quit. The members
/// that need the game's managers and screens are in the other GameManager.*.cs parts.
/// </summary>
public partial class GameManager : MonoBehaviour
{
	public enum eCommonPopupType
	{
		YESNO = 0,          // yes and no buttons
		CONFIRM,            // one OK button
		TOAST,              // a message that goes by itself
		TOAST_SHORT,        // a toast shown for a shorter time
	}

	// Dispatch (explore) time in seconds; a boost item cuts it (BALANCE.DispatchBoostValue).
	public const float DISPATCHTIME = 37800f;

	// The loading scene (UI_Dummy) that loads nextSceneName.
	public const string LOADING_SCENE = "Dummy";

	const string POPUP_PATH = "UI/set_popup";
	const string TOAST_PATH = "UI/set_toast";
	const string MARK_ROUNDBOX_PATH = "UI/mark_roundBox";
	const float TOAST_TIME = 2.0f;
	const float TOAST_SHORT_TIME = 1.0f;
	const int MAX_CHAT_LINE = 50;
	const int TUTORIAL_LAST_INDEX = 27;        // the last step of the tutorial table (AssetTutorial)
	const string TUTORIAL_KEY = "tutorialIndex";

	// Language code (flag sprite "icon_" + code) and the Localization language it selects.
	static readonly string[,] LANGUAGES = new string[,] {
		{ "Kor", "Korean" },
		{ "Eng", "English" },
		{ "Jpn", "Japanese" },
		{ "Ind", "Indonesian" },
		{ "Chn", "China2" },
		{ "Tha", "Thai" },
		{ "Vie", "Vietnam" },
		{ "Por", "Portuguese" },
		{ "Ger", "German" },
		{ "Fra", "French" },
		{ "Rus", "Russian" },
	};

	static GameManager s_instance;

	public static GameManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("GameManager");
				s_instance = go.AddComponent<GameManager>();
				DontDestroyOnLoad(go);
			}
			return s_instance;
		}
	}

	public string nextSceneName { get; private set; }

	public BetterList<string> ConsoleTextList = new BetterList<string>();
	public BetterList<string> ConsoleTextClanChatList = new BetterList<string>();

	bool isInit;
	bool isNetWorking;          // a request to the server is on its way
	bool isNetworkToggle;       // a store purchase is on its way
	bool isBannerOn;
	bool isQuickLogin = true;
	string packageName = string.Empty;
	Server server = Server.None;

	// common popup
	Transform popupObj;
	Transform toastObj;
	Transform markRoundBox;
	Transform inputBlock;
	Action popupYes;
	Action popupNo;
	bool popupOn;
	float toastTime;
	Action toastEnd;

	void Awake()
	{
		if (s_instance == null)
		{
			s_instance = this;
		}
		server = (Server)PlayerPrefs.GetInt("Server", (int)Server.None);
	}

	void Update()
	{
		if (toastTime > 0)
		{
			toastTime -= Time.deltaTime;
			if (toastTime <= 0)
			{
				toastObj.gameObject.SetActive(false);
				Action action = toastEnd;
				toastEnd = null;
				if (action != null)
				{
					action();
				}
			}
		}
	}

	//==============================================================
	// Popups
	//==============================================================

	/// <summary>
	/// Shows the common popup. YESNO runs yes or no by the button pressed, CONFIRM runs yes on OK;
	/// toasts show the message for a while and run yes when it has gone. param may carry a cost:
	/// "int" the amount and "string" the icon sprite.
	/// </summary>
	public void CommonPopup(eCommonPopupType type, string message, Action yes = null, Action no = null, ActionParam param = null, string title = null)
	{
		if (type == eCommonPopupType.TOAST || type == eCommonPopupType.TOAST_SHORT)
		{
			ShowToast(message, type == eCommonPopupType.TOAST ? TOAST_TIME : TOAST_SHORT_TIME, 0f);
			toastEnd = yes;
			return;
		}

		if (popupObj == null)
		{
			popupObj = ResourcesLoadGUI(gameObject, POPUP_PATH);
			EventDelegate.Set(popupObj.Find("bt_yes").GetComponent<UIButton>().onClick, PopupYes);
			EventDelegate.Set(popupObj.Find("bt_no").GetComponent<UIButton>().onClick, PopupNo);
			EventDelegate.Set(popupObj.Find("bt_ok").GetComponent<UIButton>().onClick, PopupYes);
		}

		popupYes = yes;
		popupNo = no;
		popupOn = true;

		popupObj.gameObject.SetActive(true);
		popupObj.Find("txt_msg").GetComponent<UILabel>().text = message;
		Transform titleObj = popupObj.Find("txt_title");
		titleObj.gameObject.SetActive(!string.IsNullOrEmpty(title));
		titleObj.GetComponent<UILabel>().text = title ?? string.Empty;

		popupObj.Find("bt_yes").gameObject.SetActive(type == eCommonPopupType.YESNO);
		popupObj.Find("bt_no").gameObject.SetActive(type == eCommonPopupType.YESNO);
		popupObj.Find("bt_ok").gameObject.SetActive(type == eCommonPopupType.CONFIRM);

		Transform cost = popupObj.Find("set_cost");
		bool showCost = param != null && param.IsExist("int");
		cost.gameObject.SetActive(showCost);
		if (showCost)
		{
			cost.Find("num").GetComponent<UILabel>().text = string.Format(CultureInfo.InvariantCulture, "{0:N0}", param["int"]);
			cost.Find("icon").GetComponent<UISprite>().spriteName = param.Get<string>("string", string.Empty);
		}
		ScaleTweenUI(popupObj);
	}

	/// <summary> The popup's yes (or OK) button: closes the popup, then runs yes. </summary>
	public void PopupYes()
	{
		Action action = popupYes;
		HidePopup();
		if (action != null)
		{
			action();
		}
	}

	/// <summary> The popup's no button: closes the popup, then runs no. </summary>
	public void PopupNo()
	{
		Action action = popupNo;
		HidePopup();
		if (action != null)
		{
			action();
		}
	}

	/// <summary> Back key on an open popup: the same as its no button. </summary>
	public void ClosePopup()
	{
		if (!popupOn)
			return;
		PopupNo();
	}

	void HidePopup()
	{
		popupOn = false;
		popupYes = null;
		popupNo = null;
		if (popupObj != null)
		{
			popupObj.gameObject.SetActive(false);
		}
	}

	public bool IsPopupOn()
	{
		return popupOn;
	}

	public Transform GetPopUpYesButton()
	{
		return popupObj == null ? null : popupObj.Find("bt_yes");
	}

	/// <summary> An error toast of a Localization key. </summary>
	public void SimpleError(string key)
	{
		ShowToast(Localization.Get(key), TOAST_TIME, 0f);
	}

	/// <summary> An error toast of a text as it is. </summary>
	public void SimpleError_Direct(string text)
	{
		ShowToast(text, TOAST_TIME, 0f);
	}

	/// <summary> An error toast of a text at the given height. </summary>
	public void SimpleError_PosY(string text, int posY)
	{
		ShowToast(text, TOAST_TIME, posY);
	}

	void ShowToast(string text, float time, float posY)
	{
		if (toastObj == null)
		{
			toastObj = ResourcesLoadGUI(gameObject, TOAST_PATH);
		}
		toastObj.gameObject.SetActive(true);
		toastObj.localPosition = new Vector3(0, posY, 0);
		toastObj.Find("txt_msg").GetComponent<UILabel>().text = text;
		toastTime = time;
		toastEnd = null;
	}

	// Too little of a currency to pay: the shortage notice of each currency.
	public void ShortGold()		{ SimpleError("short Gold"); }
	public void ShortCash()		{ SimpleError("short Cash"); }
	public void ShortMedal()	{ SimpleError("short Medal"); }
	public void ShortRedCube()	{ SimpleError("short RedCube"); }
	public void ShortDiamond()	{ SimpleError("short Diamond"); }
	public void ShortClover()	{ SimpleError("short Clover"); }

	//==============================================================
	// Scenes
	//==============================================================

	/// <summary>
	/// Moves to a scene through the loading scene: UI_Dummy there loads nextSceneName and calls
	/// LoadSceneFinish. Open popups and the chat of the old scene are closed first.
	/// </summary>
	public void MoveScene(string sceneName)
	{
		nextSceneName = sceneName;
		HidePopup();
		DisableInput(false);
		Application.LoadLevel(LOADING_SCENE);
	}

	public void LoadSceneFinish()
	{
		nextSceneName = string.Empty;
	}

	/// <summary> Login is over: the request that led to it is no longer on its way. </summary>
	public void LoginFinish()
	{
		SetNetWorking(false);
	}

	public void SetInit()
	{
		isInit = true;
	}

	public bool GetInit()
	{
		return isInit;
	}

	public void ApplicationQuit()
	{
		PlayerPrefs.Save();
		Application.Quit();
	}

	//==============================================================
	// Resources
	//==============================================================

	/// <summary> A GUI prefab made as a child of parent; null when there is no such prefab. </summary>
	public Transform ResourcesLoadGUI(GameObject parent, string path)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (prefab == null)
			return null;
		GameObject go = NGUITools.AddChild(parent, prefab);
		go.name = prefab.name;
		return go.transform;
	}

	/// <summary> A prefab made in the scene; null when there is no such prefab. </summary>
	public Transform ResourcesLoadGameObject(string path)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (prefab == null)
			return null;
		GameObject go = Instantiate(prefab) as GameObject;
		go.name = prefab.name;
		return go.transform;
	}

	/// <summary> A text resource (a TextAsset); empty when there is none. </summary>
	public string GetResourceText(string path)
	{
		TextAsset textAsset = Resources.Load(path) as TextAsset;
		return textAsset == null ? string.Empty : textAsset.text;
	}

	public void DestroyObj(GameObject go)
	{
		Destroy(go);
	}

	public IEnumerator UnloadUnuse()
	{
		yield return null;
		GC.Collect();
	}

	/// <summary> Restarts an effect object by switching it off for a frame. </summary>
	public IEnumerator InitActiveGameObject(GameObject go)
	{
		go.SetActive(false);
		yield return null;
		go.SetActive(true);
	}

	//==============================================================
	// Tutorial
	//==============================================================

	/// <summary> Starts the tutorial from its first step (a new user). </summary>
	public void StartTutorial()
	{
		Crypto.SetPrefsInt(TUTORIAL_KEY, 0);
	}

	/// <summary> Completes the step in progress; after the last one the tutorial is done. </summary>
	public void CompleteTutorialIndex()
	{
		int index = GetTutorialIndex();
		if (index < 0)
			return;
		index++;
		if (index > TUTORIAL_LAST_INDEX)
		{
			index = -1;
		}
		Crypto.SetPrefsInt(TUTORIAL_KEY, index);
	}

	/// <summary>
	/// During the tutorial the house screen shows the mark of the step in progress (its
	/// RefreshTutorialMark).
	/// </summary>
	public void CheckTutorial()
	{
		if (GetTutorialIndex() < 0)
			return;
		GameObject ui = GameObject.FindWithTag("ui");
		if (ui != null)
		{
			ui.SendMessage("RefreshTutorialMark", SendMessageOptions.DontRequireReceiver);
		}
	}

	//==============================================================
	// Portraits
	//==============================================================

	// Captured knight portraits are image files under the data path.
	string PortraitPath(string imgName)
	{
		return Application.persistentDataPath + "/Portrait/" + imgName + ".png";
	}

	/// <summary> Puts a knight's captured portrait on the UITexture of target. </summary>
	public IEnumerator LoadPortraitTex(string imgName, Transform target)
	{
		return LoadPortraitTex_multi(imgName, new Transform[] { target });
	}

	/// <summary> Puts a knight's captured portrait on the UITexture of each target. </summary>
	public IEnumerator LoadPortraitTex_multi(string imgName, Transform[] targets)
	{
		string path = PortraitPath(imgName);
		if (!System.IO.File.Exists(path))
			yield break;
		WWW www = new WWW("file://" + path);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
			yield break;
		Texture tex = www.texture;
		for (int i = 0; i < targets.Length; i++)
		{
			targets[i].GetComponent<UITexture>().mainTexture = tex;
		}
	}

	//==============================================================
	// UI helpers
	//==============================================================

	/// <summary> Opening tween of a UI: it grows from a little smaller to its full size. </summary>
	public void ScaleTweenUI(Transform trans)
	{
		StartCoroutine(ScaleTween(trans, 0.2f));
	}

	IEnumerator ScaleTween(Transform trans, float duration)
	{
		float time = 0f;
		trans.localScale = Vector3.one * 0.8f;
		while (time < duration)
		{
			yield return null;
			time += Time.deltaTime;
			trans.localScale = Vector3.one * Mathf.Lerp(0.8f, 1f, Mathf.Clamp01(time / duration));
		}
	}

	/// <summary> Fades a panel out over half a second and switches it off. </summary>
	public void PanelFadeOut(UIPanel panel)
	{
		StartCoroutine(PanelFade(panel, 0.5f));
	}

	IEnumerator PanelFade(UIPanel panel, float duration)
	{
		float alpha = 1f;
		while (alpha > 0f)
		{
			alpha -= Time.deltaTime / duration;
			panel.alpha = Mathf.Max(alpha, 0f);
			yield return null;
		}
		panel.gameObject.SetActive(false);
	}

	/// <summary> Counts a label from one number to another over duration, after delay. </summary>
	public IEnumerator PointAnimation(UILabel label, float delay, float duration, int from, int to)
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		float time = 0f;
		while (time < duration)
		{
			label.text = ((int)Mathf.Lerp(from, to, time / duration)).ToString();
			yield return null;
			time += Time.deltaTime;
		}
		label.text = to.ToString();
	}

	/// <summary> A result text punches in from three times its size, then the effect bursts. </summary>
	public IEnumerator TxtAnimation(Transform txt, ParticleEmitter emitter, int count)
	{
		txt.gameObject.SetActive(true);
		float time = 0f;
		const float duration = 0.3f;
		while (time < duration)
		{
			txt.localScale = Vector3.one * Mathf.Lerp(3f, 1f, time / duration);
			yield return null;
			time += Time.deltaTime;
		}
		txt.localScale = Vector3.one;
		if (emitter != null)
		{
			emitter.Emit(count);
		}
	}

	/// <summary> Flashes the damage screen effect for a moment. </summary>
	public IEnumerator DamageScreenEffect(GameObject effect, float time)
	{
		effect.SetActive(true);
		yield return new WaitForSeconds(time);
		effect.SetActive(false);
	}

	/// <summary> Shakes the extra camera around pos for count frames after delay, weaker each
	/// frame, and leaves it at pos. </summary>
	public IEnumerator ShakeTrans(Vector3 pos, float power, int count, float delay)
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		Transform target = GetCamExtra();
		for (int i = 0; i < count; i++)
		{
			float strength = power * (count - i) / count;
			target.localPosition = pos + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength), 0);
			yield return null;
		}
		target.localPosition = pos;
	}

	/// <summary> Puts the selection mark on a slot's round box; null takes it away. </summary>
	public void SelectMark_RoundBox(UISprite target)
	{
		if (target == null)
		{
			if (markRoundBox != null)
			{
				markRoundBox.gameObject.SetActive(false);
			}
			return;
		}
		if (markRoundBox == null)
		{
			markRoundBox = ResourcesLoadGUI(target.gameObject, MARK_ROUNDBOX_PATH);
		}
		markRoundBox.parent = target.transform;
		markRoundBox.localPosition = Vector3.zero;
		markRoundBox.localScale = Vector3.one;
		markRoundBox.gameObject.SetActive(true);
	}

	/// <summary> Blocks all touches (an invisible cover over the screen) while pDisable. </summary>
	public void DisableInput(bool pDisable)
	{
		if (inputBlock == null)
		{
			if (!pDisable)
				return;
			inputBlock = new GameObject("InputBlock").transform;
			inputBlock.parent = transform;
		}
		inputBlock.gameObject.SetActive(pDisable);
	}

	/// <summary> Energy (0 to 100) shown on a gauge. </summary>
	public void SetEnergyGauge(int energy, Transform gauge)
	{
		gauge.GetComponent<UIProgressBar>().value = Mathf.Clamp01(energy / 100f);
	}

	/// <summary> Colour of a knight grade. </summary>
	public Color SetGradeColor(int grade)
	{
		switch (grade)
		{
			case 1: return Color.white;
			case 2: return new Color(0.3f, 0.9f, 0.3f);
			case 3: return new Color(0.2f, 0.6f, 1f);
			case 4: return new Color(0.7f, 0.3f, 1f);
			case 5: return new Color(1f, 0.6f, 0.1f);
			case 6: return new Color(1f, 0.25f, 0.25f);
		}
		return Color.white;
	}

	/// <summary> Colour of an equipment rarity; the plain rarity (1) has none (clear). </summary>
	public Color SetGradeColorEquip(int rarity)
	{
		switch (rarity)
		{
			case 2: return new Color(0.3f, 0.9f, 0.3f);
			case 3: return new Color(0.2f, 0.6f, 1f);
			case 4: return new Color(0.7f, 0.3f, 1f);
			case 5: return new Color(1f, 0.6f, 0.1f);
		}
		return Color.clear;
	}

	/// <summary> One colour channel (0-255) as two hex digits of an NGUI colour code. </summary>
	public string ToHexString(int value)
	{
		return Mathf.Clamp(value, 0, 255).ToString("X2");
	}

	// Icon layouts: the local position of item index of count, gap apart.
	// X/Y centre the row or column on 0; XY centres a grid of `column` columns (the last row
	// centred on its own); the *2 forms start at 0 (or at offset) and go right or down.

	public Vector3 SetIconArrayPosX(int count, int index, float gap)
	{
		return new Vector3((index - (count - 1) * 0.5f) * gap, 0, 0);
	}

	public Vector3 SetIconArrayPosY(int count, int index, float gap)
	{
		return new Vector3(0, ((count - 1) * 0.5f - index) * gap, 0);
	}

	public Vector3 SetIconArrayPosXY(int count, int column, int index, float gapX, float gapY)
	{
		int rows = (count + column - 1) / column;
		int row = index / column;
		int col = index % column;
		int inRow = Mathf.Min(column, count - row * column);
		return new Vector3((col - (inRow - 1) * 0.5f) * gapX, ((rows - 1) * 0.5f - row) * gapY, 0);
	}

	public Vector3 SetIconArrayPosX2(int index, float gap, float offset)
	{
		return new Vector3(index * gap + offset, 0, 0);
	}

	public Vector3 SetIconArrayPosY2(int count, int index, float gap)
	{
		return new Vector3(0, -index * gap, 0);
	}

	public Vector3 SetIconArrayPosXY2(int count, int column, int index, float gapX, float gapY)
	{
		return new Vector3((index % column) * gapX, -(index / column) * gapY, 0);
	}

	//==============================================================
	// Cameras
	//==============================================================

	/// <summary> The extra camera that shows a 3D view in front of the UI. </summary>
	public Transform GetCamExtra()
	{
		GameObject cam = GameObject.Find("cam_extra");
		return cam == null ? null : cam.transform;
	}

	/// <summary>
	/// Switches the extra camera on at pos and rot with a field of view and far clip, or off.
	/// hideMain switches the main camera off while the extra one is on.
	/// </summary>
	public void SetExtraCam(bool flag, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion), int fov = 80, bool hideMain = false, int farClip = 30)
	{
		Transform camExtra = GetCamExtra();
		if (camExtra == null)
			return;
		camExtra.gameObject.SetActive(flag);
		if (flag)
		{
			camExtra.position = pos;
			camExtra.rotation = rot;
			Camera cam = camExtra.GetComponent<Camera>();
			cam.fieldOfView = fov;
			cam.farClipPlane = farClip;
		}
		if (Camera.main != null)
		{
			Camera.main.enabled = !(flag && hideMain);
		}
	}

	/// <summary> Depth of the UI camera: raised (20) to draw the UI over the extra camera. </summary>
	public void SetUIcamLayer(int depth)
	{
		GameObject ui = GameObject.FindWithTag("ui");
		if (ui == null)
			return;
		Camera uiCam = ui.GetComponentInChildren<Camera>();
		if (uiCam != null)
		{
			uiCam.depth = depth;
		}
	}

	//==============================================================
	// Time
	//==============================================================

	/// <summary> Night from 18:00 to 6:00. </summary>
	public bool IsNightTime()
	{
		int hour = DateTime.Now.Hour;
		return hour >= 18 || hour < 6;
	}

	/// <summary> Days from `to` to `from` counted by date (negative when `from` is earlier). </summary>
	public int GetDiffDay(DateTime from, DateTime to)
	{
		return (from.Date - to.Date).Days;
	}

	//==============================================================
	// Settings
	//==============================================================

	public int screenWidth
	{
		get { return Screen.height > 0 ? SCREEN.HEIGHT * Screen.width / Screen.height : SCREEN.WIDTH; }
	}

	public int screenHeight
	{
		get { return SCREEN.HEIGHT; }
	}

	public void SetServer(int serverIndex)
	{
		server = (Server)serverIndex;
	}

	public Server GetServer()
	{
		return server;
	}

	public void SetPackageName(string name)
	{
		packageName = name;
	}

	public void SetBannerOn(bool on)
	{
		isBannerOn = on;
	}

	public void SetEnableQuickLogin(bool enable)
	{
		isQuickLogin = enable;
	}

	/// <summary> Whether analytics events go out (GameSetup "Adjust" is "true"). </summary>
	public bool GetAdjust()
	{
		string text = GetResourceText("Script/GameSetup");
		if (string.IsNullOrEmpty(text))
			return false;
		JsonData data = JsonMapper.ToObject(text);
		return data.ContainsKey("Adjust") && data["Adjust"].ToString() == "true";
	}

	/// <summary> Bloom is on by default. </summary>
	public int GetShaderDefine()
	{
		return 1;
	}

	/// <summary> Two-letter country code of the device's region. </summary>
	public string GetCountryCode()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	/// <summary> The mobile operator code of the SIM; empty without one. </summary>
	public string GetSimOperator()
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject telephony = activity == null ? null : activity.Call<AndroidJavaObject>("getSystemService", "phone");
		string simOperator = telephony == null ? null : telephony.Call<string>("getSimOperator");
		return simOperator ?? string.Empty;
	}

	public void LanguageTxtAdd(ref List<string> list)
	{
		for (int i = 0; i < LANGUAGES.GetLength(0); i++)
		{
			list.Add(LANGUAGES[i, 0]);
		}
	}

	/// <summary> Selects a language by its code ("Kor") and keeps the choice. </summary>
	public void SetLanguage(string code)
	{
		for (int i = 0; i < LANGUAGES.GetLength(0); i++)
		{
			if (LANGUAGES[i, 0] == code)
			{
				Localization.language = LANGUAGES[i, 1];
				PlayerPrefs.SetString("Language", LANGUAGES[i, 1]);
				return;
			}
		}
	}

	/// <summary> Flag sprite of the current language. </summary>
	public string RefreshLanguageIcon()
	{
		for (int i = 0; i < LANGUAGES.GetLength(0); i++)
		{
			if (LANGUAGES[i, 1] == Localization.language)
			{
				return "icon_" + LANGUAGES[i, 0];
			}
		}
		return "icon_Eng";
	}

	//==============================================================
	// Network flags and chat
	//==============================================================

	public void SetNetWorking(bool on)
	{
		isNetWorking = on;
	}

	public bool GetNetWorking()
	{
		return isNetWorking;
	}

	public void SetNetworkToggle(bool on)
	{
		isNetworkToggle = on;
	}

	public bool GetNetWorkToggle()
	{
		return isNetworkToggle;
	}

	/// <summary> A chat line for the console window; the oldest goes past MAX_CHAT_LINE. </summary>
	public void AddChatString(string text)
	{
		ConsoleTextList.Add(text);
		if (ConsoleTextList.size > MAX_CHAT_LINE)
		{
			ConsoleTextList.Remove(ConsoleTextList[0]);
		}
	}
}
