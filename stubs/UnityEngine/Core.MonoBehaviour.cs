// Stand-in for the game engine's script base class (MonoBehaviour): the engine can't be had here.
// The frame loop in EngineHost calls the script's Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate/
// OnDisable/OnDestroy by name; coroutines and Invoke are kept by EngineHost too.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(this, c => c == routine);

		public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);
	}
}
