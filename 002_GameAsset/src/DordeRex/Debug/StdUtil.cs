using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;	//로컬저장



// 함수 실행속도 체크
namespace DordeRex.Debug
{
	static class FunctionRunTimeChecker
	{
		static System.Diagnostics.Stopwatch sw = null;
		public static void Start()
		{
			if(sw == null)
				sw = new System.Diagnostics.Stopwatch();
			else
				sw.Reset();
			
			sw.Start();
		}

		public static void Stop()
		{
			if(sw != null)
				sw.Stop();
			else
				return;
		}

		public static string MillisecondsString()
		{
			if(sw == null)
				return "0ms";
			
			return sw.ElapsedMilliseconds.ToString() + "ms";
		}
	}
}


namespace DordeRex
{
	///<summary>
	/// 전시부 훅에서 자유롭게 이용할수 있는 유틸리티 모임
	///</summary>
	public class HiStdUtil
	{
		static public bool OutRandomRangeNumber(int stNum, int edNum, int count, out List<int> outNumList)
		{
			outNumList = new List<int>();

			//역전되어 있으면 종료
			if(stNum>edNum)	return false;

			//보유수량보다 많이 요청되었으면 종료
			int totalCount = edNum - stNum + 1;
			if(count > totalCount) return false;

			//1개짜리 소스는 바로 추가
			if(totalCount == 1)
			{
				outNumList.Add(stNum);
				return true;
			}

			//2개 이상인경우

			List<int> tmpList = new List<int>();
			for(int i=stNum;i<=edNum;i++)
				tmpList.Add(i);

			for(int i=0;i<count;i++)
			{
				if(tmpList.Count <= 0)
					break;

				int index = Random.Range(0, tmpList.Count);
				int value = tmpList[index];

				outNumList.Add(value);		//add
				tmpList.Remove(value);		//Remove
			}
			return true;
		}
		//====================================================================================================
		static public string TimeFormatedOnOffline(long pastTime)											// Time Formated For BankRestView
		{
			string pastTimeString = string.Empty;			//out
			
			string strDay = Localization.Get("day");
			string strHour = Localization.Get("hour");
			string strMinute = Localization.Get("minute");

			if(pastTime / 60 / 60 / 24 > 0)
				pastTimeString = Localization.Get("m_offline") + " " + pastTime / 60 / 60 / 24 +strDay + " " + (pastTime / 60 / 60) % 24 +strHour;
			else if(pastTime / 60 / 60 > 0)
				pastTimeString = Localization.Get("m_offline") + " " + pastTime / 60 / 60 +strHour + " " + (pastTime / 60) % 60 +strMinute;
			else if(pastTime / 60 / 5 > 0)
				pastTimeString = Localization.Get("m_offline") + " " + pastTime / 60 +strMinute;
			else
				pastTimeString = Localization.Get("m_online");
			
			return pastTimeString;
		}
		static public string TimeFormatedPastString(long pastTime)											// Time Formated For BankRestView
		{
			string pastTimeString = string.Empty;			//out
			
			string strDay = Localization.Get("day");
			string strHour = Localization.Get("hour");
			string strMinute = Localization.Get("minute");
			string strSecond = Localization.Get("second");

			if(pastTime / 60 / 60 / 24 > 0)
				pastTimeString = pastTime / 60 / 60 / 24 +strDay + " " + (pastTime / 60 / 60) % 24 +strHour;
			else if(pastTime / 60 / 60 > 0)
				pastTimeString = pastTime / 60 / 60 +strHour + " " + (pastTime / 60) % 60 +strMinute;
			else if(pastTime / 60 > 0)
				pastTimeString = pastTime / 60 +strMinute + " " + pastTime % 60 +strSecond;
			else
				pastTimeString = pastTime + strSecond;
			
			return pastTimeString;
		}
		static public string TimeFormatedPastStringSmall(long pastTime)											// Time Formated For BankRestView
		{
			string pastTimeString = string.Empty;			//out
			
			string strDay = "[sub]" + Localization.Get("day") + "[/sub]";
			string strHour = "[sub]" + Localization.Get("hour") + "[/sub]";
			string strMinute = "[sub]" + Localization.Get("minute") + "[/sub]";
			string strSecond = "[sub]" + Localization.Get("second") + "[/sub]";

			if(pastTime / 60 / 60 / 24 > 0)
				pastTimeString = pastTime / 60 / 60 / 24 +strDay + " " + (pastTime / 60 / 60) % 24 +strHour;
			else if(pastTime / 60 / 60 > 0)
				pastTimeString = pastTime / 60 / 60 +strHour + " " + (pastTime / 60) % 60 +strMinute;
			else if(pastTime / 60 > 0)
				pastTimeString = pastTime / 60 +strMinute + " " + pastTime % 60 +strSecond;
			else
				pastTimeString = pastTime + strSecond;
			
			return pastTimeString;
		}


		static public string TimeFormatedString(long remainTime)
		{
			string result = string.Empty;
		
			if(remainTime / 60 / 60 > 0)
				result = string.Format("{0}:{1:00}", remainTime / 60 / 60, (remainTime / 60) % 60);
			else if(remainTime / 60 > 0)
				result = string.Format("{0}:{1:00}", remainTime / 60, remainTime % 60);
			else
				result = string.Format("{0}:{1:00}", 0 , remainTime % 60);
			
			return result;
		}

		///<summary>판넬출구이미지, 일러스트, 내지이미지의 파일명 조합 함수.</summary>
		///<param name="grade">knight.grade</param>
		///<param name="faceCode">knight.faceID - 1</param>
		///<param name="hairCode">knight.hairID - 1</param>
		///<param name="bodyCode">knight.bodyID - 1</param>
		static public string GetKnightImageName(short grade, int faceCode, int hairCode, int bodyCode)
		{
			string imgName = "knight_" + grade.ToString() + "__" + faceCode .ToString() + "_" + hairCode .ToString() + "_" + bodyCode.ToString();

			return imgName;
		}



		#region SET_FILE_EXIST
		public static bool removeFile(string path)
		{
			if (File.Exists(path)) 
			{
				File.Delete(path);	
				return true;
			}
			return false;
		}
		#endregion


		public static string ReturnMD5CrossAndroidSign(string inString)
		{
			string hashCode = string.Empty;

			#if UNITY_ANDROID
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
			string pkg = currentActivity.Call<string>("getPackageName");
			
			int GET_SIGNATURES = 64; //PackageManager.GET_SIGNATURES = 64
			
			AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", pkg, GET_SIGNATURES);
			AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
			for (int i = 0; i < signatures.Length; ++i) 
			{
				hashCode = signatures[i].Call<int>("hashCode").ToString("X");
			}
			#endif
			
			return NetWriter.getMd5String(inString+hashCode);//만들어진 암호화메세지를 반환한다..
		}
	}
}//end of namespace DordeRex





public class ImageUtil
{
	///<summary>UnityBugfix : 간단한 포인터 모방 클래스</summary>
	public class Pointer<T>
	{
		public T data = default(T);
		public Pointer(){}
		public Pointer(T data)
		{
			this.data = data;
		}
	}
}
