/*
 * Changes the current user's nickname. Each overload first calls MyProfileAvatarClear on the
 * shared ProfileCache and then passes the nickname to DeviceManager. The MonoBehaviour overload
 * also returns the task, with a coroutine running on the caller's behaviour that is built from the
 * task's InternalRoutine and InternalWaiter.
 */
using Solvevel.Exceptions;
using System;
using System.Reflection;
using UnityEngine;

namespace Solvevel.Profile
{
	[Obfuscation(Exclude = true)]
	public class UpdateMyProfileResult : GcsResult
	{
		public UpdateMyProfileResult () {}

		/// <summary>
		/// These properties have internal setters, so only code inside this assembly can assign
		/// them and callers can only read them.
		/// </summary>
		public string UserId { get; internal set; }
		public string DisplayName { get; internal set; }
		public string Nickname { get; internal set; }

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("UpdateMyProfileResult \n{");
			sb.Append ("UserId='").Append (UserId).Append ("'");
			sb.Append (", DisplayName='").Append (DisplayName).Append ("'");
			sb.Append (", Nickname='").Append (Nickname).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class UpdateMyProfileTask : GcsTask<UpdateMyProfileResult>
	{
		private UpdateMyProfileTask () {}

		public static void Execute (string nickname, Action<GcsException, UpdateMyProfileResult> callback)
		{
			// The clear does not depend on the outcome of the request, so a failed nickname update
			// still leaves the cache emptied.
			ProfileCache.SharedInstance.MyProfileAvatarClear ();
			DeviceManager.UpdateMyProfile ("UpdateMyProfile", GcsSdk.SharedInstance.name, callback, nickname);
		}

		/// <summary>
		/// The cache is cleared before the request, as in the callback overload, so cached own
		/// data does not outlast the nickname change.
		/// </summary>
		public static UpdateMyProfileTask Execute (MonoBehaviour mono, string nickname)
		{
			var task = new UpdateMyProfileTask ();
			ProfileCache.SharedInstance.MyProfileAvatarClear ();
			DeviceManager.UpdateMyProfile ("UpdateMyProfile", GcsSdk.SharedInstance.name, task, nickname);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
