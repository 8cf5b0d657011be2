/*
 * Uploads a new avatar image for the current user from a byte array. Both overloads call
 * MyProfileAvatarClear on the shared ProfileCache before handing the bytes to DeviceManager, so
 * callback callers and coroutine callers get the same clear-then-send order.
 */
using Solvevel.Exceptions;
using System;
using System.Reflection;
using UnityEngine;

namespace Solvevel.Profile
{
	[Obfuscation(Exclude = true)]
	public class UpdateMyAvatarImageResult : GcsResult
	{
		public UpdateMyAvatarImageResult () {}

		/// <summary>
		/// The result exposes a user id, display name and nickname, and it has no field that holds
		/// the uploaded image.
		/// </summary>
		public string UserId { get; internal set; }
		public string DisplayName { get; internal set; }
		public string Nickname { get; internal set; }

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("UpdateMyAvatarImageResult \n{");
			sb.Append ("UserId='").Append (UserId).Append ("'");
			sb.Append (", DisplayName='").Append (DisplayName).Append ("'");
			sb.Append (", Nickname='").Append (Nickname).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class UpdateMyAvatarImageTask : GcsTask<UpdateMyAvatarImageResult>
	{
		private UpdateMyAvatarImageTask () {}

		public static void Execute (byte[] image, Action<GcsException, UpdateMyAvatarImageResult> callback)
		{
			// The clear happens unconditionally before the send, so the cache is already emptied
			// even if the upload later fails.
			ProfileCache.SharedInstance.MyProfileAvatarClear ();
			DeviceManager.UpdateMyAvatarImage ("UpdateMyAvatarImage", GcsSdk.SharedInstance.name, callback, image);
		}

		/// <summary>
		/// This overload also clears ProfileCache before sending, so later cached reads refetch.
		/// </summary>
		public static UpdateMyAvatarImageTask Execute (MonoBehaviour mono, byte[] image)
		{
			var task = new UpdateMyAvatarImageTask ();
			ProfileCache.SharedInstance.MyProfileAvatarClear ();
			DeviceManager.UpdateMyAvatarImage ("UpdateMyAvatarImage", GcsSdk.SharedInstance.name, task, image);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
