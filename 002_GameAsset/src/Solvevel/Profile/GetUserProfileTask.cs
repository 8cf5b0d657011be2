/*
 * Fetches a user's id, display name and nickname. The callback overload lets ProfileCache handle
 * the request first and falls back to DeviceManager when the cache call returns false. The
 * MonoBehaviour overload skips the cache, passes the task itself to DeviceManager as the receiver,
 * and stores a coroutine built from the task's InternalRoutine and InternalWaiter.
 */
using Solvevel.Exceptions;
using System;
using System.Reflection;
using UnityEngine;

namespace Solvevel.Profile
{
	[Obfuscation(Exclude = true)]
	public class GetUserProfileResult : GcsResult
	{
		public GetUserProfileResult () {}

		public string UserId { get; internal set; }
		public string DisplayName { get; internal set; }
		public string Nickname { get; internal set; }

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("GetUserProfileResult \n{");
			sb.Append ("UserId='").Append (UserId).Append ("'");
			sb.Append (", DisplayName='").Append (DisplayName).Append ("'");
			sb.Append (", Nickname='").Append (Nickname).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class GetUserProfileTask : GcsTask<GetUserProfileResult>
	{
		private GetUserProfileTask () {}

		public static void Execute (string userId, Action<GcsException, GetUserProfileResult> callback)
		{
			// The request goes through DeviceManager only on a false return; when the return is
			// true, this method does nothing further.
			if(!ProfileCache.SharedInstance.UserProfileCacheProcess<GetUserProfileResult> (callback, userId))
			{
				DeviceManager.GetUserProfile ("GetUserProfile", GcsSdk.SharedInstance.name, callback, userId);
			}
		}

		public static GetUserProfileTask Execute (MonoBehaviour mono, string userId)
		{
			var task = new GetUserProfileTask ();
			DeviceManager.GetUserProfile ("GetUserProfile", GcsSdk.SharedInstance.name, task, userId);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
