// Stand-in for the game engine's scene object (UnityEngine.GameObject): the engine can't be had here.
// Holds name, tag, layer, active state and components, and runs the components' life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		// A blank stand-in for an object the project does not ship (see EngineHost).
		internal bool placeholder;
		// A placeholder's child that Transform.Find made, asked for by name.
		internal bool byName;
		internal bool partHolder;
		// The holder of a field's blank (see EngineHost).
		internal bool fieldPart;
		// A prefab kept by Resources: not in the running scene, its components get no life cycle.
		internal bool asset;
		bool m_activeSelf = true;
		Transform m_transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_transform = (Transform)EngineHost.CreateComponent(this, typeof(Transform));
			EngineHost.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;

		public bool activeSelf => m_activeSelf;

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = m_transform; t != null; t = t.parent)
					if (!t.gameObject.m_activeSelf) return false;
				return true;
			}
		}

		// True when the object's root is in the running scene (not a Resources prefab).
		internal bool IsLive => !destroyed && !m_transform.root.gameObject.asset;

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			var before = EngineHost.ActiveStates(this);
			m_activeSelf = value;
			EngineHost.ActiveChanged(before);
		}

		internal void SetActiveRaw(bool value) { m_activeSelf = value; }

		public Component AddComponent(Type componentType) => EngineHost.AddComponent(this, componentType);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(EngineHost.ComponentType(className));

		internal Component FindComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		// Outside placeholders a missing component is null; a placeholder gets the asked-for component added,
		// but a scene's root not one that the table puts only on other scenes' roots (the house is no stage).
		internal Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// The engine adds no bare Collider: blank art's collider is a sphere.
			if (c == null && type == typeof(Collider)) type = typeof(SphereCollider);
			if (c == null && placeholder && !destroyed && !type.IsAbstract && !type.IsInterface && !EngineHost.OtherScenesRoot(this, type))
				c = EngineHost.AddPart(this, type);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		internal Component GetComponentInChildren(Type type)
		{
			if (activeInHierarchy)
			{
				Component c = FindComponent(type);
				if (c != null) return c;
			}
			foreach (Transform child in m_transform.children)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// The old shortcut members: the component of that kind on this object, or null.
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		// Active objects only, as in the engine. In a placeholder scene the object asked for is made under
		// the scene's root.
		public static GameObject Find(string name)
		{
			foreach (var go in EngineHost.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			GameObject scene = EngineHost.PlaceholderScene;
			return scene != null ? scene.transform.Find(name).gameObject : null;
		}

		// In a placeholder scene a tag that no object carries stands for the scene's root, the blank object
		// that holds the scene's listed components.
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in EngineHost.LiveObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return EngineHost.PlaceholderScene;
		}

	}
}
