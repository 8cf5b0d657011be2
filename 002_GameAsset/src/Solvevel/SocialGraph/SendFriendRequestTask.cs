/*
 * Sends a friend request to the user with the given id. The call goes through DeviceManager with
 * either a callback or a task that a coroutine on the caller's MonoBehaviour waits on. The result
 * has no properties.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class SendFriendRequestResult : GcsResult
	{
		public SendFriendRequestResult () {}

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("SendFriendRequestResult \n{");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class SendFriendRequestTask : GcsTask<SendFriendRequestResult>
	{
		private SendFriendRequestTask ()
		{}

		public static void Execute (string userId, Action<GcsException, SendFriendRequestResult> callback)
		{
			// userId is passed through unchanged, with no null or empty check here.
			DeviceManager.SendFriendRequest ("SendFriendRequest", GcsSdk.SharedInstance.name, callback, userId);
		}

		public static SendFriendRequestTask Execute (MonoBehaviour mono, string userId)
		{
			var task = new SendFriendRequestTask();
			DeviceManager.SendFriendRequest ("SendFriendRequest", GcsSdk.SharedInstance.name, task, userId);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
