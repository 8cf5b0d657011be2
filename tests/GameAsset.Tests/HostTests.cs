using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The host's commands as a user types them (Host.Program.Main on its input), from the logo on.
/// </summary>
public class HostTests
{
	// A new device; the program runs the lines and quits.
	static void Run(params string[] lines)
	{
		TestWorld.NewDevice("host");
		UI_Control.Instance.ClearData();
		TextReader input = Console.In;
		Console.SetIn(new StringReader(string.Join("\n", lines) + "\nquit\n"));
		try { Host.Program.Main(); }
		finally { Console.SetIn(input); }
	}

	// The house of a new player, offline, from the login screen.
	static readonly string[] House = { "wait 3", "call LogIn OfflineBtnClick", "wait 3" };

	[Fact]
	public void APressedServerButtonOfTheEightIsTheOneSaved()
	{
		Run("wait 3", "call LogIn ServerCheckForce", "press LogIn/set_server/0/bt_server(Clone)[2]", "call LogIn SetServerConfirm");

		Assert.Equal(2, PlayerPrefs.GetInt("Server"));
	}

	[Fact]
	public void ANumberReachesAnIntParameter()
	{
		Run(House[0], House[1], House[2], "call House UIOn_Guide_ClanWar 0");

		Assert.True(UI_Control.Instance.IsOpenUI(eGUISetID.Popup_Guide_ClanWar));
	}

	[Fact]
	public void ADragMovesTheHouseCamera()
	{
		Run(House[0], House[1], House[2], "drag 360 640 650 640");

		Assert.True(Camera.main.GetComponent<Camera_Main_House>().dx > 0f);
	}
}
