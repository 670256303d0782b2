// Stand-in for the Unity engine (UnityEngine): the built-in components and assets. Rendering, audio and
// physics are plain here: they keep the values the scripts set and draw, play or simulate nothing.
// Cameras do the real screen/world math of orthographic and perspective views; a BoxCollider answers a
// ray against its box (touches); Physics.Raycast finds nothing (there is no physics world).
using System;

namespace UnityEngine {
	public class Shader : Object {
		/// <summary>
		/// Always gives a new Shader carrying the name, while Unity's Shader.Find returns null for
		/// a name it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Cubemap : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object {
		public float length;
	}
	public class PhysicMaterial : Object { }
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
	}

	public class Material : Object {
		readonly System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
		public Shader shader;

		public Material() { color = Color.white; }
		public Material(Material source) : this() {
			foreach (var p in source.properties) properties[p.Key] = p.Value;
			shader = source.shader;
			name = source.name;
		}
		public Material(Shader shader) : this() { this.shader = shader; }

		public Color color { get { return GetColor("_Color"); } set { properties["_Color"] = value; } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { properties["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; }

		/// <summary>
		/// True for any property set so far and for _MainTex, while Unity asks the shader.
		/// </summary>
		public bool HasProperty(string name) { return properties.ContainsKey(name) || name == "_MainTex"; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { object v; return properties.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public Texture GetTexture(string name) { object v; properties.TryGetValue(name, out v); return v as Texture; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material shared;
		[NonSerialized] bool instanced;

		// without art every renderer shows a blank placeholder material
		public Material sharedMaterial {
			get { return shared ?? (shared = new Material { name = "Placeholder" }); }
			set { shared = value; instanced = false; }
		}
		public Material material {
			get {
				if (!instanced) { shared = new Material(sharedMaterial); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		/// <summary>
		/// One slot only: getting gives a single-element array and setting keeps just value[0],
		/// while Unity keeps one material per slot.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public Material[] sharedMaterials { get { return new[] { sharedMaterial }; } set { if (value.Length > 0) sharedMaterial = value[0]; } }
		/// <summary>
		/// A box at the transform's position sized by its lossyScale, not the mesh's extent that
		/// Unity uses.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// True whenever enabled and active, while Unity's isVisible also needs some camera to
		/// render it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
		/// <summary>
		/// Both properties share one Mesh here, while Unity's mesh getter makes a copy of the
		/// shared mesh on first use.
		/// </summary>
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component {
		string shown = "";
		public Color color = Color.white;
		public TextAnchor anchor;
		public float characterSize = 1f;

		public string text {
			get { return shown; }
			set {
				if (shown == value) return;
				shown = value;
				if (Host.TextChanged != null) Host.TextChanged(this, value);
			}
		}
	}

	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public int eventMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera[] allCameras {
			get { return Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); }
		}

		/// <summary>
		/// Taken from the whole screen, ignoring rect, which Unity's aspect takes into account.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight(float distance) {
			return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = HalfHeight(p.z);
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f) h = 1e-6f;
			return new Vector3((local.x / (h * aspect) + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }

		public Ray ScreenPointToRay(Vector3 p) {
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			return enabled && gameObject.activeInHierarchy && Hit(ray, ref hitInfo, maxDistance);
		}

		/// <summary>
		/// Only BoxCollider overrides this, so rays never hit a SphereCollider, MeshCollider or
		/// WheelCollider here, unlike in Unity.
		/// </summary>
		internal virtual bool Hit(Ray ray, ref RaycastHit hit, float maxDistance) { return false; }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// the ray in the box's own space against its faces (slabs)
		internal override bool Hit(Ray ray, ref RaycastHit hit, float maxDistance) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float half = Math.Abs(size[i]) * 0.5f;
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < -half || o[i] > half) return false;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			float t = near >= 0f ? near : far;
			if (near > far || t < 0f) return false;
			Vector3 point = transform.TransformPoint(o + d * t + center);
			float distance = Vector3.Distance(ray.origin, point);
			if (distance > maxDistance) return false;
			hit.point = point;
			hit.distance = distance;
			hit.collider = this;
			return true;
		}
	}

	public class MeshCollider : Collider { }
	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
	}
	public class WheelCollider : Collider { }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or Pause, while in Unity it turns false once a
		/// non-looping clip has ended.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
