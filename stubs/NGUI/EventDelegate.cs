// Stand-in for the NGUI user-interface kit: a call that a control runs (a method of the code, or a method of a
// behaviour named by its name), and the helpers that fill and run a control's list of them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
		}
		else if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			MethodInfo method = mTarget.GetType().GetMethod(mMethodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null) method.Invoke(mTarget, null);
		}
	}

	bool Same(Callback call)
	{
		return mCallback != null && mCallback.Equals(call);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}

	// Adds the call unless the list has it already.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Same(callback)) return list[i];
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	// Makes the call the only one in the list.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}
}
