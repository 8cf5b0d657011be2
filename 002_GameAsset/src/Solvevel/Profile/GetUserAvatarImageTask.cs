/*
 * Fetches a user's avatar image as raw bytes, either through a callback or through a task that a
 * coroutine waits on. The callback path offers the request to ProfileCache first and sends it
 * through DeviceManager only when that call returns false. The MonoBehaviour path never consults
 * the cache and always sends the request.
 */
using Solvevel.Exceptions;
using System;
using System.Reflection;
using UnityEngine;

namespace Solvevel.Profile
{
	[Obfuscation(Exclude = true)]
	public class GetUserAvatarImageResult : GcsResult
	{
		public GetUserAvatarImageResult () {}

		public string UserId { get; internal set; }
		public Solvevel.Type.ImageOut ImageType { get; internal set; }
		public string Format { get; internal set; }
		public byte[] AvatarImage { get; internal set; }

		public override string ToString ()
		{
			// AvatarImage is shown by its length instead of its bytes, so a 2048-byte image prints
			// as length[2048] and a missing one prints as null.
			string avatarImageStr = string.Empty;
			if(AvatarImage != null)
			{
				avatarImageStr = "length[" + AvatarImage.Length + "]";
			}
			else
			{
				avatarImageStr = "null";
			}

			var sb = new System.Text.StringBuilder ("GetUserAvatarImageResult \n{");
			sb.Append ("UserId='").Append (UserId).Append ("'");
			sb.Append (", ImageType='").Append (ImageType).Append ("'");
			sb.Append (", Format='").Append (Format).Append ("'");
			sb.Append (", AvatarImage='").Append (avatarImageStr).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class GetUserAvatarImageTask : GcsTask<GetUserAvatarImageResult>
	{
		private GetUserAvatarImageTask () {}

		public static void Execute (string userId, Solvevel.Type.ImageIn imageType, Action<GcsException, GetUserAvatarImageResult> callback)
		{
			// A false return means the cache did not take the request, so it has to go out through
			// DeviceManager.
			if(!ProfileCache.SharedInstance.UserAvatarImageCacheProcess<GetUserAvatarImageResult> (callback, userId, imageType))
			{
				DeviceManager.GetUserAvatarImage ("GetUserAvatarImage", GcsSdk.SharedInstance.name, callback, userId, imageType);
			}
		}

		public static GetUserAvatarImageTask Execute (MonoBehaviour mono, string userId, Solvevel.Type.ImageIn imageType)
		{
			var task = new GetUserAvatarImageTask ();
			DeviceManager.GetUserAvatarImage ("GetUserAvatarImage", GcsSdk.SharedInstance.name, task, userId, imageType);
			// The request is issued before the coroutine starts. The coroutine runs on the
			// caller's MonoBehaviour, so it stops if that behaviour is destroyed or its GameObject
			// is deactivated.
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
