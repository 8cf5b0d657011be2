/*
 * Asks DeviceManager to rebuild the social graph with a given refresh type, either through a
 * callback or through a task whose coroutine runs on the caller's MonoBehaviour. The result type
 * has no properties.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class RebuildSocialGraphResult : GcsResult
	{
		public RebuildSocialGraphResult () {}

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("RebuildSocialGraphResult \n{");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class RebuildSocialGraphTask : GcsTask<RebuildSocialGraphResult>
	{
		private RebuildSocialGraphTask ()
		{}

		public static void Execute (Solvevel.Type.RefreshType refreshType, Action<GcsException, RebuildSocialGraphResult> callback)
		{
			// refreshType is forwarded unchanged, and this class adds no handling for any
			// particular value of it.
			DeviceManager.RebuildSocialGraph("RebuildSocialGraph", GcsSdk.SharedInstance.name, callback, refreshType);
		}

		public static RebuildSocialGraphTask Execute (MonoBehaviour mono, Solvevel.Type.RefreshType refreshType)
		{
			var task = new RebuildSocialGraphTask();
			DeviceManager.RebuildSocialGraph("RebuildSocialGraph", GcsSdk.SharedInstance.name, task, refreshType);
			// The coroutine is kept on the task's coroutine field after the request is issued.
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
