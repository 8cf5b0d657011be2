// Stand-in for the network library's ActionParam (TaldatecCore): the named values of a request,
// or the packet object that a packet request carries.
using System;
using System.Collections.Generic;

public class ActionParam
{
	private readonly Dictionary<string, object> values = new Dictionary<string, object>();
	private readonly object packet;

	public ActionParam()
	{
	}

	/// <summary>A packet request: the packet travels as the game's serializer model writes it.</summary>
	public ActionParam(object packet)
	{
		this.packet = packet;
	}

	public object this[string key]
	{
		get { return values.TryGetValue(key, out var value) ? value : null; }
		set { values[key] = value; }
	}

	public bool IsExist(string key)
	{
		return values.ContainsKey(key);
	}

	public T Get<T>(string key)
	{
		return Get(key, default(T));
	}

	/// <summary>The value under key converted to T, or defaultValue when the key is missing.</summary>
	public T Get<T>(string key, T defaultValue)
	{
		if (!values.TryGetValue(key, out var value) || value == null)
			return defaultValue;
		if (value is T typed)
			return typed;
		return (T)Convert.ChangeType(value, typeof(T));
	}

	/// <summary>The packet given to the constructor.</summary>
	public T GetValue<T>()
	{
		return (T)packet;
	}
}
