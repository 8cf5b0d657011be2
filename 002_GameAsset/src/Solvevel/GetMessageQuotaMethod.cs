/*
 * Holds message-sending quotas as three MessageQuota pairs of Max and Remain, and a task that
 * requests them. The callback overload of Execute hands the caller's delegate to DeviceManager.
 * The coroutine overload hands over a new task instead and starts its waiter on the given
 * MonoBehaviour. The reply, routed by GcsSdk.OnCompleteGetMessageQuota, then lands as Value or
 * Exception on that task.
 */
using System;
using System.Text;
using UnityEngine;
using Solvevel.Exceptions;

namespace Solvevel
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class MessageQuota
	{
		public MessageQuota()
		{
		}
		
		/// <summary>
		/// Gets the max.
		/// </summary>
		/// <value>The max.</value>
		public long Max
		{
			get;
			internal set;
		}
		
		/// <summary>
		/// Gets the remain.
		/// </summary>
		/// <value>The remain.</value>
		public long Remain
		{
			get;
			internal set;
		}
		
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("MessageQuota \n{");
			sb.Append("Max='").Append(Max).Append("'");
			sb.Append(", Remain='").Append(Remain).Append("'");
			sb.Append("}");

			return sb.ToString();
		}
	}

	public class GetMessageQuotaResult : GcsResult
	{
		public GetMessageQuotaResult()
		{
		}
		
		public MessageQuota BbmInvite
		{
			get;
			internal set;
		}
		
		public MessageQuota BbmMessage
		{
			get;
			internal set;
		}
		
		public MessageQuota BbmTimeline
		{
			get;
			internal set;
		}
		
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("GetMessageQuotaResult \n{");
			// StringBuilder.Append of a null object appends nothing, so an absent quota prints as
			// BbmInvite='' rather than failing.
			sb.Append("BbmInvite='").Append(BbmInvite).Append("'");
			sb.Append(", BbmMessage='").Append(BbmMessage).Append("'");
			sb.Append(", BbmTimeline='").Append(BbmTimeline).Append("'");
			sb.Append("}");
			
			return sb.ToString();
		}
	}

	public class GetMessageQuotaTask : GcsTask<GetMessageQuotaResult>
	{
		/// <summary>
		/// Private so that tasks are made only by Execute, which wires them to DeviceManager before
		/// returning.
		/// </summary>
		private GetMessageQuotaTask()
		{
		}
		
		public static void Execute(Action<GcsException, GetMessageQuotaResult> callback)
		{
			DeviceManager.GetMessageQuota(
				GcsSdk.MTD_GET_MESSAGE_QUOTA,
				GcsSdk.SharedInstance.name,
				callback);
		}
		
		public static GetMessageQuotaTask Execute(MonoBehaviour mono)
		{
			GetMessageQuotaTask task = new GetMessageQuotaTask();
			
			DeviceManager.GetMessageQuota(
				GcsSdk.MTD_GET_MESSAGE_QUOTA,
				GcsSdk.SharedInstance.name,
				task);
			
			task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
			
			return task;
		}
	}
}
