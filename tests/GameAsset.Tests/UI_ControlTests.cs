/*
 * Registers bare GameObjects with UI_Control and checks its list of open screens. Opening a screen
 * closes the open ones of its layer or above, CloseLastUI closes the newest, and a seventh
 * registration destroys one closed screen.
 */
using UnityEngine;
using Xunit;

public class UI_ControlTests
{
	/// <summary>
	/// One transform fills both roles RegistUI takes, named after the id, so a test can compare it
	/// with what StartUI returns.
	/// </summary>
	static Transform Regist(eGUISetID id, eGUILayer layer)
	{
		Transform ui = new GameObject(id.ToString()).transform;
		UI_Control.Instance.RegistUI(id, eTwinUI_Type.Scale, layer, ui, ui, "OnStartUI", "OnCloseUI");
		return ui;
	}

	[Fact]
	public void OpeningAScreenClosesThoseOfItsLayerAndAboveAndBackClosesTheLast()
	{
		EngineHost.Reset();
		UI_Control.Instance.ClearData();
		TalvoLio.SceneManager.Instance.SetScene(TalvoLio.eSceneType.None);
		Transform shop = Regist(eGUISetID.Shop, eGUILayer.Main1);
		Transform clan = Regist(eGUISetID.Clan, eGUILayer.Main1);
		Transform teamSet = Regist(eGUISetID.TeamSet, eGUILayer.Sub1);
		// Registering alone leaves a screen inactive until StartUI.
		Assert.False(shop.gameObject.activeSelf);

		Assert.Same(shop, UI_Control.Instance.StartUI(eGUISetID.Shop));
		UI_Control.Instance.StartUI(eGUISetID.TeamSet);
		// A popup over a screen leaves the screen open.
		Assert.Equal(new[] { eGUISetID.Shop, eGUISetID.TeamSet }, UI_Control.Instance.ltOpenUI);
		Assert.True(shop.gameObject.activeSelf);

		// Another main screen closes the open main screen and the popup above it.
		UI_Control.Instance.StartUI(eGUISetID.Clan);
		Assert.Equal(new[] { eGUISetID.Clan }, UI_Control.Instance.ltOpenUI);
		Assert.False(shop.gameObject.activeSelf);
		Assert.False(teamSet.gameObject.activeSelf);
		Assert.True(clan.gameObject.activeSelf);

		UI_Control.Instance.StartUI(eGUISetID.TeamSet);
		// CloseLastUI returns true while it closes something and false once the list is empty, as
		// the third call shows.
		Assert.True(UI_Control.Instance.CloseLastUI());
		Assert.False(UI_Control.Instance.IsOpenUI(eGUISetID.TeamSet));
		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.Clan));
		Assert.True(UI_Control.Instance.CloseLastUI());
		Assert.False(UI_Control.Instance.CloseLastUI());
	}

	[Fact]
	public void ASeventhScreenDestroysTheFirstClosedOneAfterTheOldest()
	{
		EngineHost.Reset();
		UI_Control.Instance.ClearData();
		TalvoLio.SceneManager.Instance.SetScene(TalvoLio.eSceneType.None);
		Regist(eGUISetID.Shop, eGUILayer.Main1);
		Transform clan = Regist(eGUISetID.Clan, eGUILayer.Main1);
		Regist(eGUISetID.Book, eGUILayer.Main1);
		Regist(eGUISetID.World, eGUILayer.Main1);
		Regist(eGUISetID.Present, eGUILayer.Main1);
		Regist(eGUISetID.TeamSet, eGUILayer.Sub1);
		UI_Control.Instance.StartUI(eGUISetID.Clan);

		// This is the seventh registration. Shop, the oldest, stays though closed, and Clan stays
		// because it is open. Book, the next closed one, is gone once a frame has run.
		Regist(eGUISetID.Master, eGUILayer.Main1);
		EngineHost.Step();

		Assert.True(UI_Control.Instance.IsExist(eGUISetID.Shop));
		Assert.True(UI_Control.Instance.IsExist(eGUISetID.Clan));
		Assert.False(UI_Control.Instance.IsExist(eGUISetID.Book));
		Assert.True(UI_Control.Instance.IsExist(eGUISetID.Master));
	}
}
