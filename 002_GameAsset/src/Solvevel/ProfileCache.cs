using System;
using System.Collections.Generic;
using Solvevel.Exceptions;
using Solvevel.Profile;

namespace Solvevel
{
	/// <summary>
	/// The profiles and avatars that callback calls fetched: the signed-in user's own, and other users' by
	/// user id (avatars by user id and image type). The callback forms of the profile calls answer from
	/// here when they can; the task forms neither read nor fill it.
	/// </summary>
	public class ProfileCache
	{
		private static ProfileCache _instance = null;

		private Dictionary<string, GetUserProfileResult> profiles = new Dictionary<string, GetUserProfileResult>();
		private Dictionary<string, GetUserAvatarImageResult> profileAvatars = new Dictionary<string, GetUserAvatarImageResult>();

		public static ProfileCache SharedInstance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ProfileCache();
				}

				return _instance;
			}
		}

		public GetMyProfileResult MyProfileCache
		{
			get;
			set;
		}

		public GetMyAvatarImageResult MyAvatarImageCache
		{
			get;
			set;
		}

		public void PutProfile(string userId, GetUserProfileResult profile)
		{
			profiles[userId] = profile;
		}

		/// <summary>
		/// key is the user id with the image type appended.
		/// </summary>
		public void PutProfileAvatar(string key, GetUserAvatarImageResult avatar)
		{
			profileAvatars[key] = avatar;
		}

		/// <summary>
		/// Forgets the own profile and avatar; a login or a change of them makes the cached ones stale.
		/// </summary>
		public void MyProfileAvatarClear()
		{
			MyProfileCache = null;
			MyAvatarImageCache = null;
		}

		/// <summary>
		/// Answers the callback with the cached own profile and returns true, or returns false when none is
		/// cached.
		/// </summary>
		public bool MyProfileCacheProcess(Action<GcsException, GetMyProfileResult> callback)
		{
			if (MyProfileCache == null)
			{
				return false;
			}

			callback(null, MyProfileCache);
			return true;
		}

		/// <summary>
		/// Same as MyProfileCacheProcess for the own avatar, whatever its size.
		/// </summary>
		public bool MyAvatarImageCacheProcess(Action<GcsException, GetMyAvatarImageResult> callback)
		{
			if (MyAvatarImageCache == null)
			{
				return false;
			}

			callback(null, MyAvatarImageCache);
			return true;
		}

		public bool UserProfileCacheProcess<T>(Action<GcsException, T> callback, string userId) where T : GcsResult
		{
			GetUserProfileResult profile;

			if (!profiles.TryGetValue(userId, out profile))
			{
				return false;
			}

			callback(null, profile as T);
			return true;
		}

		public bool UserAvatarImageCacheProcess<T>(Action<GcsException, T> callback, string userId, Type.ImageIn imageType) where T : GcsResult
		{
			GetUserAvatarImageResult avatar;

			if (!profileAvatars.TryGetValue(userId + imageType, out avatar))
			{
				return false;
			}

			callback(null, avatar as T);
			return true;
		}
	}
}
