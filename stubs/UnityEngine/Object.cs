// Stand-in for the Unity engine (UnityEngine): the object model (Object, GameObject, Component).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId;
		readonly int id = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public string name {
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : objectName; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else objectName = value; }
		}

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// the engine's "fake null": a destroyed object compares equal to null
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).go : null);
			// The flag is set on a child object too, and LoadScene lifts such children to the root
			// before clearing the scene. Unity only honours DontDestroyOnLoad on root objects and
			// warns otherwise.
			if (go != null) go.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object clone = Cloner.Instantiate(original);
			GameObject go = clone as GameObject ?? (clone as Component)?.go;
			if (go != null) {
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return clone;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool dontDestroyOnLoad;
		internal bool isAsset;
		readonly Transform trans;

		/// <summary>
		/// Any string is accepted as a tag here. Unity raises an error for a tag not defined in its
		/// tag manager, in this setter and in the tag lookups.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			isAsset = Engine.assetMode > 0;
			if (!isAsset) Engine.objects.Add(this);
			trans = (Transform)Engine.Attach(this, typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || isAsset || !selfActive) return false;
				Transform p = trans.parentTransform;
				return p == null || p.go.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (selfActive == value) return;
			bool before = activeInHierarchy;
			if (before) Engine.Deactivating(this);
			selfActive = value;
			if (!before && activeInHierarchy) Engine.Activated(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.Attach(this, type); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }
		public T GetComponentInChildren<T>() { return trans.FindInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return trans.FindAllInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return trans.FindAllInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return trans.FindInParent<T>(); }

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Engine.Call(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			// Only an exact object name matches here. Unity also accepts a path of names separated
			// by '/'.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : null; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return go.tag == t; }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go != null && go.activeInHierarchy)
					Engine.Message(mb, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}
}
