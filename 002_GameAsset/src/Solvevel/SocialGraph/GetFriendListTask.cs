/*
 * Requests the user's friend list for a given friend type. The paged overloads forward start and
 * count to DeviceManager, and the two overloads marked Obsolete send only the type. Callback
 * overloads return nothing and report through the callback. MonoBehaviour overloads create the
 * task, pass it to DeviceManager as the receiver, and start a coroutine from its InternalRoutine
 * and InternalWaiter before returning it.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class GetFriendListResult : GcsResult
	{
		public GetFriendListResult () {}

		public Solvevel.Type.Friend Type { get; internal set; }
		/// <summary>
		/// Start, Count and Total are long while the request takes int values, so any start and
		/// count sent by the paged overloads fit in these fields.
		/// </summary>
		public long Start { get; internal set; }
		public long Count { get; internal set; }
		public long Total { get; internal set; }
		public List<User> Users { get; internal set; }

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("GetFriendListResult \n{");
			sb.Append ("Type='").Append (Type).Append ("'");
			sb.Append (", Start='").Append (Start).Append ("'");
			sb.Append (", Count='").Append (Count).Append ("'");
			sb.Append (", Total='").Append (Total).Append ("'");
			// Users is printed through the inherited ListToString helper, because List's own
			// ToString would print only the type name.
			sb.Append (", Users='").Append (ListToString(Users)).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class GetFriendListTask : GcsTask<GetFriendListResult>
	{
		private GetFriendListTask ()
		{}

		/// <summary>
		/// Obsolete makes the compiler warn at every call site of this overload, which sends no
		/// start or count.
		/// </summary>
		[Obsolete ("GetFriendListTask.Execute(Solvevel.Type.Friend type, Action<GcsException, GetFriendListResult> callback) method will be removed")]
		public static void Execute (Solvevel.Type.Friend type, Action<GcsException, GetFriendListResult> callback)
		{
			DeviceManager.GetFriendList("GetFriendList", GcsSdk.SharedInstance.name, callback, type);
		}

		public static void Execute (Solvevel.Type.Friend type,int start, int count, Action<GcsException, GetFriendListResult> callback)
		{
			DeviceManager.GetFriendList("GetFriendList", GcsSdk.SharedInstance.name, callback, type, start, count);
		}

		[Obsolete ("GetFriendListTask.Execute(MonoBehaviour mono, Solvevel.Type.Friend type) method will be removed")]
		public static GetFriendListTask Execute (MonoBehaviour mono, Solvevel.Type.Friend type)
		{
			var task = new GetFriendListTask();
			DeviceManager.GetFriendList("GetFriendList", GcsSdk.SharedInstance.name, task, type);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}

		public static GetFriendListTask Execute (MonoBehaviour mono, Solvevel.Type.Friend type,int start, int count)
		{
			var task = new GetFriendListTask();
			DeviceManager.GetFriendList("GetFriendList", GcsSdk.SharedInstance.name, task, type, start, count);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
