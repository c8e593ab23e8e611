// Stand-in for the Unity engine's player loop. Not part of Unity's API: the host (the program that
// plays the engine's part) drives it. It keeps the scene's objects, calls the MonoBehaviour
// messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy)
// by name, clones objects for Instantiate, destroys at the end of the frame and builds levels
// through the host's LevelBuilder.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds level n's objects (what the scene file would hold); set by the host.</summary>
		public static Action<int> LevelBuilder;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Frames run since Reset.</summary>
		public static int FrameCount;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<int, AsyncOperation>> pendingLoads = new List<KeyValuePair<int, AsyncOperation>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static int building;
		static bool makingPrefab;

		/// <summary>Empties the scene and the clock, for a new run (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			scene.Clear(); toDestroy.Clear(); pendingAwake.Clear(); pendingLoads.Clear(); prefabs.Clear();
			building = 0; makingPrefab = false; QuitRequested = false; FrameCount = 0;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Random.seed = 0;
		}

		// ---- prefabs ----

		/// <summary>Objects created inside build are prefabs: outside the scene, never updated.</summary>
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			bool was = makingPrefab;
			makingPrefab = true;
			try { return build(); }
			finally { makingPrefab = was; }
		}
		public static void RegisterPrefab(string name, GameObject prefab) { prefabs[name] = prefab; }
		internal static GameObject FindPrefab(string name)
		{
			GameObject go;
			return prefabs.TryGetValue(name, out go) ? go : null;
		}

		// ---- scene ----

		internal static void Register(GameObject go)
		{
			if (makingPrefab) go.isPrefab = true;
			else scene.Add(go);
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed) yield return go;
		}

		internal static IEnumerable<Component> ActiveComponents(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- life cycle ----

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy) return;
			Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (building > 0)
			{
				if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb);
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake", null);
			}
			if (mb.enabledFlag && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Invoke(mb, "OnEnable", null);
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.enabledCalled) return;
			mb.enabledCalled = false;
			Invoke(mb, "OnDisable", null);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.isPrefab) return;
			bool now = go.activeInHierarchy;
			if (was == now) { RefreshChildren(go); return; }
			ForEachBehaviour(go, delegate (MonoBehaviour mb) { if (now) Wake(mb); else Sleep(mb); });
		}

		/// <summary>Children whose own flag changed under an unchanged parent.</summary>
		static void RefreshChildren(GameObject go)
		{
			ForEachBehaviour(go, delegate (MonoBehaviour mb)
			{
				if (mb.gameObject.activeInHierarchy) { if (!mb.awoken || (mb.enabledFlag && !mb.enabledCalled)) Wake(mb); }
				else Sleep(mb);
			});
		}

		static void ForEachBehaviour(GameObject go, Action<MonoBehaviour> act)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) act((MonoBehaviour)c);
			foreach (Transform t in go.transform.children.ToArray()) ForEachBehaviour(t.gameObject, act);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.gameObject == null || mb.gameObject.isPrefab || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabledFlag) Wake(mb); else Sleep(mb);
		}

		// ---- messages ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
			return byName[name] = list.ToArray();
		}

		/// <summary>Calls a message by name on a behaviour, with or without its one argument.</summary>
		internal static bool Invoke(Component c, string name, object arg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = ms[0];
			foreach (MethodInfo cand in ms)
				if (cand.GetParameters().Length == (arg == null ? 0 : 1)) { m = cand; break; }
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(c.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && !mb.pendingDestroy && mb.enabledFlag && mb.gameObject != null && mb.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Call(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
				if (Runs(mb)) Invoke(mb, message, null);
		}

		/// <summary>One frame: Start, FixedUpdate and physics, Update, LateUpdate, OnGUI, then the
		/// destroys and level loads asked for during it, then the clock moves on.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && !mb.started) { mb.started = true; Invoke(mb, "Start", null); }
			// FixedUpdate and the Rigidbody step run exactly once per frame with Time.deltaTime,
			// whereas Unity runs them zero or more times at its fixed timestep.
			Call(list, "FixedUpdate");
			foreach (Component c in ActiveComponents(typeof(Rigidbody))) ((Rigidbody)c).Step(Time.deltaTime);
			Call(list, "Update");
			Call(list, "LateUpdate");
			GUI.BeginFrame();
			Call(list, "OnGUI");
			GUI.EndFrame();
			AudioSource.Tick(Time.deltaTime);
			Animation.Tick(Time.deltaTime);
			FlushDestroy();
			RunLoads();
			Input.EndFrame();
			Time.Advance();
			FrameCount++;
		}

		// ---- destroy ----

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			toDestroy.Add(obj);
		}

		static void FlushDestroy()
		{
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.DetachFromParent();
				go.destroyed = true;
				scene.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Destroying a Transform destroys its whole GameObject here; Unity refuses to
				// destroy a Transform and logs an error instead.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				DestroyComponent(comp);
				if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !c.destroyed && mb.awoken)
			{
				Sleep(mb);
				Invoke(mb, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// ---- levels ----

		internal static void RequestLoad(int level, bool additive, AsyncOperation op)
		{
			pendingLoads.Add(new KeyValuePair<int, AsyncOperation>(additive ? -1 - level : level, op));
		}

		static void RunLoads()
		{
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<int, AsyncOperation> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				bool additive = load.Key < 0;
				int level = additive ? -1 - load.Key : load.Key;
				BuildLevel(level, additive);
				// An async load is done by the end of the frame that asked for it, where Unity
				// completes it over later frames.
				if (load.Value != null) load.Value.isDone = true;
				FlushDestroy();
			}
		}

		/// <summary>Destroys what was not kept (unless additive) and builds level n through the host.</summary>
		public static void BuildLevel(int level, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in SceneObjects())
					if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				Application.loadedLevel = level;
				Time.LevelLoaded();
			}
			building++;
			try
			{
				if (LevelBuilder != null) LevelBuilder(level);
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				while (pendingAwake.Count > 0)
				{
					MonoBehaviour[] list = pendingAwake.ToArray();
					pendingAwake.Clear();
					foreach (MonoBehaviour mb in list)
						if (!mb.destroyed && mb.gameObject.activeInHierarchy && !mb.awoken) { mb.awoken = true; Invoke(mb, "Awake", null); }
					foreach (MonoBehaviour mb in list)
						if (!mb.destroyed && mb.gameObject.activeInHierarchy && mb.enabledFlag && !mb.enabledCalled) { mb.enabledCalled = true; Invoke(mb, "OnEnable", null); }
				}
			}
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original)
		{
			GameObject srcRoot = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(srcRoot, null, map);
			copy.name = srcRoot.name + "(Clone)";
			copy.transform.position = srcRoot.transform.position;
			copy.transform.rotation = srcRoot.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			if (!copy.isPrefab && copy.activeInHierarchy)
				ForEachBehaviour(copy, delegate (MonoBehaviour mb) { Wake(mb); });
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeSelfFlag = src.activeSelfFlag;
			dst.transform.SetParentLocal(parent);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = dst;
				if (c is Behaviour) ((Behaviour)nc).enabledFlag = ((Behaviour)c).enabledFlag;
				dst.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform t in src.transform.children) CloneTree(t.gameObject, dst.transform, map);
			return dst;
		}

		/// <summary>The serialized state: public fields and [SerializeField] ones, as the engine copies them.</summary>
		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (uo != null)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			// Any value type is kept as it is, including structs that Unity would not serialize
			// because they lack [Serializable].
			if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return v;
			System.Collections.IList list = v as System.Collections.IList;
			if (list != null && type.IsGenericType)
			{
				System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(type);
				CopyFields(v, copy, type, map);
				return copy;
			}
			// Any other reference, such as an instance of a class that is not serializable, is
			// shared by the original and the clone; Unity does not serialize such a field, so its
			// clone gets no copy of it.
			return v;
		}
	}
}
