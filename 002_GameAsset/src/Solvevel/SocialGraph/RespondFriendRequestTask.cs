/*
 * Answers a friend request from the given user with an accept flag. The call is forwarded to
 * DeviceManager either with a callback or with a task whose coroutine runs on the caller's
 * MonoBehaviour. The result carries no data.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class RespondFriendRequestResult : GcsResult
	{
		public RespondFriendRequestResult () {}

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("RespondFriendRequestResult \n{");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class RespondFriendRequestTask : GcsTask<RespondFriendRequestResult>
	{
		private RespondFriendRequestTask ()
		{}

		public static void Execute (string userId, bool accept, Action<GcsException, RespondFriendRequestResult> callback)
		{
			// The accept flag is forwarded unchanged beside the user id, and this class adds no
			// logic for either value.
			DeviceManager.RespondFriendRequest ("RespondFriendRequest", GcsSdk.SharedInstance.name, callback, userId, accept);
		}

		public static RespondFriendRequestTask Execute (MonoBehaviour mono, string userId, bool accept)
		{
			var task = new RespondFriendRequestTask();
			DeviceManager.RespondFriendRequest ("RespondFriendRequest", GcsSdk.SharedInstance.name, task, userId, accept);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
