using UnityEngine;

using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

#if UNITY_EDITOR
using UnityEditor;
#endif



public class UnsafeSecurityPolicy : MonoBehaviour {
	public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
	{
		// 인증서 검증에 오류가 없을 때만 true를 리턴한다.
		if(policyErrors == SslPolicyErrors.None)
		{
			Debug.Log("Validation successful!");
			return true;
		}
		Debug.Log("Validation failed: " + policyErrors);
		return false;
	}
	
	public static void Instate()
	{
		// 모든 연결의 인증서를 Validator로 검증한다.
		ServicePointManager.ServerCertificateValidationCallback = Validator;
	}
}
