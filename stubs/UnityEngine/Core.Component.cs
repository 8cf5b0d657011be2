// Stand-in for the game engine's component base classes (Component, Behaviour): the engine can't be had here.
// A component belongs to one object and forwards the object's lookups and messages.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;

		public override string name
		{
			get => m_gameObject.name;
			set => m_gameObject.name = value;
		}

		public string tag
		{
			get => m_gameObject.tag;
			set => m_gameObject.tag = value;
		}

		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();

		public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_gameObject.SendMessage(methodName, value, options);

		// The old shortcut members: the component of that kind on this object, or null.
		public Renderer renderer => m_gameObject.renderer;
		public Collider collider => m_gameObject.collider;
		public Animation animation => m_gameObject.animation;
		public AudioSource audio => m_gameObject.audio;
		public Camera camera => m_gameObject.camera;
		public ParticleEmitter particleEmitter => m_gameObject.particleEmitter;
		public ParticleSystem particleSystem => m_gameObject.particleSystem;
		public Rigidbody rigidbody => m_gameObject.rigidbody;
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		internal void SetEnabledRaw(bool value) { m_enabled = value; }

		public bool isActiveAndEnabled => m_enabled && gameObject.activeInHierarchy;

		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}
}
