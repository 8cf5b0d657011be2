/*
 * Result type for the terms-of-use and privacy-policy URLs, plus a task that requests them. Both
 * Execute overloads pass the method name and the name of the shared GcsSdk object. That object's
 * OnCompleteGetAgreementUrls handler hands the reply to ProcessCallback, which either invokes the
 * callback or sets Value or Exception on the task.
 */
using System;
using System.Text;
using UnityEngine;
using Solvevel.Exceptions;

namespace Solvevel
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class GetAgreementUrlsResult : GcsResult
	{
		public GetAgreementUrlsResult()
		{
		}

		public string TermsOfUseUrl
		{
			get;
			internal set;
		}
		
		public string PrivacyPolicyUrl
		{
			get;
			internal set;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("GetAgreementUrlsResult \n{");
			sb.Append("TermsOfUseUrl='").Append(TermsOfUseUrl).Append("'");
			sb.Append(", PrivacyPolicyUrl='").Append(PrivacyPolicyUrl).Append("'");
			sb.Append("}");

			return sb.ToString();
		}
	}

	public class GetAgreementUrlsTask : GcsTask<GetAgreementUrlsResult>
	{
		private GetAgreementUrlsTask()
		{
		}

		public static void Execute(Action<GcsException, GetAgreementUrlsResult> callback)
		{
			DeviceManager.GetAgreementUrls(
				GcsSdk.MTD_GET_AGREEMENT_URLS,
				GcsSdk.SharedInstance.name,
				callback);
		}
		
		public static GetAgreementUrlsTask Execute(MonoBehaviour mono)
		{
			GetAgreementUrlsTask task = new GetAgreementUrlsTask();

			DeviceManager.GetAgreementUrls(
				GcsSdk.MTD_GET_AGREEMENT_URLS,
				GcsSdk.SharedInstance.name,
				task);
			
			// The task is handed to DeviceManager first. Its waiter coroutine then runs on the
			// caller's MonoBehaviour and stops with it.
			task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
			
			return task;
		}
	}
}
