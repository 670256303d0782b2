// Stand-in for the Unity engine: the host's side. What the engine's player and the device do around the
// scripts: start afresh, hand in the scenes and prefabs (which live in the editor, not in this code),
// run frames, and pass on the player's keys, taps and touches and the device's state. Only the example
// and the tests call this; the game's scripts never do.
using System;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static readonly List<string> LevelsRequested = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> GuiTexts = new List<string>();
		public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<KeyCode> pressedKeys = new List<KeyCode>();
		internal static readonly List<string> guiClicks = new List<string>();

		public static Action<string> LevelLoaded;
		public static Action<TextMesh, string> TextChanged;
		public static Action<string, string> Log;

		public static bool QuitRequested;
		public static int AsyncLoadFrames = 3;
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static NetworkReachability Reachability = NetworkReachability.NotReachable;
		public static bool SupportsAccelerometer = true, SupportsGyroscope;
		public static Vector3 Acceleration = new Vector3(0f, 0f, -1f), Gravity = new Vector3(0f, 0f, -1f);
		public static Vector3 MousePosition;
		public static bool MouseHeld;
		public static Touch[] Touches = new Touch[0];
		static GameObject mouseTarget;

		// a new start of the program: no objects, time at zero, the saved data of the file given (null: none kept)
		public static void Start(string playerPrefsFile) {
			ResetStatics();
			Engine.Reset();
			Time.Reset();
			Scenes.Clear();
			LevelsRequested.Clear();
			Errors.Clear();
			OpenedUrls.Clear();
			GuiTexts.Clear();
			Layers.Clear();
			resources.Clear();
			pressedKeys.Clear();
			guiClicks.Clear();
			LevelLoaded = null;
			TextChanged = null;
			QuitRequested = false;
			MouseHeld = false;
			mouseTarget = null;
			Touches = new Touch[0];
			Engine.loadedLevel = -1;
			Engine.loadedLevelName = "";
			PlayerPrefs.Open(playerPrefsFile);
		}

		// a start is a fresh process: the static fields of the scripts (the game's assembly) and of the
		// plug-in stand-ins beside the engine begin again from their initial values
		static void ResetStatics() {
			Assembly stubs = typeof(Host).Assembly;
			var types = new List<Type>();
			foreach (Type type in stubs.GetTypes())
				if (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine")) types.Add(type);
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				if (asm.GetName().Name == "Game") types.AddRange(asm.GetTypes());
			for (int i = 0, n = types.Count; i < n; i++)
				for (Type b = types[i].BaseType; b != null; b = b.BaseType)
					if (b.IsConstructedGenericType && !types.Contains(b)) types.Add(b);
			foreach (Type type in types) {
				if (type.ContainsGenericParameters) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			foreach (Type type in types)
				if (!type.ContainsGenericParameters && type.TypeInitializer != null) RunInitializer(type.TypeInitializer);
		}

		// reflection's Invoke runs a type initializer once a process: call its code anew, as a new process would
		static void RunInitializer(ConstructorInfo initializer) {
			var call = new System.Reflection.Emit.DynamicMethod("Initialize", null, Type.EmptyTypes, initializer.DeclaringType.Module, true);
			var il = call.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, initializer);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			call.Invoke(null, null);
		}

		public static void Write(string kind, object message) {
			if (Log != null) Log(kind, Convert.ToString(message));
		}

		// --- scenes and prefabs ---

		public static void AddScene(string name, Action build) { Scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static string SceneName(int index) { return index >= 0 && index < Scenes.Count ? Scenes[index].Key : "#" + index; }

		// loads a scene now, as the player does with the first scene at start
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		// builds objects as a loaded scene holds them: the fields are set before Awake, which runs after the build
		public static void Build(Action build) {
			Engine.suspendAwake++;
			try {
				build();
			} finally {
				Engine.suspendAwake--;
			}
			Engine.WakeAll();
		}

		// a prefab: objects that are no part of the scene and never run, to be instantiated
		public static GameObject Prefab(Func<GameObject> build) {
			Engine.assetMode++;
			try {
				return build();
			} finally {
				Engine.assetMode--;
			}
		}
		public static GameObject Prefab(string resourcesPath, Func<GameObject> build) {
			GameObject prefab = Prefab(build);
			resources[resourcesPath] = prefab;
			return prefab;
		}
		public static void Resource(string resourcesPath, Object asset) { resources[resourcesPath] = asset; }

		// --- frames ---

		public static void Frame() { Frame(1f / 60f); }
		public static void Frame(float seconds) { Engine.Frame(seconds); }
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
		public static void RunSeconds(float seconds) { for (float t = 0f; t < seconds; t += 1f / 60f) Frame(); }
		public static bool RunUntil(Func<bool> done, int maxFrames) {
			for (int i = 0; i < maxFrames; i++) {
				if (done()) return true;
				Frame();
			}
			return done();
		}

		// --- the player's input and the device ---

		public static void PressKey(KeyCode key) { pressedKeys.Add(key); }
		public static void ClickGui(string buttonText) { guiClicks.Add(buttonText); }

		// a finger or the mouse goes down on the object the host finds under it
		public static void MouseDown(GameObject target, Vector3 screenPosition) {
			MousePosition = screenPosition;
			if (target == null || !target.activeInHierarchy) return;
			MouseHeld = true;
			mouseTarget = target;
			pressedKeys.Add(KeyCode.Mouse0);
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		public static void MouseDrag(Vector3 screenPosition) {
			MousePosition = screenPosition;
			if (mouseTarget != null && mouseTarget.activeInHierarchy) mouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
		}
		public static void MouseUp(Vector3 screenPosition) {
			MousePosition = screenPosition;
			MouseHeld = false;
			GameObject target = mouseTarget;
			mouseTarget = null;
			if (target != null && target.activeInHierarchy) {
				target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			}
		}
		public static void Click(GameObject target) { Click(target, MousePosition); }
		public static void Click(GameObject target, Vector3 screenPosition) {
			MouseDown(target, screenPosition);
			MouseUp(screenPosition);
		}

		public static Touch Finger(int id, Vector2 position, TouchPhase phase) {
			return new Touch { fingerId = id, position = position, phase = phase, tapCount = 1 };
		}

		// a collider enters a trigger: both objects hear of it, as with the engine's physics
		public static void TriggerEnter(Collider trigger, Collider other) {
			trigger.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			other.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
		}
	}
}
