// Stand-in for the game engine's bridge to the Android platform (AndroidJavaObject, AndroidJavaClass,
// AndroidJNI): the engine and the platform can't be had here. No Java runs: an object holds its class name
// and its constructor arguments; a call or field read of an object type gives a new plain object, of an
// array type an empty array, and of any other type its default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		static T Answer<T>(string owner, string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(owner + "." + member);
			if (typeof(T).IsArray) return (T)(object)Array.CreateInstance(typeof(T).GetElementType(), 0);
			return default;
		}

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Answer<T>(className, methodName);
		public T Get<T>(string fieldName) => Answer<T>(className, fieldName);
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(className, methodName);
		public T GetStatic<T>(string fieldName) => Answer<T>(className, fieldName);

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() => 0;
	}
}
