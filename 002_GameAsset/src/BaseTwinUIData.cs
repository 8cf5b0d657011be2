/*
 * Holds the bookkeeping for one UI set id: the instantiated UI and script transforms, the layer,
 * the names of the open and close functions, and the open, blur and active flags. The constructor
 * sets defaults: a Scale type UI with no instance and no layer, closed and inactive, with blur
 * enabled.
 */
using DordeRex;
using UnityEngine;

public class BaseTwinUIData {
    public eGUISetID    Id;
    
    public eTwinUI_Type uiType;
    public Transform    transUI;        // Instance UI GameObject
    public Transform    transScript;    // Instance Script Transform.

    public eGUILayer    layer;          // UI Layer
    public string       onFuncName;     // Open Function.
    public string       offFuncName;    // Close Function.

    public bool         bOpenUI;
    public bool         bEnableBlur;
    public bool         bActiveUI;      // 현재 실제로 사용중인지에 대한 정보

    public BaseTwinUIData( eGUISetID ui_id )
    {
        Id = ui_id;
    
        uiType = eTwinUI_Type.Scale;
        transUI = null;
        transScript = null;

        layer = eGUILayer.None;
        onFuncName = string.Empty;
        offFuncName = string.Empty;

        bOpenUI = false;
        // Blur is the only flag that starts true; the open and active flags start false.
        bEnableBlur = true;
        bActiveUI = false;
    }

    public bool IsOpen()
    {
        return bOpenUI;
    }

    public bool IsActive()
    {
        return bActiveUI;
    }
}
