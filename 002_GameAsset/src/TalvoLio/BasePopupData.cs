/*
 * Holds the settings for a popup window: its GUI id, title, info, error and ability texts, main
 * icon, the flags for showing the equip, sell, unequip, combine and upgrade buttons, and the
 * transform it is placed at. Each setter assigns just one field with no checks, and _ability has
 * no setter, so it is only written through the public field.
 */
#region Using directives


#endregion

namespace TalvoLio
{
	public class BasePopupData
	{
		// 창의 자료형
		public eGUISetID				_gui_id;
	 	public string					_title;
	 	public string					_info;				// 기본 정보 출력(ex ) 강화 가능수치)
	 	public string					_error;				// 실패 시 출력할 문자
	 	public string					_ability;			// 어빌리티 출력
	 	public UISprite					_mainIcon;			// 메인 아이콘
	 	public bool						_onEquipBtn;		// 장착 버튼
	 	public bool						_onSellBtn;			// 판매 버튼
	 	public bool						_onUnEquipBtn;		// 장착해제 버튼
	 	public bool						_onCombineBtn;		// 합성 버튼
	 	public bool						_onUpgradeBtn;		// 강화 버튼
	 	public UnityEngine.Transform	_transform;			// 창의 위치
	 	
	 	/// <summary>
	 	/// Starts with no GUI id, empty strings, null references and every button flag off, so a
	 	/// caller only needs to set the parts it wants to show.
	 	/// </summary>
	 	public BasePopupData()
	 	{
	 		_gui_id				= eGUISetID.None;
	 		_title				= string.Empty;
	 		_info				= string.Empty;
	 		_error   			= string.Empty;
	 		_ability 			= string.Empty;
	 		_mainIcon			= null;
	 		_onEquipBtn			= false;
	 		_onSellBtn			= false;
	 		_onUnEquipBtn		= false;
	 		_onCombineBtn		= false;
	 		_onUpgradeBtn		= false;
	 		_transform			= null;
	 	}
	 	
	 	/// <summary>
	 	/// Setters overwrite their field unconditionally, and passing null clears a string or
	 	/// reference.
	 	/// </summary>
	 	public void SetGuiID(eGUISetID gid)
	 	{
	 		_gui_id				= gid;
	 	}
	 	
	 	public void SetTitle(string strTitle)
	 	{
	 		_title				= strTitle;
	 		return;
	 	}
	 	
	 	public void SetInfo(string strInfo)
	 	{
	 		_info				= strInfo;
	 		return;
	 	}
	 	
	 	public void SetError(string strError)
	 	{
	 		_error 				= strError;
	 		return;
	 	}
	 	
	 	public void SetMainIcon(UISprite sprMainIcon)
	 	{
	 		_mainIcon			= sprMainIcon;
	 		return;
	 	}
	 	
	 	public void SetEquipBtn(bool on)
	 	{
	 		_onEquipBtn			= on;
	 		return;
	 	}
	 	
	 	public void SetSellBtn(bool on)
	 	{
	 		_onSellBtn			= on;
	 		return;
	 	}
	 	
	 	public void SetUnEquipBtn(bool on)
	 	{
	 		_onUnEquipBtn		= on;
	 		return;
	 	}
	 	
	 	public void SetCombineBtn(bool on)
	 	{
	 		_onCombineBtn 		= on;
	 		return;
	 	}
	 	
	 	public void SetUpgradeBtn(bool on)
	 	{
	 		_onUpgradeBtn 		= on;
	 		return;
	 	}
	 	
	 	public void SetTransform(UnityEngine.Transform pkTarget)
	 	{
	 		_transform 			= pkTarget;
	 		return;
	 	}
	}
}
