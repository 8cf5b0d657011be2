/*
 * Requests the list of friend requests for a given request type. This file has the same overload
 * layout as the friend list: paged overloads forward start and count, and the Obsolete ones send
 * only the type. The callback forms hand the callback to DeviceManager. The MonoBehaviour forms
 * hand over the task itself and run a coroutine from its InternalRoutine and InternalWaiter on the
 * caller's behaviour.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class GetFriendRequestListResult : GcsResult
	{
		public GetFriendRequestListResult () {}

		/// <summary>
		/// Type uses the FriendRequest enum instead of the Friend enum used by GetFriendListResult,
		/// so the two results cannot be swapped for each other by type.
		/// </summary>
		public Solvevel.Type.FriendRequest Type { get; internal set; }
		public long Start { get; internal set; }
		public long Count { get; internal set; }
		public long Total { get; internal set; }
		public List<User> Users { get; internal set; }

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("GetFriendRequestListResult \n{");
			sb.Append ("Type='").Append (Type).Append ("'");
			sb.Append (", Start='").Append (Start).Append ("'");
			sb.Append (", Count='").Append (Count).Append ("'");
			sb.Append (", Total='").Append (Total).Append ("'");
			// ListToString renders each user, where a plain List ToString would show only the
			// generic type name.
			sb.Append (", Users='").Append (ListToString(Users)).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class GetFriendRequestListTask : GcsTask<GetFriendRequestListResult>
	{
		private GetFriendRequestListTask ()
		{}

		/// <summary>
		/// Marked Obsolete, so every call to this unpaged overload raises a compiler warning.
		/// </summary>
		[Obsolete ("GetFriendRequestListTask.Execute(Solvevel.Type.FriendRequest type, Action<GcsException, GetFriendRequestListResult> callback) method will be removed")]
		public static void Execute (Solvevel.Type.FriendRequest type, Action<GcsException, GetFriendRequestListResult> callback)
		{
			DeviceManager.GetFriendRequestList("GetFriendRequestList", GcsSdk.SharedInstance.name, callback, type);
		}

		/// <summary>
		/// start and count are forwarded as given. Nothing here checks their range, so zero or
		/// negative values reach DeviceManager unchanged.
		/// </summary>
		public static void Execute (Solvevel.Type.FriendRequest type, int start, int count, Action<GcsException, GetFriendRequestListResult> callback)
		{
			DeviceManager.GetFriendRequestList("GetFriendRequestList", GcsSdk.SharedInstance.name, callback, type, start, count);
		}

		[Obsolete ("GetFriendRequestListTask.Execute(MonoBehaviour mono, Solvevel.Type.FriendRequest type) method will be removed")]
		public static GetFriendRequestListTask Execute (MonoBehaviour mono, Solvevel.Type.FriendRequest type)
		{
			var task = new GetFriendRequestListTask();
			DeviceManager.GetFriendRequestList("GetFriendRequestList", GcsSdk.SharedInstance.name, task, type);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}

		public static GetFriendRequestListTask Execute (MonoBehaviour mono, Solvevel.Type.FriendRequest type,int start, int count)
		{
			var task = new GetFriendRequestListTask();
			DeviceManager.GetFriendRequestList("GetFriendRequestList", GcsSdk.SharedInstance.name, task, type, start, count);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
