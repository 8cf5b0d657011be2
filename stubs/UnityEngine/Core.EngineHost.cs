// Stand-in for the game engine's runtime (stand-in-only API, no engine counterpart): the engine can't be
// had here. Keeps every object, runs the fixed-step frame loop with the components' life cycle, coroutines,
// Invoke and Destroy, builds scenes and prefabs from the table the host registers, and holds the keys the
// host presses.
//
// Placeholders: a scene or prefab that the project does not ship is a blank object carrying on its root
// only the components the table names. Such a part (or one asked for; not one the code adds) gets a blank object for each of
// its serialized (public) reference fields (GameObject, Transform or a component) that is still null, and empty
// arrays and lists where they are null; inside a placeholder Transform.Find makes the child asked for and
// GetComponent adds the component asked for (a scene's root none that the table puts only on other scenes' roots;
// a bare Collider asked for is a sphere). A blank child takes its parent's layer; missing art is blank. A field's
// blank counts among the owner's children after the owner's own, under a holder of its own. A scene's
// root holds the parts the table lists for it, each part's blank objects under a blank of its own (Find on the root
// looks there too); a scene's other objects (RegisterSceneObject) carry their tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameStep = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, int> prefabLayers = new Dictionary<string, int>();
		static readonly Dictionary<string, Action<GameObject>> prefabArt = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, List<KeyValuePair<string, Type[]>>> sceneObjects = new Dictionary<string, List<KeyValuePair<string, Type[]>>>();
		static readonly Dictionary<string, Type[]> sceneFields = new Dictionary<string, Type[]>();
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> lifeMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		static readonly HashSet<Type> filling = new HashSet<Type>();

		static GameObject sceneRoot;
		static string pendingLevel;
		static AsyncOperation pendingAsync;
		static string pendingAsyncLevel;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		public static bool QuitRequested { get; internal set; }

		// ---- the table and the loop ----

		public static void RegisterScene(string name, params Type[] rootComponents) { scenes[name] = rootComponents; }

		// Another object of a scene, found by its tag, with the components on it.
		public static void RegisterSceneObject(string scene, string tag, params Type[] components)
		{
			if (!sceneObjects.TryGetValue(scene, out var list)) sceneObjects[scene] = list = new List<KeyValuePair<string, Type[]>>();
			list.Add(new KeyValuePair<string, Type[]>(tag, components));
		}

		// An object that a part of a scene (on its root or on another of its objects) holds in a field (by the field's
		// name), with the components on it.
		public static void RegisterSceneField(string scene, string field, params Type[] components) { sceneFields[scene + "/" + field] = components; }

		public static void RegisterPrefab(string resourcePath, params Type[] rootComponents)
		{
			prefabs[resourcePath] = rootComponents;
			prefabCache.Remove(resourcePath);
		}

		// A prefab whose objects sit on a layer (the layer the code sorts hits by); its blank children take it too.
		public static void RegisterPrefab(string resourcePath, int layer, params Type[] rootComponents)
		{
			RegisterPrefab(resourcePath, rootComponents);
			prefabLayers[resourcePath] = layer;
		}

		// Art that the project doesn't ship, built on a registered prefab's template (or, by SCENE/FIELD, on a scene
		// field's object): its parts' colliders, its clips' events, its buttons' numbers.
		public static void RegisterPrefabArt(string resourcePath, Action<GameObject> art)
		{
			prefabArt[resourcePath] = art;
			prefabCache.Remove(resourcePath);
		}

		// A clip of the animator's controller that sends an event: while its state holds (played last, or its
		// parameter on), the function (with the value) goes to the animator's object at that time into the
		// clip, and, if the clip loops, again each loop.
		public static void AddClipEvent(Animator animator, string state, float at, string function, object value = null, float loop = 0f)
		{
			animator.clipEvents.Add(new Animator.ClipEvent { state = state, at = at, function = function, value = value, loop = loop });
		}

		public static void LoadFirstScene(string name) => LoadScene(name);

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameStep);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		public static void Step()
		{
			Time.BeginFrame(FrameStep);

			CallStarts();
			foreach (var mb in Behaviours(true)) if (Runs(mb)) Call(mb, "FixedUpdate");
			Triggers.Step();
			CallStarts();
			foreach (var mb in Behaviours(true)) if (Runs(mb)) Call(mb, "Update");
			foreach (Animator a in LiveComponents(typeof(Animator), false)) if (a.enabled && a.clipEvents.Count > 0) a.StepClips(Time.deltaTime);
			RunInvokes();
			ResumeCoroutines(false);
			foreach (var mb in Behaviours(true)) if (Runs(mb)) Call(mb, "LateUpdate");
			ResumeCoroutines(true);

			for (int i = 0; i < destroyQueue.Count; i++)
			{
				if (destroyQueue[i].Value > Time.now + 1e-6) continue;
				Object o = destroyQueue[i].Key;
				destroyQueue.RemoveAt(i--);
				DestroyNow(o);
			}
			if (pendingAsync != null)
			{
				if (pendingAsync.allowSceneActivation)
				{
					AsyncOperation op = pendingAsync;
					pendingAsync = null;
					LoadScene(pendingAsyncLevel);
					op.progress = 1f;
					op.isDone = true;
				}
				else pendingAsync.progress = 0.9f;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			keysDown.Clear();
			Input.EndFrame();
		}

		// Ends every object (with their OnDisable/OnDestroy), drops coroutines, invokes and time, and seeds the
		// random numbers again; the scene and prefab table stays.
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyGameObject(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			prefabCache.Clear();
			keysDown.Clear();
			sceneRoot = null;
			pendingLevel = null;
			pendingAsync = null;
			QuitRequested = false;
			PlayerPrefs.Unload();
			Time.Reset();
			Random.InitState(0);
			Triggers.Reset();
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		internal static bool IsKeyDown(KeyCode key) => keysDown.Contains(key);
		internal static bool AnyKeyDown => keysDown.Count > 0;

		// ---- scenes and prefabs ----

		// The loaded scene's blank root while it lives, else null.
		internal static GameObject PlaceholderScene => sceneRoot != null ? sceneRoot : null;

		// Whether go is the loaded scene's root and type a root component of other scenes, not of this one.
		internal static bool OtherScenesRoot(GameObject go, Type type)
		{
			if (go != sceneRoot || Array.IndexOf(scenes[go.name], type) >= 0) return false;
			foreach (var scene in scenes)
				if (Array.IndexOf(scene.Value, type) >= 0) return true;
			return false;
		}

		// The scene is built at the end of the frame.
		internal static void LoadLevel(string name) { pendingLevel = name; }

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			pendingAsync = new AsyncOperation();
			pendingAsyncLevel = name;
			return pendingAsync;
		}

		static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Type[] types))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the scene table.");
				return;
			}
			foreach (var go in objects.ToArray())
				if (!go.destroyed && !go.asset && go.transform.parent == null && !go.keepOnLoad) DestroyGameObject(go);
			Debug.Log("Loading scene " + name);
			Time.LevelLoaded();
			var root = new GameObject(name) { placeholder = true };
			sceneRoot = root;
			// Every object of the scene is there before the first Awake.
			var parts = new List<KeyValuePair<GameObject, Type[]>> { new KeyValuePair<GameObject, Type[]>(root, types) };
			if (sceneObjects.TryGetValue(name, out var others))
				foreach (var other in others)
					parts.Add(new KeyValuePair<GameObject, Type[]>(new GameObject(other.Key) { placeholder = true, tag = other.Key }, other.Value));
			foreach (var part in parts) Attach(part.Key, part.Value);
			var fields = new List<GameObject>();
			foreach (var part in parts) fields.AddRange(AttachFields(name, part.Key));
			foreach (var part in parts) WakeAll(part.Key);
			// The fields' objects that are still active (an inactive one wakes when it is shown).
			foreach (var go in fields) if (go.IsLive && go.activeInHierarchy) WakeAll(go);
		}

		// A prefab registered by the host (or any other missing prefab) is a blank template object, kept out of
		// the running scene; Instantiate makes live copies of it.
		internal static GameObject Prefab(string path, bool any)
		{
			if (prefabCache.TryGetValue(path, out GameObject cached) && cached != null) return cached;
			if (!prefabs.TryGetValue(path, out Type[] types))
			{
				if (!any) return null;
				types = Type.EmptyTypes;
			}
			var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { placeholder = true, asset = true };
			if (prefabLayers.TryGetValue(path, out int layer)) go.layer = layer;
			AddRootComponents(go, types);
			if (prefabArt.TryGetValue(path, out var art)) art(go);
			prefabCache[path] = go;
			return go;
		}

		internal static GameObject MakeBlank(string name, Transform parent)
		{
			var go = new GameObject(name) { placeholder = true, layer = parent.gameObject.layer };
			go.transform.SetParent(parent, false);
			return go;
		}

		// A field's blank counts among the owner's children by index after the owner's own (a list the code fills
		// by index). It sits under a holder of its own, the object that holds it in the art, so that no other part
		// shares the parent that the code may move or switch off.
		static GameObject FieldBlank(string name, Transform owner)
		{
			// The blank is made before its holder, so that a search by name meets the blank first.
			GameObject blank = MakeBlank(name, owner);
			GameObject holder = MakeBlank(name, owner);
			holder.fieldPart = true;
			blank.transform.SetParent(holder.transform, false);
			return blank;
		}

		// The fields the engine's serializer keeps: public ones not marked [NonSerialized].
		static bool IsSerialized(FieldInfo f) => !f.IsStatic && f.IsPublic && !f.IsNotSerialized;

		static IEnumerable<FieldInfo> OwnFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void FillFields(Component c)
		{
			Type type = c.GetType();
			if (!filling.Add(type)) return;
			// On a scene's root, which holds every listed part, a part's objects sit under a blank of its own.
			Transform owner = c.transform;
			if (c.gameObject == sceneRoot)
			{
				owner = MakeBlank(type.Name, c.transform).transform;
				owner.gameObject.partHolder = true;
			}
			try
			{
				foreach (var f in OwnFields(type))
				{
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft == typeof(GameObject)) f.SetValue(c, FieldBlank(f.Name, owner));
					else if (ft == typeof(Transform)) f.SetValue(c, FieldBlank(f.Name, owner).transform);
					else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(c, AddPart(FieldBlank(f.Name, owner), ft));
					// Missing art (a material, a texture, a mesh, ...) is a blank one.
					else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
			finally { filling.Remove(type); }
		}

		// The table's components on the objects that the parts of a scene's object hold in their fields (RegisterSceneField).
		static List<GameObject> AttachFields(string scene, GameObject owner)
		{
			var list = new List<GameObject>();
			foreach (var c in owner.components.ToArray())
				foreach (var f in OwnFields(c.GetType()))
					if (IsSerialized(f) && sceneFields.TryGetValue(scene + "/" + f.Name, out Type[] types) && f.GetValue(c) is Object o && o != null)
					{
						GameObject go = o is Component part ? part.gameObject : (GameObject)o;
						Attach(go, types);
						if (prefabArt.TryGetValue(scene + "/" + f.Name, out var art)) art(go);
						list.Add(go);
					}
			return list;
		}

		// ---- objects and components ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> LiveObjects()
		{
			var list = new List<GameObject>();
			foreach (var go in objects) if (go.IsLive) list.Add(go);
			return list;
		}

		internal static IEnumerable<Component> LiveComponents(Type type, bool includeInactive)
		{
			foreach (var go in LiveObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static Type ComponentType(string name)
		{
			if (typesByName.TryGetValue(name, out Type found)) return found;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
				if (found != null) break;
			}
			if (found != null) typesByName[name] = found;
			return found;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_gameObject = go;
			go.components.Add(c);
			type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
			return c;
		}

		// The code's AddComponent: a new component's fields are its defaults, placeholder or not.
		internal static Component AddComponent(GameObject go, Type type) => AddComponent(go, type, true, false);

		// A part of a placeholder (the table's, or one asked for): it stands for art, so its fields are filled.
		internal static Component AddPart(GameObject go, Type type) => AddComponent(go, type, true, true);

		static Component AddComponent(GameObject go, Type type, bool wake, bool part)
		{
			if (type == null)
			{
				Debug.LogError("AddComponent asking for an unknown type.");
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.FindComponent(req.required) == null) AddComponent(go, req.required, wake, part);
			Component c = CreateComponent(go, type);
			if (part && go.placeholder) FillFields(c);
			if (wake && c is MonoBehaviour mb && go.IsLive && go.activeInHierarchy) Wake(mb);
			return c;
		}

		// A scene's or prefab's root: all its components are there before the first Awake.
		static void AddRootComponents(GameObject go, Type[] types)
		{
			Attach(go, types);
			WakeAll(go);
		}

		static void Attach(GameObject go, Type[] types)
		{
			foreach (var t in types)
				if (go.FindComponent(t) == null) AddComponent(go, t, false, true);
		}

		static void WakeAll(GameObject go)
		{
			if (!go.IsLive) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		// The object and everything under it with whether each was running.
		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject go)
		{
			var list = new List<KeyValuePair<GameObject, bool>>();
			Collect(go.transform, list);
			return list;
		}

		static void Collect(Transform t, List<KeyValuePair<GameObject, bool>> list)
		{
			list.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.IsLive && t.gameObject.activeInHierarchy));
			foreach (var c in t.children) Collect(c, list);
		}

		internal static void ActiveChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var kv in before)
			{
				GameObject go = kv.Key;
				bool now = go.IsLive && go.activeInHierarchy;
				if (now == kv.Value) continue;
				foreach (var c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (now) Wake(mb);
					else
					{
						if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
						StopCoroutines(mb, co => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !b.gameObject.IsLive || !b.gameObject.activeInHierarchy) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken && mb.enabled && c.gameObject.IsLive && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					if (mb.awoken) Call(mb, "OnDestroy");
					StopCoroutines(mb, co => true);
					CancelInvoke(mb, null);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			var all = ActiveStates(go);
			foreach (var kv in all)
				if (kv.Value)
					foreach (var c in kv.Key.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
			foreach (var kv in all)
				foreach (var c in kv.Key.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
			go.transform.parent?.children.Remove(go.transform);
			foreach (var kv in all)
			{
				foreach (var c in kv.Key.components)
				{
					if (c is MonoBehaviour mb)
					{
						StopCoroutines(mb, co => true);
						CancelInvoke(mb, null);
					}
					c.destroyed = true;
				}
				objects.Remove(kv.Key);
				kv.Key.destroyed = true;
			}
		}

		// ---- Instantiate: a deep copy of the object with everything under it ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = original.CloneRaw();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			root.fieldPart = false;
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (var kv in map)
				if (kv.Key is Component from && !(from is Transform)) CopyFields(from, (Component)kv.Value, map);
			foreach (var kv in ActiveStates(root))
				if (kv.Value)
					foreach (var c in kv.Key.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { placeholder = src.placeholder, partHolder = src.partHolder, fieldPart = src.fieldPart, byName = src.byName, tag = src.tag, layer = src.layer };
			go.SetActiveRaw(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component copy = CreateComponent(go, c.GetType());
					if (c is Behaviour b) ((Behaviour)copy).SetEnabledRaw(b.enabled);
					map[c] = copy;
				}
			foreach (var child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static bool IsStandIn(Assembly a) => a == typeof(Object).Assembly || a.GetName().Name == "NGUI" || a.GetName().Name == "Plugins";

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					// A stand-in's own collections (readonly: an animator's parameters, ...) are each copy's own.
					if (IsSerialized(f) || IsStandIn(t.Assembly) && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(vt);
				foreach (var item in (IList)v) copy.Add(CopyValue(item, map));
				return copy;
			}
			return v;
		}

		// ---- calling the scripts ----

		static IEnumerable<MonoBehaviour> Behaviours(bool startedOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				foreach (var c in go.components)
					if (c is MonoBehaviour mb && mb.enabled && mb.awoken && (!startedOnly || mb.started)) list.Add(mb);
			}
			return list;
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.IsLive;

		static void CallStarts()
		{
			foreach (var mb in Behaviours(false))
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		static MethodInfo LifeMethod(Type type, string name)
		{
			if (!lifeMethods.TryGetValue(type, out var byName)) lifeMethods[type] = byName = new Dictionary<string, MethodInfo>();
			if (byName.TryGetValue(name, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return byName[name] = m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = LifeMethod(mb.GetType(), name);
			if (m != null) Invoke(mb, m, null);
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
			if (result is IEnumerator routine && m.ReturnType == typeof(IEnumerator) && m.Name != "GetEnumerator") StartCoroutine(mb, routine);
			return result;
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		// The method of that name taking nothing or one value; with a value the one-argument form comes first.
		static MethodInfo Method(Type type, string name, object value, out bool takesValue)
		{
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0) { if (none == null) none = m; }
					else if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					{
						takesValue = true;
						return m;
					}
				}
			takesValue = false;
			return none;
		}

		// Calls a script method by name (Invoke).
		internal static object CallByName(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name, value, out bool takesValue);
			if (m == null)
			{
				Debug.LogError("Method '" + name + "' not found on " + mb.GetType().Name);
				return null;
			}
			try { return m.Invoke(mb, takesValue ? new[] { value } : null); }
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		// SendMessage: every script on the active object with such a method; a method that returns IEnumerator
		// runs as a coroutine.
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.IsLive || !go.activeInHierarchy) return false;
			bool found = false;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo m = Method(mb.GetType(), name, value, out bool takesValue);
				if (m == null) continue;
				found = true;
				Invoke(mb, m, takesValue ? new[] { value } : null);
			}
			return found;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = mb, method = name, at = Time.now + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name) =>
			invokes.RemoveAll(i => i.owner == (object)mb && (name == null || i.method == name));

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.at > Time.now + 1e-6) continue;
				if (inv.repeat > 0f) inv.at += inv.repeat;
				else invokes.Remove(inv);
				if (!inv.owner.destroyed) CallByName(inv.owner, inv.method, null);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(mb, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)mb && match(co)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e)
				{
					LogException(e);
					more = false;
				}
				if (!more || co.done)
				{
					Finish(co);
					return;
				}
				object y = co.routine.Current;
				co.waitOn = null;
				co.yieldFrame = Time.frames;
				switch (y)
				{
					case WaitForSeconds w:
						co.wait = Coroutine.Wait.Seconds;
						co.resumeAt = Time.now + w.seconds;
						return;
					case WaitForEndOfFrame _:
						co.wait = Coroutine.Wait.EndOfFrame;
						return;
					case Coroutine other:
						if (other.done) continue;
						co.wait = Coroutine.Wait.Other;
						co.waitOn = other;
						other.waiter = co;
						return;
					case IEnumerator nested:
						var child = new Coroutine(co.owner, nested) { waiter = co };
						co.wait = Coroutine.Wait.Other;
						co.waitOn = child;
						coroutines.Add(child);
						Advance(child);
						return;
					case WWW _:
					case AsyncOperation _:
						co.wait = Coroutine.Wait.Other;
						co.waitOn = y;
						return;
					default:
						co.wait = Coroutine.Wait.NextFrame;
						return;
				}
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			Coroutine w = co.waiter;
			if (w != null && !w.done && w.waitOn == co)
			{
				w.waitOn = null;
				Advance(w);
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				bool ready;
				if (endOfFrame) ready = co.wait == Coroutine.Wait.EndOfFrame;
				else if (co.yieldFrame >= Time.frames) ready = false;
				else switch (co.wait)
				{
					case Coroutine.Wait.NextFrame: ready = true; break;
					case Coroutine.Wait.Seconds: ready = Time.now + 1e-6 >= co.resumeAt; break;
					case Coroutine.Wait.Other:
						ready = co.waitOn is WWW www ? www.isDone : co.waitOn is AsyncOperation op && op.isDone;
						break;
					default: ready = false; break;
				}
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
