// Stand-in for the Unity engine (UnityEngine): the player loop that runs the scripts' life cycle,
// invokes, coroutines, destruction at the end of the frame and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static int assetMode, suspendAwake;
		internal static int frameCount;

		internal static void Reset() {
			// a new start: what the last one made is gone, for every reference still held to it
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.GetComponents<Component>()) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			assetMode = suspendAwake = 0;
			frameCount = 0;
			pendingLoads.Clear();
		}

		// --- components and the life cycle ---

		internal static Component Attach(GameObject go, Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null) Attach(go, req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.isAsset) {
				behaviours.Add(mb);
				if (suspendAwake == 0 && go.activeInHierarchy) Wake(mb);
			}
			return c;
		}

		static void Wake(MonoBehaviour mb) {
			mb.awoken = true;
			Message(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Message(mb, "OnEnable");
		}

		// wakes every behaviour of an active object that has not had its Awake yet, in creation order
		internal static void WakeAll() {
			if (suspendAwake > 0) return;
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && !mb.destroyed && go.activeInHierarchy) Wake(mb);
				}
			}
		}

		internal static void Activated(GameObject root) {
			if (suspendAwake > 0) return;
			foreach (Transform t in root.transform.FindAllInChildren<Transform>(false)) {
				foreach (Component c in t.go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || !t.go.activeInHierarchy) continue;
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled) Message(mb, "OnEnable");
				}
			}
		}

		internal static void Deactivating(GameObject root) {
			foreach (Transform t in root.transform.FindAllInChildren<Transform>(false)) {
				foreach (Component c in t.go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					StopCoroutines(mb);
					if (mb.awoken && mb.enabled && !mb.destroyed) Message(mb, "OnDisable");
				}
			}
		}

		static void StopCoroutines(MonoBehaviour mb) {
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)mb) co.done = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters) {
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
				}
			}
			methodCache[key] = found;
			return found;
		}

		// calls an engine message (Awake, Update, ...) if the script declares it; exceptions are logged, as the engine does
		internal static void Message(MonoBehaviour mb, string name) {
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null) Run(mb, m, null);
		}

		// SendMessage: the method by name, with the argument if it takes one
		internal static bool Call(Component c, string name, object value) {
			MethodInfo m = FindMethod(c.GetType(), name, 1);
			if (m != null) {
				Run((MonoBehaviour)c, m, new[] { value });
				return true;
			}
			m = FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			Run((MonoBehaviour)c, m, null);
			return true;
		}

		static void Run(MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		// --- invokes and coroutines ---

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) {
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		static void RunInvokes() {
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.time) continue;
				if (i.repeat < 0f) invokes.Remove(i);
				else i.time += Math.Max(i.repeat, 1e-6f);
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Run(i.owner, m, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				Debug.LogException(e);
				return;
			}
			object y = c.routine.Current;
			c.waitingOn = null;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = 0f;
			if (y is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine || y is AsyncOperation) c.waitingOn = y;
			else if (y is IEnumerator) c.waitingOn = StartCoroutine(c.owner, (IEnumerator)y, null);
		}

		static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				Coroutine inner = c.waitingOn as Coroutine;
				AsyncOperation op = c.waitingOn as AsyncOperation;
				bool ready = inner != null ? inner.done
					: op != null ? op.isDone
					: frameCount >= c.resumeFrame && Time.time >= c.resumeTime;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// --- destruction ---

		internal static void Destroy(Object obj, float delay) {
			if ((object)obj == null) return;
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) DestroyTree(go);
			else if (c != null && !(c is Transform)) {
				DestroyComponent(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			} else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go) {
			if (go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.go);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
			go.destroyed = true;
			Transform parent = go.transform.parentTransform;
			if (parent != null) parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void DestroyComponent(Component c, bool active) {
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				StopCoroutines(mb);
				invokes.RemoveAll(i => i.owner == (object)mb);
				if (mb.awoken && mb.enabled && active) Message(mb, "OnDisable");
				if (mb.awoken) Message(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		static void RunDestroys() {
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray()) {
				if (Time.time < d.Value) continue;
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
		}

		// --- scenes ---

		class PendingLoad {
			public string name;
			public AsyncOperation op;
			public int framesLeft;
		}
		static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
		internal static string loadedLevelName = "";
		internal static int loadedLevel = -1;

		internal static AsyncOperation RequestLoad(string name, bool async) {
			Host.LevelsRequested.Add(name);
			AsyncOperation op = new AsyncOperation();
			pendingLoads.Add(new PendingLoad { name = name, op = op, framesLeft = async ? Host.AsyncLoadFrames : 0 });
			return op;
		}

		static void RunLoads() {
			if (pendingLoads.Count == 0) return;
			PendingLoad p = pendingLoads[0];
			if (p.framesLeft > 0) {
				p.framesLeft--;
				p.op.progress = 0.9f * (1f - (float)p.framesLeft / Math.Max(1, Host.AsyncLoadFrames));
				if (p.framesLeft > 0) return;
			}
			pendingLoads.RemoveAt(0);
			LoadScene(p.name);
			p.op.progress = 1f;
			p.op.isDone = true;
		}

		internal static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed || go.transform.parentTransform != null) continue;
				if (go.dontDestroyOnLoad) continue;
				foreach (Transform t in go.transform.FindAllInChildren<Transform>(true))
					if (t.go.dontDestroyOnLoad && t.go != go) t.SetParent(null, true);
				DestroyTree(go);
			}
			loadedLevelName = name;
			loadedLevel = Host.Scenes.FindIndex(s => s.Key == name);
			Time.levelLoadTime = Time.time;
			Action build = loadedLevel >= 0 ? Host.Scenes[loadedLevel].Value : null;
			// An unknown name still clears the old scene and loads an empty one, with only a plain
			// log line. Unity logs an error for a scene missing from the build settings and loads
			// nothing.
			if (build == null) Debug.Log("Level '" + name + "' is not one the host knows: loaded empty.");
			Host.Build(build ?? (() => { }));
			if (Host.LevelLoaded != null) Host.LevelLoaded(name);
		}

		// --- the frame ---

		internal static void Frame(float dt) {
			frameCount++;
			Time.Advance(dt);
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) {
					mb.started = true;
					Message(mb, "Start");
				}
			}
			// FixedUpdate runs once per frame here, whatever the frame's length. Unity runs it on
			// its own fixed timestep, so a long frame can run it several times and a short one not
			// at all.
			Each("FixedUpdate");
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate");
			Host.GuiTexts.Clear();
			// OnGUI is called once a frame here. Unity calls it several times a frame, once for
			// each layout, repaint and input event.
			Each("OnGUI");
			RunDestroys();
			// a scene loaded now starts next frame (as the engine loads it at the next frame's start): what its
			// Awake destroys is still there for its Start and first Update
			RunLoads();
			Input.EndFrame();
		}

		static void Each(string message) {
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Message(mb, message);
		}
	}
}
