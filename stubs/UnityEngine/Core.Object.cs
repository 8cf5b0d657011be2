// Stand-in for the game engine's base object (UnityEngine.Object): the engine can't be had here.
// Holds a name and whether it was destroyed; a destroyed object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name = "";

		public virtual string name
		{
			get => m_name;
			set => m_name = value;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal Object CloneRaw() => (Object)MemberwiseClone();

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		// The engine ends the object at the end of the frame (or after t seconds).
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			EngineHost.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return EngineHost.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return EngineHost.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var c in EngineHost.LiveComponents(type, false)) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var c in EngineHost.LiveComponents(type, false)) list.Add(c);
			return list.ToArray();
		}
	}
}
