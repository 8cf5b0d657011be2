/*
 * Removes a user from the friend list by user id. One overload forwards a callback to
 * DeviceManager. The other passes the task as the receiver and starts a coroutine on the caller's
 * MonoBehaviour.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class RemoveFromFriendsResult : GcsResult
	{
		public RemoveFromFriendsResult () {}

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("RemoveFromFriendsResult \n{");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class RemoveFromFriendsTask : GcsTask<RemoveFromFriendsResult>
	{
		private RemoveFromFriendsTask ()
		{}

		public static void Execute (string userId, Action<GcsException, RemoveFromFriendsResult> callback)
		{
			// The user id is forwarded without any check, so a null or empty id reaches
			// DeviceManager as given.
			DeviceManager.RemoveFromFriends("RemoveFromFriends", GcsSdk.SharedInstance.name, callback, userId);
		}

		public static RemoveFromFriendsTask Execute (MonoBehaviour mono, string userId)
		{
			var task = new RemoveFromFriendsTask();
			DeviceManager.RemoveFromFriends("RemoveFromFriends", GcsSdk.SharedInstance.name, task, userId);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
