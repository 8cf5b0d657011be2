/*
 * Records a click referrer of the given type through DeviceManager. The result type has no fields,
 * so its ToString is just "LogClickReferrerResult \n{}". Both Execute overloads first call
 * ProfileCache.SharedInstance.MyProfileAvatarClear. They then issue the request with the type
 * string as the last argument, either by callback or by a task whose waiter coroutine runs on the
 * caller's MonoBehaviour.
 */
using System;
using System.Text;
using UnityEngine;
using Solvevel.Exceptions;

namespace Solvevel
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class LogClickReferrerResult : GcsResult
	{
		public LogClickReferrerResult()
		{
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("LogClickReferrerResult \n{");
			sb.Append("}");

			return sb.ToString();
		}
	}

	public class LogClickReferrerTask : GcsTask<LogClickReferrerResult>
	{
		private LogClickReferrerTask()
		{
		}
		
		public static void Execute(String type, Action<GcsException, LogClickReferrerResult> callback)
		{
			ProfileCache.SharedInstance.MyProfileAvatarClear();
			
			DeviceManager.LogClickReferrer(
				GcsSdk.MTD_LOG_CLICK_REFERRER,
				GcsSdk.SharedInstance.name,
				callback,
				type);
		}
		
		public static LogClickReferrerTask Execute(MonoBehaviour mono, String type)
		{
			ProfileCache.SharedInstance.MyProfileAvatarClear();
			
			LogClickReferrerTask task = new LogClickReferrerTask();
			
			DeviceManager.LogClickReferrer(
				GcsSdk.MTD_LOG_CLICK_REFERRER,
				GcsSdk.SharedInstance.name,
				task,
				type);
			
			task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
			
			return task;
		}
	}
}
