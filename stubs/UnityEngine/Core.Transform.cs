// Stand-in for the game engine's Transform: the engine can't be had here. Holds parent, children and the
// local position, rotation and scale; world values are computed through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => m_parent;
			set
			{
				// Put anywhere by the code, a field's holder is a plain child there.
				gameObject.fieldPart = false;
				SetParent(value, true);
			}
		}

		internal void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_parent) return;
			// As in the engine, an object can't be put under itself or one of its own children.
			for (Transform t = newParent; t != null; t = t.m_parent)
				if (t == this) { Debug.LogError("Can't set " + name + " under its own child " + newParent.name); return; }
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			var before = EngineHost.ActiveStates(gameObject);
			m_parent?.children.Remove(this);
			m_parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.ActiveChanged(before);
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null) t = t.m_parent;
				return t;
			}
		}

		// The children by index: the object's own children, then the blanks of its fields (see EngineHost).
		List<Transform> Indexed
		{
			get
			{
				var list = children.FindAll(c => !c.gameObject.fieldPart);
				foreach (var c in children)
					if (c.gameObject.fieldPart) list.AddRange(c.children);
				return list;
			}
		}

		// The children neither made when asked for by name nor standing for a field.
		int OwnCount => children.FindAll(c => !c.gameObject.fieldPart && !c.gameObject.byName).Count;

		public int childCount => Indexed.Count;
		// Inside a placeholder the child asked for by index is made, as Find makes it by name: past the last one,
		// or while the object has no child of its own (those asked for by name or standing for a field stand for
		// other parts); it goes before those asked for by name.
		public Transform GetChild(int index)
		{
			while (gameObject.placeholder && (OwnCount == 0 || index >= Indexed.Count))
			{
				int named = children.FindIndex(c => c.gameObject.byName);
				Transform made = EngineHost.MakeBlank(OwnCount.ToString(), this).transform;
				if (named >= 0) { children.Remove(made); children.Insert(named, made); }
			}
			return Indexed[index];
		}

		public IEnumerator GetEnumerator() => Indexed.GetEnumerator();

		// A name or a path of names split by '/'. Inside a placeholder the missing child is made.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.Indexed.Find(c => c.gameObject.name == part);
				// A scene root's part keeps its objects under a blank of its own: they stand for the root's children.
				foreach (var h in t.children)
					if (next == null && h.gameObject.partHolder) next = h.Indexed.Find(c => c.gameObject.name == part);
				if (next == null)
				{
					if (!t.gameObject.placeholder) return null;
					next = EngineHost.MakeBlank(part, t).transform;
					next.gameObject.byName = true;
				}
				t = next;
			}
			return t;
		}

		internal Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

		public Vector3 position
		{
			get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
			set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 right => rotation * Vector3.right;

		public Vector3 up
		{
			get => rotation * Vector3.up;
			set => rotation = Quaternion.FromToRotation(Vector3.up, value);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_parent == null ? inParent : m_parent.TransformPoint(inParent);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		// Turns about the object's own axes.
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
