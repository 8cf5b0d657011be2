using System;
using System.IO;
using PrinoNia;
using TalvoLio;
using UnityEngine;

/// <summary>
/// What the test classes do alike: a new device with the host's table, the house screen on it, frames
/// run until a reply is in, a button clicked, a sign-in at the server stand-in.
/// </summary>
static class TestWorld
{
	// A player on a new device: the engine's world, saved data of its own (a folder named after the test
	// class), the host's table.
	public static void NewDevice(string name)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N")));
		EngineHost.Reset();
		Host.SceneTable.Register();
	}

	// The same player in the house scene.
	public static UI_House House(string name)
	{
		NewDevice(name);
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		return GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	// The same player signed in at the server stand-in first (the screens that ask the server).
	public static UI_House SignedInHouse(string name, string accountId)
	{
		NewDevice(name);
		GameManager.Instance.SetServer((int)Server.Global);
		SignIn(accountId);
		EngineHost.LoadFirstScene("House");
		EngineHost.Step();
		return GameObject.FindWithTag("ui").GetComponent<UI_House>();
	}

	// The player's knights are only the first count knights of the table (codes from 30001001 on).
	public static void NewKnights(int count)
	{
		KnightManager.Instance.ClearData();
		for (int i = 0; i < count; i++)
			KnightManager.Instance.CreateKnight(KnightManager.Instance.GetCreatePlayer(0, 30001001 + i));
	}

	// Runs frames until done (the network library hands replies over on the frame loop).
	public static void Pump(Func<bool> done)
	{
		for (int i = 0; i < 20 && !done(); i++)
			EngineHost.Step();
	}

	// The text of the game's toast, where a refusal or a notice shows.
	public static string Toast()
	{
		return GameObject.Find("set_toast").transform.Find("txt_msg").GetComponent<UILabel>().text;
	}

	public static void Click(Transform button)
	{
		button.gameObject.SendMessage("OnClick");
	}

	// Signs in at the account server and then the game server with a new direct account.
	public static NetLogin SignIn(string accountId)
	{
		NetLogin login = TNetPacket<NetLogin>.Instance;
		login.AccountRegistAuth((int)eLoginType.DIRECT, 0, accountId, "secret");
		Pump(() => login.gameLogined);
		return login;
	}
}
