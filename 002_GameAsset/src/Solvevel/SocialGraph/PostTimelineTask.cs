/*
 * Posts a text message under the PostTimeline operation, either through a callback or through a
 * task awaited by a coroutine on the caller's MonoBehaviour. The result exposes a single IsFailed
 * flag.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;

namespace Solvevel.SocialGraph
{
	[Obfuscation(Exclude = true)]
	public class PostTimelineResult : GcsResult
	{
		public PostTimelineResult () {}

		/// <summary>
		/// IsFailed belongs to the result itself and is separate from the GcsException that the
		/// callback receives.
		/// </summary>
		public bool IsFailed { get; internal set; }

		public override string ToString ()
		{
			var sb = new System.Text.StringBuilder ("PostTimelineResult \n{");
			sb.Append ("IsFailed='").Append (IsFailed).Append ("'");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class PostTimelineTask : GcsTask<PostTimelineResult>
	{
		private PostTimelineTask ()
		{}
	
		public static void Execute (string message, Action<GcsException, PostTimelineResult> callback)
		{
			DeviceManager.PostTimeline ("PostTimeline", GcsSdk.SharedInstance.name, callback, message);
		}

		public static PostTimelineTask Execute (MonoBehaviour mono, string message)
		{
			var task = new PostTimelineTask ();
			// The task is given to DeviceManager as the receiver before its coroutine is started
			// and stored.
			DeviceManager.PostTimeline ("PostTimeline", GcsSdk.SharedInstance.name, task, message);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
