// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Application, Debug, attributes and
// the device facts; every value that the device or the player gives is set by the host (see Host).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Adds up the frame steps that the host hands in, the same as unscaledTime, so it stays
		/// still between frames. Unity's realtimeSinceStartup reads the real clock instead.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return Engine.frameCount; } }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale {
			get { return scale; }
			set { scale = Math.Max(0f, value); }
		}

		internal static void Advance(float dt) {
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * scale;
			time += deltaTime;
		}

		internal static void Reset() {
			scale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public class Gyroscope {
		public bool enabled { get; set; }
		public float updateInterval { get; set; }
		public Vector3 gravity { get { return Host.Gravity; } }
		/// <summary>
		/// This stub always gives the identity rotation, whereas Unity reports the device's
		/// measured attitude.
		/// </summary>
		public Quaternion attitude { get { return Quaternion.identity; } }
	}

	public static class Input {
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Gyroscope gyroscope = new Gyroscope();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// This is true only in the frame the host pressed the key, just like GetKeyDown, while
		/// Unity's GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && Host.MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.MouseHeld && down.Contains(KeyCode.Mouse0); }
		/// <summary>
		/// This is always false, so a release is never reported; Unity returns true in the frame a
		/// button is let go.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return false; }
		public static int touchCount { get { return Host.Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])Host.Touches.Clone(); } }
		public static Touch GetTouch(int index) { return Host.Touches[index]; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 acceleration { get { return Host.Acceleration; } }
		public static Gyroscope gyro { get { return gyroscope; } }

		internal static void BeginFrame() {
			down.Clear();
			foreach (KeyCode k in Host.pressedKeys) down.Add(k);
			Host.pressedKeys.Clear();
		}
		internal static void EndFrame() { down.Clear(); }
	}

	public static class Screen {
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		/// <summary>
		/// This is a fixed value here, unlike Unity, which reports the device's own screen density.
		/// </summary>
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application {
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static NetworkReachability internetReachability { get { return Host.Reachability; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		/// <summary>
		/// This is the program's own folder, while Unity gives a per-user data folder chosen by the
		/// platform.
		/// </summary>
		public static string persistentDataPath { get { return AppContext.BaseDirectory; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevel(int index) { LoadLevel(Host.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Host.SceneName(index)); }
		public static void Quit() { Host.QuitRequested = true; }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "Host"; } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static string deviceUniqueIdentifier { get { return "host"; } }
		public static bool supportsAccelerometer { get { return Host.SupportsAccelerometer; } }
		public static bool supportsGyroscope { get { return Host.SupportsGyroscope; } }
		public static bool supportsShadows { get { return false; } }
	}

	public static class Handheld {
		public static void ClearShaderCache() { }
	}

	public static class Debug {
		public static void Log(object message) { Host.Write("log", message); }
		public static void LogWarning(object message) { Host.Write("warning", message); }
		public static void LogError(object message) { Host.Errors.Add(Convert.ToString(message)); Host.Write("error", message); }
		public static void LogException(Exception e) { LogError(e.ToString()); }
	}

	// immediate-mode GUI: nothing is drawn; a Box's text is kept for the host, a Button answers the host's clicks
	public sealed class GUILayoutOption { }
	public static class GUILayout {
		public static void Box(string text, params GUILayoutOption[] options) { Host.GuiTexts.Add(text); }
		public static void Label(string text, params GUILayoutOption[] options) { Host.GuiTexts.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) {
			Host.GuiTexts.Add(text);
			return Host.guiClicks.Remove(text);
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
