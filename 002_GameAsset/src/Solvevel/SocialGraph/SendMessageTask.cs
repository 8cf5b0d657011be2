/*
 * Sends invitation messages to one or more users by template code and reports the users that
 * failed. The single-request overloads wrap their argument in a one-element list and delegate to
 * the list overloads. Those reduce each request to its UserId through RequestToList before calling
 * DeviceManager. Both result types turn a string dictionary assigned to ResultSet into a
 * MessageFailed list and expose HasFailure over it. No task in this file uses MessageRequest or
 * SendMessageResult.
 */
using Solvevel.Exceptions;
using System;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

namespace Solvevel.SocialGraph
{
	/// <summary>
	/// RequestToList reads only UserId from this type, so the user id is the only value the
	/// invitation request contributes.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public class InvitationMessageRequest
	{
		public InvitationMessageRequest(string userId) {
			this.UserId = userId;
		}

		public string UserId { get; set; }
	}

	public class SendInvitationMessageResult : GcsResult
	{
		public SendInvitationMessageResult() { }

		public List<MessageFailed> FailedRequest { get; internal set; }

		public bool HasFailure
		{
			get
			{
				// This is false both when FailedRequest is null and when it is empty, so callers
				// need not null-check the list before asking.
				return this.FailedRequest != null && this.FailedRequest.Count > 0;
			}
		}

		public Dictionary<string, string> ResultSet
		{
			set
			{
				// ResultSet is write-only. Each assignment replaces FailedRequest with the output
				// of the inherited convertMessageFailCode, and the dictionary itself cannot be
				// read back.
				FailedRequest = convertMessageFailCode(value);
			}
		}

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder("SendInvitationMessageResult \n{");
			sb.Append("FailedRequest='").Append(ListToString(FailedRequest)).Append("'");
			sb.Append("}");
			return sb.ToString();
		}
	}

	public class SendInvitationMessageTask : GcsTask<SendInvitationMessageResult>
	{
		private SendInvitationMessageTask() { }

		public static void Execute(string templateCode, InvitationMessageRequest messageRequest, Action<GcsException, SendInvitationMessageResult> callback)
		{
			// Wrapping the single request lets the list overload do all the sending, so both paths
			// pass DeviceManager the same list of ids.
			List<InvitationMessageRequest> newRequest = new List<InvitationMessageRequest>()
			{
				messageRequest
			};
			Execute(templateCode, newRequest, callback);
		}

		public static void Execute(string templateCode, List<InvitationMessageRequest> messageRequest, Action<GcsException, SendInvitationMessageResult> callback)
		{
			DeviceManager.SendInvitationMessage("SendInvitationMessage", GcsSdk.SharedInstance.name, callback, templateCode, RequestToList(messageRequest));
		}

		public static SendInvitationMessageTask Execute(MonoBehaviour mono, string templateCode, InvitationMessageRequest messageRequest)
		{
			List<InvitationMessageRequest> newRequest = new List<InvitationMessageRequest>()
			{
				messageRequest
			};
			return Execute(mono, templateCode, newRequest);
		}

		public static SendInvitationMessageTask Execute(MonoBehaviour mono, string templateCode, List<InvitationMessageRequest> messageRequest)
		{
			var task = new SendInvitationMessageTask();
			DeviceManager.SendInvitationMessage("SendInvitationMessage", GcsSdk.SharedInstance.name, task, templateCode, RequestToList(messageRequest));
			task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
			return task;
		}

		private static List<string> RequestToList(List<InvitationMessageRequest> source)
		{
			var resultList = new List<string>();
			// Order and duplicates are kept, so requests for users a, b, a become a, b, a. A null
			// list or a null entry throws NullReferenceException here, before DeviceManager is
			// called.
			foreach (var request in source)
			{
				resultList.Add(request.UserId);
			}

			return resultList;
		}
	}

	[Obfuscation(Exclude = true)]
	public class MessageRequest
	{
		/// <summary>
		/// The one-argument constructor leaves the referrer, extra values and image URL null.
		/// </summary>
		public MessageRequest(string userId)
		{
			this.UserId = userId;
			this.InvokeReferrer = null;
			this.ExtraValues = null;
			this.ImageUrl = null;
		}

		public MessageRequest(string userId, string invokeReferrer, string extraValues, string imageUrl)
		{
			this.UserId = userId;
			this.InvokeReferrer = invokeReferrer;
			this.ExtraValues = extraValues;
			this.ImageUrl = imageUrl;
		}

		public string UserId { get; set; }
		public string InvokeReferrer { get; set; }
		public string ExtraValues { get; set; }
		public string ImageUrl { get; set; }
	}

	public class SendMessageResult : GcsResult
	{
		public SendMessageResult() { }

		public List<MessageFailed> FailedRequest { get; internal set; }

		public bool HasFailure
		{
			get
			{
				// Like the invitation result, this returns false for a null list and for an empty
				// list.
				return this.FailedRequest != null && this.FailedRequest.Count > 0;
			}
		}

		public Dictionary<string, string> ResultSet
		{
			set
			{
				FailedRequest = convertMessageFailCode(value);
			}
		}

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder("SendMessageResult \n{");
			sb.Append("FailedRequest='").Append(ListToString(FailedRequest)).Append("'");
			sb.Append("}");
			return sb.ToString();
		}
	}
}
