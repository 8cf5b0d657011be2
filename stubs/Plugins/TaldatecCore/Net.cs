// Stand-in for the network library's Net (TaldatecCore): posts each action over HTTP and hands the
// replies back on the frame loop: the next Update waits for the answers of the requests sent before
// it and hands them on in the order they were sent, so a run takes the same frames each time. Keeps
// the actions that got no answer for a resend, and retries an unanswered request while login retry
// is enabled. What the server pushes to the user comes with a reply and goes to the push callback
// after the reply's own handler.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using UnityEngine;
using TaldatecCore;

public class Net : MonoBehaviour
{
	private const int MaxRetryLogin = 3;

	private static readonly HttpClient client = new HttpClient();
	private static Net instance;

	private readonly List<Task<HttpPackage>> inFlight = new List<Task<HttpPackage>>();
	private readonly List<GameAction> actionList = new List<GameAction>();
	private bool enableRetryLogin = true;
	private int retryLoginCount;

	public static Net Instance
	{
		get
		{
			if (instance == null)
			{
				var obj = new GameObject("Net");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<Net>();
			}
			return instance;
		}
	}

	/// <summary>Sends an action over HTTP to NetWriter's URL (the form the account calls use).</summary>
	public void SendHttp(int actionId, ActionParam param, bool showLoading, Action<NetWriter.eNetReceiveType, GameAction> callback)
	{
		GameAction.Send(actionId, param, showLoading, callback);
	}

	public void SetEnableRetryLogin(bool enable)
	{
		enableRetryLogin = enable;
	}

	public void SetRetryLoginCount(int count)
	{
		retryLoginCount = count;
	}

	/// <summary>How many actions got no answer and wait for SendActionDataList.</summary>
	public int GetActionListCount()
	{
		return actionList.Count;
	}

	public void SendActionDataList()
	{
		var actions = new List<GameAction>(actionList);
		actionList.Clear();
		foreach (var action in actions)
			Post(action);
	}

	public void ClearActionList()
	{
		actionList.Clear();
	}

	/// <summary>The stand-in server has no socket: its pushes come with the replies over HTTP.</summary>
	public void ReconnectSocket()
	{
	}

	internal void Post(GameAction action)
	{
		var writer = action.WriteRequest();
		var package = new HttpPackage { Action = action, ContentType = NetWriter.ContentType };
		byte[] request = Codec.EncodeRequest(action, writer, NetWriter.JsonRequest);
		string mediaType = NetWriter.JsonRequest ? "application/json" : "application/octet-stream";
		// Each request waits for the one before, so the server takes them in the order they were sent.
		Task<HttpPackage> previous = inFlight.Count > 0 ? inFlight[inFlight.Count - 1] : null;
		inFlight.Add(Exchange(NetWriter.Url, request, mediaType, package, previous));
	}

	private async Task<HttpPackage> Exchange(string url, byte[] request, string mediaType, HttpPackage package, Task<HttpPackage> previous)
	{
		try
		{
			if (previous != null)
				await previous.ConfigureAwait(false);
			var content = new ByteArrayContent(request);
			content.Headers.ContentType = new MediaTypeHeaderValue(mediaType);
			using var response = await client.PostAsync(url, content).ConfigureAwait(false);
			response.EnsureSuccessStatusCode();
			package.Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
		}
		catch (Exception e)
		{
			package.Error = e.Message;
		}
		return package;
	}

	void Update()
	{
		var sent = inFlight.ToArray();
		inFlight.Clear();
		Task.WaitAll(sent);
		foreach (var exchange in sent)
			OnHttpRespond(exchange.Result);
	}

	private void OnHttpRespond(HttpPackage package)
	{
		if (package.Error != null)
		{
			Debug.Log("[Net] action " + package.Action.ActionId + " got no answer: " + package.Error);
			if (enableRetryLogin && retryLoginCount < MaxRetryLogin)
			{
				retryLoginCount++;
				Post(package.Action);
				return;
			}
			actionList.Add(package.Action);
			package.Action.NotSent();
			return;
		}

		var head = Codec.DecodeReply(package.Bytes, package.ContentType, out var body, out var pushes);
		NetWriter.UserID = head.UserId;
		NetWriter.SessionID = head.SessionId;
		package.Action.Receive(head, body);
		foreach (var push in pushes)
			OnPushCallback(push);
	}

	/// <summary>A push of the server: the action of its id decodes it and hands it to its handler.</summary>
	private void OnPushCallback(SocketPackage package)
	{
		GameAction.Create(package.ActionId).Receive(new PackageHead { ActionId = package.ActionId }, package.Reader);
	}
}
