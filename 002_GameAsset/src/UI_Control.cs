/*
 * Keeps a registry of UI panels keyed by eGUISetID, and opens or closes them by toggling their
 * GameObjects and sending named messages to their script objects. ltRegistUI holds the data of
 * every registered panel, ltOpenUI records open ids in opening order, and ltWaitUI queues ids for
 * StartWaitUI to open later. StartUI first closes open panels on the same or a higher layer, then
 * opens its target. StartUI and CloseUI both adjust scene-wide state: blur, the close button and
 * sound in House, Reward and Clan scenes, and character control in the Game scene. A panel must be
 * registered through RegistUI before any other call can find it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Control : DordeRex.Singleton<UI_Control>
{
    /// <summary>
    /// Once the registry holds more than this many panels, RegistUI evicts one closed panel.
    /// </summary>
    private const int MAX_UI_COUNT = 6;           // 최대 등록 UI 개수
    /// <summary>
    /// CloseUI turns off blur, the close button and UnuseUIOff once the open count is at or below
    /// this value. With 0, that happens only after the last open panel closes.
    /// </summary>
    private const int NOVISIBLE_UI_COUNT = 0;     // 블러/닫기 버튼을 끄는 공개 UI 개수

    List<BaseTwinUIData> ltRegistUI;        // 등록된 UI 리스트
    /// <summary>
    /// Filled lazily by GetSoundObj on first use.
    /// </summary>
    Sound_manager        script_sound;

    public UI_Control()
    {
        this.ltRegistUI = new List<BaseTwinUIData>();
        this.ltOpenUI = new List<eGUISetID>();
        this.ltWaitUI = new List<eGUISetID>();
    }

    /// <summary>
    /// An id is appended when its panel first opens and removed when it closes, so the last element
    /// is the most recently opened panel that is still open. CloseLastUI relies on this.
    /// </summary>
    public List<eGUISetID> ltOpenUI { get; private set; }       // 공개 UI 리스트(오픈 UI의 정보만 담겨있음)
    public List<eGUISetID> ltWaitUI { get; private set; }       // 미공개 포함 공개 대기중인 UI 리스트
    Sound_manager GetSoundObj()
    {
        // Looks up the object tagged "sound" on the first call only. Later calls reuse the cached
        // component.
        if (this.script_sound == null)
        {
            var tag_obj = GameObject.FindWithTag("sound");
            this.script_sound = tag_obj.GetComponent<Sound_manager>();
        }
        return this.script_sound;
    }

    /// <summary>
    /// Empties all three lists without closing, deactivating or destroying any panel. RemoveAll, by
    /// contrast, closes open panels first.
    /// </summary>
    public void ClearData()
    {
        this.ltRegistUI.Clear();
        this.ltOpenUI.Clear();
        this.ltWaitUI.Clear();        
    }

    /// <summary>
    /// UI 등록 - UI Canvas가 아닌 Agency 오브젝트의 Transform UI 가 들어간다. (UI Canvas가 아닌 UI Agency 오브젝트 Transform)
    /// </summary>
    public bool RegistUI(eGUISetID id, eTwinUI_Type uiType, eGUILayer layer, Transform transUI, Transform transScript, string onFuncName, string offFuncName)
    {
        // A new entry starts closed and inactive, with blur enabled, so StartUI will turn blur on
        // for it by default.
        var pNewUIData = new BaseTwinUIData(id);
        
        pNewUIData.Id         = id;
        pNewUIData.uiType     = uiType;
        pNewUIData.layer      = layer;
        pNewUIData.transUI    = transUI;
        pNewUIData.transScript= transScript;
        pNewUIData.onFuncName = onFuncName;
        pNewUIData.offFuncName= offFuncName;
        pNewUIData.bOpenUI    = false;
        pNewUIData.bEnableBlur= true;
        pNewUIData.bActiveUI  = false;

        transUI.gameObject.SetActive(false);            // 등록 시 해당 오브젝트를 비활성화 시킨다.        
        // Returns false when the id is already registered or transUI is null. The GameObject has
        // already been deactivated by this point, even when registration fails.
        var bResult = this.RegistUI(pNewUIData);
        return bResult;
    }

    /// <summary>
    /// UIData를 직접 세팅하여 등록한다.
    /// </summary>
    public bool RegistUI(BaseTwinUIData pNewUIData)
    {
        // Rejecting duplicate ids keeps Find's first-match lookup unambiguous.
        if (this.IsExist(pNewUIData.Id))
        {
            return false;
        }

        if (pNewUIData.transUI == null)
        {
            return false;
        }

        // New entries are appended, so list order is registration order.
        this.ltRegistUI.Add(pNewUIData);

        // 최대 생성 개수를 초과하면 가장 먼저 생성해두었던 ui를 없앤다.
        if (this.ltRegistUI.Count > MAX_UI_COUNT)
        {
            // The scan starts at index 1, so entry 0 is never evicted. The first closed entry that
            // is not Popup_Detail is destroyed and dropped. Example: with 7 entries and entry 1
            // closed, entry 1 goes and 6 remain. The just-added panel is also closed, so it is
            // evicted itself if no earlier entry qualifies. If nothing qualifies, the count stays
            // above the limit.
            for (int i = 1; i < this.ltRegistUI.Count; i++)
            {
                if (!this.ltRegistUI[i].IsOpen() && this.ltRegistUI[i].Id != eGUISetID.Popup_Detail)
                {
                    GameManager.Instance.DestroyObj(this.ltRegistUI[i].transUI.gameObject);
                    this.ltRegistUI.Remove(this.ltRegistUI[i]);
                    // Only one panel is evicted per registration, which also stops the index from
                    // running past the shortened list.
                    break;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// UI 공개 여부 파악
    /// </summary>
    public bool IsOpenUI(eGUISetID targetId)
    {
        var pTargetUIData = this.Find(targetId);
        if (pTargetUIData == null)
        {
            return false;
        }
        return pTargetUIData.IsOpen();
    }

    /// <summary>
    /// UI 블러 켜고 끄기
    /// </summary>
    public bool SetBlur(eGUISetID targetId, bool bOn)
    {
        var pTargetUIData = this.Find(targetId);
        if (pTargetUIData == null)
        {
            return false;
        }
        pTargetUIData.bEnableBlur = bOn;
        return true;
    }

    /// <summary>
    /// UI 시작 - 자신과 같거나 높은 레이어의 UI를 끄고, 자신을 킨다.
    /// 리턴이 널이 아니라면, script Transform을 반환한다. 
    /// </summary>
    public Transform StartUI(eGUISetID targetId)
    {
        var pTargetUIData = this.Find(targetId);
        if (pTargetUIData == null)
        {
            return null;
        }

        if (pTargetUIData.transUI == null)
        {
            return null;
        }

        // 현재 켜져있는 ui와 같은 ui일 때 처리
        int onlyOpenindex = GameManager.Instance.OnlyOpenUI();
        // While that value is positive, any other Main1-layer panel except Present, OptionInfo and
        // Supporter is refused. The refusal shows a toast and returns null, leaving every state
        // unchanged.
        if (onlyOpenindex > 0 && (int)targetId != onlyOpenindex && targetId != eGUISetID.Present && targetId != eGUISetID.OptionInfo && pTargetUIData.layer == eGUILayer.Main1 && targetId != eGUISetID.Supporter)
        {
            string message = Localization.Get("errorMsg_601");
            GameManager.Instance.CommonPopup(GameManager.eCommonPopupType.TOAST, message, null, null, null, null);
            return null;
        }

        // 만약 같은 레이어나 더 높은 레이어가 열려 있다면 무조건 꺼준다. (에러창 포함)
        // 기본 레이어인 None은 제외. (무시)
        if (pTargetUIData.layer > eGUILayer.None)
        {
            // Closing happens before the scene handling below, so the ltOpenUI count checked there
            // already excludes these panels. In the Game scene, each such close re-enables
            // character control before it is disabled again below. CloseUI leaves ltRegistUI
            // intact, so indexing stays valid while panels close.
            for (int i = 0; i < this.ltRegistUI.Count; i++)
            {
                var actUIData = this.ltRegistUI[i];
                if (actUIData.Id == targetId)
                {
                    continue;
                }
                if (!actUIData.IsOpen())
                {
                    continue;
                }
                // 같거나 높은 레이어를 가진 UI 는 강제로 끈다.
                if (actUIData.layer >= pTargetUIData.layer)
                {
                    this.CloseUI(actUIData.Id);
                }
            }
        }

        switch (DordeRex.Singleton<TalvoLio.SceneManager>.Instance.GetScene())
        {
            case TalvoLio.eSceneType.House:
            case TalvoLio.eSceneType.Reward:
            case TalvoLio.eSceneType.Clan:
                var uiRoot = GameObject.FindWithTag("ui");
                if (pTargetUIData.bEnableBlur)
                {
                    uiRoot.SendMessage("BlurOn", true);
                }
                // The close button and UnuseUIOff messages go out only when this is the first open
                // panel. Blur is sent on every open that has it enabled.
                if (this.ltOpenUI.Count == 0)
                {
                    uiRoot.SendMessage("ShowCloseButton", true);
                    uiRoot.SendMessage("UnuseUIOff", true);
                }
                GetSoundObj().OpenUI();
                break;

            case TalvoLio.eSceneType.Game:            
                var cha_ctrl = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
                if (cha_ctrl != null)
                {
                    // CloseUI re-enables control on any close in the Game scene, even while other
                    // panels remain open.
                    cha_ctrl.SetControlEnable(false);   // UI 가 열려있는 동안에는 케릭터 컨트롤 불가!
                }
                break;
        }

        var tweenUI = pTargetUIData.transUI.GetComponent<UIPanel>();
        if (tweenUI != null)
        {
            // Resets scale and alpha to 1 before activation and ScaleTweenUI.
            tweenUI.transform.localScale = Vector3.one;
            tweenUI.alpha = 1;
        }

        // Open bookkeeping runs only on the first open. Reopening an open panel keeps its position
        // in ltOpenUI, while activation, the on message and the tween still run on every call.
        if (!pTargetUIData.bOpenUI)
        {
            pTargetUIData.bOpenUI = true;
            if (!this.ltOpenUI.Exists((item) => { return item == pTargetUIData.Id; }))
            {
                this.ltOpenUI.Add(pTargetUIData.Id);
            }

            // A panel opened directly leaves the wait queue, so StartWaitUI will not open it
            // again.
            if (this.IsExistWaitUI(targetId))
            {
                this.RemoveWaitUI(targetId);
            }
        }

        pTargetUIData.transUI.gameObject.SetActive(true);       // 해당 오브젝트를 활성화 시킨다.

        if (pTargetUIData.transScript != null)
        {
            // bActiveUI becomes true only for panels that have a script transform.
            pTargetUIData.bActiveUI  = true;
        }
        if ((pTargetUIData.transScript != null) && (!String.IsNullOrEmpty(pTargetUIData.onFuncName)))
        {
            pTargetUIData.transScript.SendMessage(pTargetUIData.onFuncName, SendMessageOptions.DontRequireReceiver);
        }

        GameManager.Instance.ScaleTweenUI(pTargetUIData.transUI);

        // Returns null when no script transform was registered, which looks the same as a failed
        // open to the caller.
        return pTargetUIData.transScript;       // 해당 UI 를 담당하는 Script 를 넘겨준다.
    }

    /// <summary>
    /// UI 종료 - 해당 UI를 닫는다.
    /// </summary>
    public bool CloseUI(eGUISetID targetId)
    {
        var pTargetUIData = this.Find(targetId);
        if (pTargetUIData == null)
        {
            return false;
        }

        // Returns false for an unknown panel or a panel that is not open, so closing twice has no
        // further effect.
        if (!pTargetUIData.IsOpen())
        {
            return false;
        }

        pTargetUIData.bOpenUI = false;
        pTargetUIData.bActiveUI = false;
        // The id is removed before the scene checks so that the count below includes this close.
        this.ltOpenUI.Remove(targetId);

        if ((pTargetUIData.transScript != null) && (!String.IsNullOrEmpty(pTargetUIData.offFuncName)))
        {
            pTargetUIData.transScript.SendMessage(pTargetUIData.offFuncName, SendMessageOptions.DontRequireReceiver);
        }

        if (pTargetUIData.transUI != null)
        {
            pTargetUIData.transUI.gameObject.SetActive(false);
        }

        switch (DordeRex.Singleton<TalvoLio.SceneManager>.Instance.GetScene())
        {
            case TalvoLio.eSceneType.House:
            case TalvoLio.eSceneType.Reward:
            case TalvoLio.eSceneType.Clan:
                var uiRoot = GameObject.FindWithTag("ui");
                if (this.ltOpenUI.Count <= NOVISIBLE_UI_COUNT)
                {
                    uiRoot.SendMessage("BlurOn", false);
                    uiRoot.SendMessage("ShowCloseButton", false);
                    uiRoot.SendMessage("UnuseUIOff", false);
                }
                GetSoundObj().CloseUI();
                break;

            case TalvoLio.eSceneType.Game:
                var cha_ctrl = GameObject.FindWithTag("Player").GetComponent<Cha_Control>();
                if (cha_ctrl != null) {
                    cha_ctrl.SetControlEnable(true);
                }
                break;
        }
        return true;
    }

    public void CloseLayerUI(eGUILayer eLayer)
    {
        // Matches the layer exactly, unlike StartUI's same-or-higher rule. CloseUI does not shrink
        // ltRegistUI, so the index loop stays stable.
        for (int i = 0; i < this.ltRegistUI.Count; i++)
        {
            BaseTwinUIData item = this.ltRegistUI[i];
            if (item.layer != eLayer)
            {
                continue;
            }
            if (!item.IsOpen())
            {
                continue;
            }
            this.CloseUI(item.Id);
        }
    }

    public void CloseAllUI()
    {
        for (int i = 0; i < this.ltRegistUI.Count; i++)
        {
            BaseTwinUIData item = this.ltRegistUI[i];
            if (!item.IsOpen())
            {
                continue;
            }
            this.CloseUI(item.Id);
        }
    }


    public bool CloseLastUI()
    {
        if (this.ltOpenUI.Count <= 0)
        {
            return false;
        }

        // An open GachaShop takes priority over opening order: its own Back handles the request
        // and nothing is closed here.
        if (this.IsOpenUI(eGUISetID.GachaShop))
        {
            GameObject go = this.GetScriptObj(eGUISetID.GachaShop).gameObject;
            go.GetComponent<UI_GachaShop>().Back();
            return true;
        }

        // Closes the most recently opened panel that is still open, as a back action would.
        var lastIndex = this.ltOpenUI.Count - 1;
        eGUISetID itemId = this.ltOpenUI[lastIndex];
        this.CloseUI(itemId);
        return true;
    }

    /// <summary> UI를 닫고, 등록 데이터를 제거 </summary>
    public bool RemoveUI(eGUISetID targetId)
    {
        // Closes the panel if it is open, then drops its data. Unlike eviction in RegistUI, the
        // GameObject is not destroyed here.
        var pTargetUIData = this.Find(targetId);
        if (pTargetUIData == null)
        {
            return false;
        }

        if (pTargetUIData.IsOpen())
        {
            CloseUI(pTargetUIData.Id);
        }

        bool bResult = this.ltRegistUI.Remove(pTargetUIData);
        return bResult;
    }

    public void RemoveAll()
    {
        for (int i = 0; i < this.ltRegistUI.Count; i++)                     // 오픈되어있는 UI 모두 찾기
        {
            var item = this.ltRegistUI[i];
            if (item.IsOpen())                                              // 만약 열려 있다면
            {
                this.CloseUI(item.Id);                                      // UI 를 닫는다.
            }
        }

        // ltWaitUI is left untouched, so queued ids survive. Until they are registered again,
        // StartUI returns null for them.
        this.ltRegistUI.Clear();
        this.ltOpenUI.Clear();
    }

    /// <summary>
    /// ID 를 통해 해당 UI 가 생성된적이 있는지를 파악한다.
    /// </summary>
    public bool IsExist(eGUISetID id)
    {
        return !(null == this.Find(id));
    }

    /// <summary>
    /// ID를 통해 해당 UI의 정보를 돌려준다.
    /// </summary>
    public BaseTwinUIData Find(eGUISetID id)
    {
        // Returns the first entry with a matching id, or null when none is registered.
        return this.ltRegistUI.Find((item) => { return item.Id == id; });
    }

    // UI 툴팁 용도 - 3rd Upd.
    public int GetOpenUICount()
    {
        return this.ltOpenUI.Count;
    }

    /// <summary> 등록된 UI의 Canvas Transform을 가져온다. </summary>
    public Transform GetUIObj(eGUISetID id)
    {
        BaseTwinUIData foundUIData = this.Find(id);
        
        if (foundUIData == null)
        {
            return null;
        }

        return foundUIData.transUI;        
    }

    /// <summary> 등록된 UI의 Agency Script Transform을 가져온다. </summary>
    public Transform GetScriptObj(eGUISetID id)
    {
        BaseTwinUIData foundUIData = this.Find(id);

        if (foundUIData == null)
        {
            return null;
        }

        return foundUIData.transScript;        
    }

    /// <summary> UI추가 - 2016/02/03 </summary>
    public bool GetActiveUI(eGUISetID id)
    {
        BaseTwinUIData foundUIData = this.Find(id);

        if (foundUIData == null)
        {
            return false;
        }

        if (!foundUIData.IsOpen())
        {
            return false;
        }

        // True only for open panels that were opened with a script transform or marked active
        // through SetActiveUI.
        return foundUIData.bActiveUI;        
    }

    /// <summary> UI추가 - 2016/02/03 </summary>
    public bool SetActiveUI(eGUISetID id, bool bActive)
    {
        BaseTwinUIData foundUIData = this.Find(id);

        if (foundUIData == null)
        {
            return false;
        }

        if (!foundUIData.IsOpen())
        {
            return false;
        }

        if (foundUIData.transUI == null)
        {
            return false;
        }

        // Shows or hides an open panel without changing its open state. The panel stays in
        // ltOpenUI and still counts toward blur and close-button handling.
        foundUIData.bActiveUI = bActive;
        foundUIData.transUI.gameObject.SetActive(bActive);
        return true;        
    }

    /// <summary> UI추가 - 2016/02/03 </summary>
    public void SetActiveAllUI(bool bActive)
    {
        for (int i = 0; i < this.ltRegistUI.Count; i++)
        {
            BaseTwinUIData item = this.ltRegistUI[i];
            // Closed panels are skipped, because SetActiveUI returns false for them.
            this.SetActiveUI(item.Id, bActive);
        }
    }

    public bool IsExistWaitUI(eGUISetID id)
    {
        return this.ltWaitUI.Exists((gui_id) => { return gui_id == id; });
    }

    public bool AddWaitUI(eGUISetID id)
    {
        // Ids are queued at most once. A duplicate request returns false.
        if (!this.IsExistWaitUI(id))
        {
            this.ltWaitUI.Add(id);
            return true;
        }

        return false;
    }

    public bool StartWaitUI()
    {
        if (this.ltWaitUI.Count <= 0)
            return false;

        // Starts queued ids that are not already open, then empties the queue, including ids that
        // failed to open or were refused.
        for (int i = 0; i < this.ltWaitUI.Count; i++)
        {
            var guid = this.ltWaitUI[i];

            if (!this.IsOpenUI(guid))
            {
                this.StartUI(guid);
            }
        }

        this.ltWaitUI.Clear();
        return true;
    }

    private bool RemoveWaitUI(eGUISetID id)
    {
        return this.ltWaitUI.Remove(id);
    }

    // 채팅 채널 정보가 바뀌면 업데이트
    public void RefreshChattingChannel()
    {
        // Expects Chatting to be registered with a script object that carries UI_ConsoleWindow.
        var script = this.GetScriptObj(eGUISetID.Chatting);
        script.GetComponent<UI_ConsoleWindow>().RefreshChannelUI();
    }

    public void PrintMoveFailChannel()
    {
        // Does nothing when Chatting is not registered or has no script transform.
        var script = this.GetScriptObj(eGUISetID.Chatting);
        if (script != null)
        {
            script.GetComponent<UI_ConsoleWindow>().MoveFailChannel();
        }
    }
}
