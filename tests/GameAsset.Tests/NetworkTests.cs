using System;
using GameServer;
using PacketModel;
using UnityEngine;
using Xunit;

/// <summary>
/// Requests go through the network library (GameAction, NetWriter, NetReader) to the stand-in
/// server, started here on a free loopback port. The game's handler files are not in the build
/// yet, so the actions here are sent with a callback of the test's own, and the action classes
/// below decode the replies in the layout of the game's Action2007, Action1101 and Action1151.
/// </summary>
public class NetworkTests : IDisposable
{
	readonly StandInServer server;
	readonly string url;

	public NetworkTests()
	{
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port;
		server = new StandInServer(port);
		server.Start();
		EngineHost.Reset();
	}

	public void Dispose()
	{
		server.Dispose();
		EngineHost.Reset();
	}

	static T Reply<T>(Func<T> received) where T : class
	{
		for (int i = 0; i < 10 && received() == null; i++)
			EngineHost.Step();
		return received();
	}

	void SignIn(string accountId)
	{
		NetWriter.SetUrl(url + "/account", NetWriter.ResponseContentType.Json, true);
		var account = new ActionParam();
		account["accountID"] = accountId;
		account["AccountPwd"] = "secret";
		GameAction signIn = null;
		GameAction.Send((int)eCommand.REQ_ACCOUNT_REGIST_AUTH, account, true, (eNetReceiveType type, GameAction action) => signIn = action);
		Reply(() => signIn);

		NetWriter.SetUrl(url + "/game");
		GameAction login = null;
		GameAction.Send((int)eCommand.REQ_GAME_LOGIN, new ActionParam(), false, (eNetReceiveType type, GameAction action) => login = action);
		Reply(() => login);
	}

	[Fact]
	public void LoginGivesTheSessionUserOfTheAccountSignIn()
	{
		SignIn("net_login");

		Assert.True(NetWriter.UserID > 0);
		Assert.False(string.IsNullOrEmpty(NetWriter.SessionID));
	}

	[Fact]
	public void SavedPacketComesBackInTheLoadedList()
	{
		SignIn("net_gamedata");
		var packet = new CUserDataPacket();
		packet._saveType = (int)GameData.eSaveType.SaveSingle;
		packet.dataList.Add(new CUserGameData { Code = 7, Key = "net_entry", Value = "saved value" });
		GameAction saved = null;
		GameAction.Send((int)eNetSendType.REQ_SAVE_GAME_DATA, new ActionParam(packet), true, (eNetReceiveType type, GameAction action) => saved = action);
		Reply(() => saved);

		var load = new ActionParam();
		load["GameDataCode"] = 7;
		GameAction loaded = null;
		GameAction.Send((int)eNetSendType.REQ_LOAD_GAME_DATA, load, false, (eNetReceiveType type, GameAction action) => loaded = action);
		ActionResult[] entries = (ActionResult[])Reply(() => loaded).GetResponseData()["Children_1"];

		Assert.Single(entries);
		Assert.Equal("net_entry", entries[0]["Key"]);
		Assert.Equal("saved value", entries[0]["Value"]);
	}

	[Fact]
	public void ARequestWithoutLoginReachesItsHandlerAsAFailure()
	{
		NetWriter.SetUrl(url + "/game");
		NetWriter.SessionID = null;
		eNetReceiveType? received = null;
		GameAction.Send((int)eNetSendType.REQ_LOAD_GAME_DATA, new ActionParam(), false, (eNetReceiveType type, GameAction action) => received = type);
		for (int i = 0; i < 10 && received == null; i++)
			EngineHost.Step();

		Assert.Equal(eNetReceiveType.Fail, received);
	}
}

/// <summary>The reply layout of the game's Action2007 (game data list).</summary>
public class Action2007 : GameAction
{
	private ActionResult actionResult = null;

	public Action2007() : base(2007, (Action<eNetReceiveType, GameAction>)null) { }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("GameDataCode", actionParam.Get<int>("GameDataCode"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["resultCode"] = reader.getInt();
		actionResult["gameDataCode"] = reader.getInt();
		var list = new ActionResult[reader.getInt()];
		for (int i = 0; i < list.Length; ++i)
		{
			var result = new ActionResult();
			reader.recordBegin();
			result["Code"] = reader.getInt();
			result["Key"] = reader.readString();
			result["Value"] = reader.readString();
			reader.recordEnd();
			list[i] = result;
		}
		actionResult["Children_1"] = list;
	}

	public override ActionResult GetResponseData() { return actionResult; }
}

/// <summary>The layout of the game's Action4007 (save game data): the request is the packet.</summary>
public class Action4007 : GameAction
{
	private ActionResult actionResult = null;

	public Action4007() : base(4007, (Action<eNetReceiveType, GameAction>)null) { }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writePacket("Packet", actionParam.GetValue<CUserDataPacket>());
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["resultCode"] = reader.getInt();
	}

	public override ActionResult GetResponseData() { return actionResult; }
}

/// <summary>The layout of the game's Action1101 (account sign-in, JSON).</summary>
public class Action1101 : GameAction
{
	private ActionResult actionResult = null;

	public Action1101() : base(1101, (Action<eNetReceiveType, GameAction>)null) { }

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("LoginType", actionParam.Get<int>("LoginType"));
		writer.writeInt32("AccountType", actionParam.Get<int>("AccountType"));
		writer.writeString("accountID", actionParam.Get<string>("accountID"));
		writer.writeString("AccountPwd", actionParam.Get<string>("AccountPwd"));
		writer.writeString("deviceID", actionParam.Get<string>("deviceID"));
		writer.writeString("MarketName", actionParam.Get<string>("MarketName"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ResultCode"] = reader.getInt();
		actionResult["AccountId"] = reader.readString();
		actionResult["DeviceId"] = reader.readString();
		actionResult["EvvafenId"] = reader.getInt();
		actionResult["NickName"] = reader.readString();
		actionResult["LoginToken"] = reader.readString();
		actionResult["GameToken"] = reader.readString();
		actionResult["GameServerUrl"] = reader.readString();
	}

	public override ActionResult GetResponseData() { return actionResult; }
}

/// <summary>The layout of the game's Action1151 (game server login).</summary>
public class Action1151 : GameAction
{
	private ActionResult actionResult = null;

	public Action1151() : base(1151, (Action<eNetReceiveType, GameAction>)null) { }

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["resultCode"] = reader.getInt();
		actionResult["GmLevel"] = reader.getInt();
	}

	public override ActionResult GetResponseData() { return actionResult; }
}
