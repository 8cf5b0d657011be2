/*
 * Opens the dispatch screen from the House scene with four new knights. It picks the second area
 * and the first knight by sending OnClick, then checks that DispatchStart sends only that knight,
 * stores explore type 2 with a time, and counts the time down.
 */
using TalvoLio;
using UnityEngine;
using Xunit;

public class UI_DispatchTests
{
	[Fact]
	public void DispatchSendsTheChosenKnightAndShowsTheTimeLeft()
	{
		// A player on a new device, with saved data of its own.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens2-" + System.Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		TestWorld.NewKnights(4);
		KnightManager knights = KnightManager.Instance;
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();

		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_Dispatch();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.Dispatch);
		UI_Dispatch dispatch = set.GetComponent<UI_Dispatch>();

		// The second area, then the first knight of the list.
		set.GetChild(0).GetChild(0).GetChild(1).SendMessage("OnClick");
		set.Find("set_knightPosess").GetChild(0).SendMessage("OnClick");
		// Picking a knight only selects it; it is not marked as entering a raid until
		// DispatchStart.
		Assert.False(knights.ltKnightPlayer[0].GetEnterRaid());
		Assert.True(set.Find("bt_stageStart").gameObject.activeSelf);

		dispatch.DispatchStart();
		Assert.True(knights.ltKnightPlayer[0].GetEnterRaid());
		Assert.False(knights.ltKnightPlayer[1].GetEnterRaid());
		// Explore type 2 matches the second area clicked above.
		Assert.Equal(2, GuildManager.Instance.GetData().GetExploreType());
		Assert.True(GuildManager.Instance.GetData().GetExploreTime() > 0);

		EngineHost.Run(1.5f);
		string left = set.Find("set_Progress/txt_time").GetComponent<UILabel>().text;
		// After 1.5 seconds the label holds DISPATCHTIME less one second, formatted by HiStdUtil.
		Assert.Contains(DordeRex.HiStdUtil.TimeFormatedPastString((int)GameManager.DISPATCHTIME - 1), left);
	}
}
