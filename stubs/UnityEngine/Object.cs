// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour. Objects live in the engine's scene (Engine.cs); destroyed ones compare equal to
// null as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum PlayMode { StopSameLayer, StopAll }

	public class Object
	{
		internal bool destroyed;
		internal bool pendingDestroy;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		/// <summary>
		/// The delay t is ignored and the object is destroyed at once, whereas Unity destroys it
		/// after t seconds.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.keepOnLoad = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.ActiveComponents(type)) return c;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Component>(Engine.ActiveComponents(type)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		internal readonly List<Component> components = new List<Component>();
		Transform trans;

		/// <summary>
		/// A plain field that takes any string, whereas Unity's tag setter throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.owner = this;
			components.Add(trans);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>Unity 4: reads activeInHierarchy, sets this object only.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			Engine.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state)
		{
			bool was = activeInHierarchy;
			SetSelfRecursively(state);
			Engine.ActiveChanged(this, was);
		}
		void SetSelfRecursively(bool state)
		{
			activeSelfFlag = state;
			foreach (Transform c in trans.children) c.gameObject.SetSelfRecursively(state);
		}


		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T mine = GetComponent<T>();
			if (mine != null) return mine;
			foreach (Transform c in trans.children)
			{
				T found = c.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Engine.Invoke(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? "" : owner.name; } set { if (owner != null) owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : Component { return owner == null ? null : owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner == null ? null : owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner == null ? null : owner.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }

		public Renderer renderer { get { return owner == null ? null : owner.renderer; } }
		public AudioSource audio { get { return owner == null ? null : owner.audio; } }
		public Animation animation { get { return owner == null ? null : owner.animation; } }
		public Camera camera { get { return owner == null ? null : owner.camera; } }
		public Rigidbody rigidbody { get { return owner == null ? null : owner.rigidbody; } }
		public GUIText guiText { get { return owner == null ? null : owner.guiText; } }
		public GUITexture guiTexture { get { return owner == null ? null : owner.guiTexture; } }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
