/*
 * Puts a friend and that friend's knight into FriendManager, then opens the friend quest screen
 * from the House scene. It checks that the screen shows the nickname, the guild and knight levels,
 * the attack value and the help text, and that the knight's portrait is saved as a PNG.
 */
using TalvoLio;
using UnityEngine;
using Xunit;

public class UI_FriendQuestTests
{
	[Fact]
	public void FriendScreenShowsTheFriendAndTakesItsKnightsPortrait()
	{
		// A player on a new device, with saved data of its own.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "screens2-" + System.Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
		UI_Control.Instance.ClearData();
		EngineHost.LoadFirstScene("House");
		EngineHost.Run(1f);
		BaseFriendData friend = new BaseFriendData { strNickName = "Rook", guildLevel = 7, knightLevel = 12 };
		KnightPlayer friendKnight = KnightManager.Instance.GetCreatePlayer(0, 30001002);
		// UpdateStatus fills attackUI before the screen reads it, so the expected attack text
		// matches.
		friendKnight.UpdateStatus();
		FriendManager.Instance.SetSelectFriend(friend, friendKnight);

		// The house opens it when the knight reaches the friend (Cha_Control_House).
		GameObject.FindWithTag("ui").GetComponent<UI_House>().UIOn_StageFriend();
		EngineHost.Step();
		Transform set = UI_Control.Instance.GetUIObj(eGUISetID.FriendQuest);

		Assert.Equal("Rook", set.GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("7", set.GetChild(0).GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal("12", set.GetChild(1).GetChild(0).GetComponent<UILabel>().text);
		Assert.Equal(friendKnight.attackUI.ToString(), set.GetChild(2).GetComponent<UILabel>().text);
		Assert.Equal(Localization.Get("helpMe"), set.GetChild(3).GetComponent<UILabel>().text);
		// The portrait is looked for under persistentDataPath/Portrait, with the name from
		// GetCaptureImgName.
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Portrait/" + friendKnight.GetCaptureImgName() + ".png"));
	}
}
