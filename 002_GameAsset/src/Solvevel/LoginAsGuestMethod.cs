/*
 * Requests a guest session and returns its user id, session key and guest flag. Each Execute
 * overload clears the profile cache through MyProfileAvatarClear before sending the request, so
 * the clear happens even if the request later fails. The reply comes back through
 * GcsSdk.OnCompleteLoginAsGuest and ProcessCallback to the callback or the task.
 */
using System;
using System.Text;
using UnityEngine;
using Solvevel.Exceptions;

namespace Solvevel
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class LoginAsGuestResult : GcsResult
	{
		public LoginAsGuestResult()
		{
		}

		/// <summary>
		/// Gets the user identifier.
		/// </summary>
		public String UserId
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the session key.
		/// </summary>
		public String SessionKey
		{
			get;
			internal set;
		}

		/// <summary>
		/// Indicates whether the user account is guest or not.
		/// </summary>
		public bool IsGuest
		{
			get;
			internal set;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("LoginAsGuestResult \n{");
			sb.Append("UserId='").Append(UserId).Append("'");
			sb.Append(", SessionKey='").Append(SessionKey).Append("'");
			sb.Append(", IsGuest='").Append(IsGuest).Append("'");
			sb.Append("}");

			return sb.ToString();
		}
	}

	public class LoginAsGuestTask : GcsTask<LoginAsGuestResult>
	{
		private LoginAsGuestTask()
		{
		}

		public static void Execute(Action<GcsException, LoginAsGuestResult> callback)
		{
			ProfileCache.SharedInstance.MyProfileAvatarClear();

			DeviceManager.LoginAsGuest(
				GcsSdk.MTD_LOGIN_AS_GUEST,
				GcsSdk.SharedInstance.name,
				callback);
		}
		
		public static LoginAsGuestTask Execute(MonoBehaviour mono)
		{
			ProfileCache.SharedInstance.MyProfileAvatarClear();

			LoginAsGuestTask task = new LoginAsGuestTask();
			
			DeviceManager.LoginAsGuest(
				GcsSdk.MTD_LOGIN_AS_GUEST,
				GcsSdk.SharedInstance.name,
				task);
			
			// The returned task's coroutine is already started, and its handle is kept in
			// task.coroutine. The routine stops if the caller's MonoBehaviour is destroyed.
			task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
			
			return task;
		}
	}
}
