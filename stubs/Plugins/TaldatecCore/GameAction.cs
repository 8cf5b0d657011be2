// Stand-in for the network library's GameAction (TaldatecCore): an action is found by its id (the
// class named "Action" + id in the loaded assemblies), writes its request in SendParameter, is sent
// over HTTP to NetWriter's URL, and decodes the reply in DecodePackage; the reply reaches the
// handler on the frame loop (Net's Update), with eNetReceiveType telling success or failure.
using System;
using System.Collections.Generic;

public abstract class GameAction
{
	public enum eActionProtocolType
	{
		GMCommand = 10000,
	}

	private static readonly Dictionary<int, Type> actionTypes = new Dictionary<int, Type>();
	private static int lastMsgId;

	private readonly int actionId;
	private Action<eNetReceiveType, GameAction> handler;
	private ActionParam requestParam;
	private Action successCallback;
	private Action failCallback;

	public int ActionId
	{
		get { return actionId; }
	}

	public int MsgId { get; private set; }

	protected GameAction(int actionId, Action<eNetReceiveType, GameAction> handler)
	{
		this.actionId = actionId;
		this.handler = handler;
	}

	protected GameAction(int actionId, Action<NetWriter.eNetReceiveType, GameAction> handler)
		: this(actionId, Wrap(handler))
	{
	}

	private static Action<eNetReceiveType, GameAction> Wrap(Action<NetWriter.eNetReceiveType, GameAction> handler)
	{
		if (handler == null)
			return null;
		return (type, action) => handler((NetWriter.eNetReceiveType)type, action);
	}

	/// <summary>Writes the request fields that the caller put into actionParam.</summary>
	protected virtual void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>Reads the reply fields in the order the server wrote them.</summary>
	protected abstract void DecodePackage(NetReader reader);

	public virtual ActionResult GetResponseData()
	{
		return null;
	}

	public ActionParam GetRequestData()
	{
		return requestParam;
	}

	/// <summary>
	/// Sends action id with param. The reply goes to callback (or, when it is null, to the handler
	/// the action class names), then success or fail is called. The stand-in shows no loading
	/// indicator for showLoading.
	/// </summary>
	public static void Send(int actionId, ActionParam param, bool showLoading, Action<eNetReceiveType, GameAction> callback, Action success = null, Action fail = null)
	{
		var action = Create(actionId);
		action.requestParam = param ?? new ActionParam();
		if (callback != null)
			action.handler = callback;
		action.successCallback = success;
		action.failCallback = fail;
		action.MsgId = ++lastMsgId;
		Net.Instance.Post(action);
	}

	public static void Send(int actionId, ActionParam param, bool showLoading, Action<NetWriter.eNetReceiveType, GameAction> callback, Action success = null, Action fail = null)
	{
		Send(actionId, param, showLoading, Wrap(callback), success, fail);
	}

	internal static GameAction Create(int actionId)
	{
		Type type;
		lock (actionTypes)
		{
			if (!actionTypes.TryGetValue(actionId, out type))
			{
				string name = "Action" + actionId;
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = assembly.GetType(name);
					if (type != null && typeof(GameAction).IsAssignableFrom(type))
						break;
					type = null;
				}
				if (type == null)
					throw new InvalidOperationException("No action class " + name);
				actionTypes[actionId] = type;
			}
		}
		return (GameAction)Activator.CreateInstance(type);
	}

	/// <summary>The request as NetWriter lays it out.</summary>
	internal NetWriter WriteRequest()
	{
		var writer = new NetWriter();
		SendParameter(writer, requestParam);
		return writer;
	}

	/// <summary>Decodes the reply and hands it to the handler, then calls the success or fail callback.</summary>
	internal void Receive(PackageHead head, NetReader reader)
	{
		var type = head.Success ? eNetReceiveType.Success : eNetReceiveType.Fail;
		// A reply without a body (the server did not know the action) has nothing for the handler.
		if (reader != null)
		{
			DecodePackage(reader);
			if (handler != null)
				handler(type, this);
		}
		if (type == eNetReceiveType.Success)
			successCallback?.Invoke();
		else
			failCallback?.Invoke();
	}

	/// <summary>The request got no answer: only the fail callback hears of it.</summary>
	internal void NotSent()
	{
		failCallback?.Invoke();
	}
}
