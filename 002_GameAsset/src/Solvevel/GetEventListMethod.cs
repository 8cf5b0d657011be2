/*
 * Result type carrying the list of event names, and a task that requests it through DeviceManager
 * by callback or by coroutine. GcsSdk.OnCompleteGetEventList routes the reply through
 * ProcessCallback<GetEventListResult> to whichever of the two was used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Solvevel.Exceptions;

namespace Solvevel
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class GetEventListResult : GcsResult
	{
		public GetEventListResult()
		{
		}

		public List<String> Events
		{
			get;
			internal set;
		}
		
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("GetEventListResult \n{");
			// ListToString renders a null Events as "null" and adds a comma after each name.
			sb.Append("Events='").Append(ListToString<String>(Events)).Append("'");
			sb.Append("}");

			return sb.ToString();
		}
	}

	public class GetEventListTask : GcsTask<GetEventListResult>
	{
		private GetEventListTask()
		{
		}

		public static void Execute(Action<GcsException, GetEventListResult> callback)
		{
			DeviceManager.GetEventList(
				GcsSdk.MTD_GET_EVENT_LIST,
				GcsSdk.SharedInstance.name,
				callback);
		}
		
		public static GetEventListTask Execute(MonoBehaviour mono)
		{
			GetEventListTask task = new GetEventListTask();

			DeviceManager.GetEventList(
				GcsSdk.MTD_GET_EVENT_LIST,
				GcsSdk.SharedInstance.name,
				task);
			
			task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
			
			return task;
		}
	}
}
