using System.Collections;
using UnityEngine;
using Solvevel.Exceptions;

namespace Solvevel
{
	/// <summary>
	/// A request to the native plugin that a coroutine waits on. The Execute(MonoBehaviour, ...) form of
	/// each call files the task under its request key and starts coroutine on the caller; GcsSdk sets
	/// Value or Exception when the reply comes, and coroutine ends. The caller yields coroutine, then
	/// reads Value or Exception.
	/// </summary>
	public class GcsTask<T> where T : GcsResult
	{
		public Coroutine coroutine;

		public T Value
		{
			get;
			internal set;
		}

		public GcsException Exception
		{
			get;
			internal set;
		}

		/// <summary>
		/// Runs the waiter inside the task's own coroutine, so coroutine lasts as long as the waiter.
		/// </summary>
		internal IEnumerator InternalRoutine(IEnumerator waiter)
		{
			while (waiter.MoveNext())
			{
				yield return waiter.Current;
			}
		}

		/// <summary>
		/// Waits frame by frame until the reply set a value or an exception.
		/// </summary>
		internal IEnumerator InternalWaiter()
		{
			while (Value == null && Exception == null)
			{
				yield return null;
			}
		}
	}
}
