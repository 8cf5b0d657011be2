/*
 * Asks DeviceManager to show a web view chosen by a type string and an id. The result carries no
 * data of its own. The callback overload only forwards the call, and the other overload passes the
 * task as the receiver and starts a coroutine that waits on it.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;

namespace Solvevel
{
	[Obfuscation(Exclude = true)]
	public class ShowGcsWebViewResult : GcsResult
	{
		public ShowGcsWebViewResult () {}

		public override string ToString ()
		{
			// The result has no properties, so this always yields the class name followed by an
			// empty pair of braces.
			var sb = new System.Text.StringBuilder ("ShowGcsWebViewResult \n{");
			sb.Append ("}");
			return sb.ToString ();
		}
	}

	public class ShowGcsWebViewTask : GcsTask<ShowGcsWebViewResult>
	{
		private ShowGcsWebViewTask ()
		{}
	
		public static void Execute (string type, string id, Action<GcsException, ShowGcsWebViewResult> callback)
		{
			DeviceManager.ShowGcsWebView ("ShowGcsWebView", GcsSdk.SharedInstance.name, callback, type, id);
		}

		public static ShowGcsWebViewTask Execute (MonoBehaviour mono, string type, string id)
		{
			var task = new ShowGcsWebViewTask ();
			DeviceManager.ShowGcsWebView ("ShowGcsWebView", GcsSdk.SharedInstance.name, task, type, id);
			task.coroutine = mono.StartCoroutine (task.InternalRoutine(task.InternalWaiter()));
			return task;
		}
	}
}
