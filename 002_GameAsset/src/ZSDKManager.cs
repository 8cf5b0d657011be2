using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Wrapper of the publisher's account SDK used on the China servers. Account pages and feedback go
/// to the SDK's native side through the engine's Java bridge; the share-link request and its
/// signature are done here.
/// </summary>
public static class ZSDKManager
{
	private static AndroidJavaClass sdk = new AndroidJavaClass("com.zsdk.ZSDK");

	// "visitor" for a guest account; anything else is a full user.
	public static string AlvaRaSDK_IsVisitorOrUser()
	{
		return sdk.CallStatic<string>("isVisitorOrUser");
	}

	// Opens the SDK's page that turns a guest account into a full one.
	public static void AlvaRaSDK_Conversion()
	{
		sdk.Call("conversion");
	}

	// Opens the SDK's user centre.
	public static void AlvaRaSDK_UserCenterWDJ()
	{
		sdk.Call("userCenterWDJ");
	}

	public static void UserFeedBack(string title, string msg)
	{
		sdk.Call("userFeedBack", title, msg);
	}

	// Lower-case hex MD5 of the UTF-8 text.
	public static string MD5HashFunc(string str)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(str));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	// Posts the form parameters to the url and returns the response body.
	public static string SendTSI(string url, string parms)
	{
		using (HttpClient client = new HttpClient())
		{
			StringContent content = new StringContent(parms, Encoding.UTF8, "application/x-www-form-urlencoded");
			return client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;
		}
	}
}
