// Stand-in for the iTween tweening plug-in: a small working replacement (move, scale, rotate, fade over scaled time).
using System;
using System.Collections;
using UnityEngine;

// One component per tween, added to the tweened object; it runs in its own Update over Time.deltaTime.
public class iTween : MonoBehaviour {
	/// <summary>
	/// Only four ease types exist in this stub, while iTween's own EaseType has many more.
	/// </summary>
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeInOutCubic }

	enum Kind { Move, Scale, Rotate, Fade }

	static int created;
	readonly int serial = ++created;
	Kind kind;
	Hashtable args;
	float time, delay, elapsed, alpha;
	bool local, isFrom, running;
	EaseType ease;
	Vector3 from, to;
	Renderer[] rends;
	float[] fromA, toA;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Move, args).to = (Vector3)Arg(args, "position");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		Launch(target, Kind.Scale, Hash("scale", scale, "time", time)).to = scale;
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		ScaleFrom(target, Hash("scale", scale, "time", time));
	}

	// Sets the given scale now and tweens back to the present one.
	public static void ScaleFrom(GameObject target, Hashtable args) {
		iTween t = Launch(target, Kind.Scale, args);
		t.isFrom = true;
		t.to = t.Read();
		t.from = (Vector3)Arg(args, "scale");
		t.Write(t.from);
	}

	// "rotation" is a Vector3 of euler angles.
	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Rotate, args).to = (Vector3)Arg(args, "rotation");
	}

	public static void FadeTo(GameObject target, float alpha, float time) {
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	// Tweens the alpha of renderer.material.color on the object and its children.
	public static void FadeTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Fade, args).alpha = Num(args, "alpha", Num(args, "amount", 0f));
	}

	// Sets the given alpha now and tweens back to each renderer's present one.
	public static void FadeFrom(GameObject target, Hashtable args) {
		iTween t = Launch(target, Kind.Fade, args);
		t.isFrom = true;
		t.rends = target.GetComponentsInChildren<Renderer>();
		t.toA = Alphas(t.rends);
		t.fromA = new float[t.rends.Length];
		for (int i = 0; i < t.rends.Length; i++) t.fromA[i] = Num(args, "amount", Num(args, "alpha", 0f));
		t.Apply(0f);
	}

	public static void Stop(GameObject target) {
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args) {
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Only "time" sets the length in this stub; iTween also takes "speed" in its place, which
		// is ignored here.
		t.time = Num(args, "time", 1f);
		t.delay = Num(args, "delay", 0f);
		object local = Arg(args, "islocal");
		t.local = local != null && Convert.ToBoolean(local);
		object ease = Arg(args, "easetype");
		// A missing easetype gives linear in this stub, unlike iTween, whose default ease is
		// easeOutExpo.
		t.ease = ease != null ? (EaseType)ease : EaseType.linear;
		return t;
	}

	// Keys are case-insensitive.
	static object Arg(Hashtable args, string key) {
		foreach (DictionaryEntry e in args)
			if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
		return null;
	}

	static float Num(Hashtable args, string key, float fallback) {
		object v = Arg(args, key);
		return v != null ? Convert.ToSingle(v) : fallback;
	}

	static float[] Alphas(Renderer[] rends) {
		float[] a = new float[rends.Length];
		for (int i = 0; i < rends.Length; i++) a[i] = rends[i].material.color.a;
		return a;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) Begin();
		float p = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(Curve(p));
		if (p < 1f) return;
		End();
		object method = Arg(args, "oncomplete");
		if (method == null) return;
		GameObject receiver = Arg(args, "oncompletetarget") as GameObject ?? gameObject;
		receiver.SendMessage((string)method, SendMessageOptions.DontRequireReceiver);
	}

	// A tween of the same kind started earlier on this object gives way to this one.
	void Begin() {
		running = true;
		foreach (iTween t in GetComponents<iTween>())
			if (t.enabled && t.kind == kind && t.serial < serial) t.End();
		if (isFrom) return;
		if (kind != Kind.Fade) {
			from = Read();
			return;
		}
		rends = GetComponentsInChildren<Renderer>();
		fromA = Alphas(rends);
		toA = new float[rends.Length];
		for (int i = 0; i < rends.Length; i++) toA[i] = alpha;
	}

	void End() {
		enabled = false;
		Destroy(this);
	}

	float Curve(float p) {
		switch (ease) {
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
			case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
			default: return p;
		}
	}

	void Apply(float p) {
		bool end = p >= 1f;
		if (kind == Kind.Fade) {
			for (int i = 0; i < rends.Length; i++) {
				Color c = rends[i].material.color;
				c.a = end ? toA[i] : Mathf.Lerp(fromA[i], toA[i], p);
				rends[i].material.color = c;
			}
			return;
		}
		Vector3 d = to - from;
		// Each euler angle turns the short way round.
		if (kind == Kind.Rotate) d = new Vector3(Turn(d.x), Turn(d.y), Turn(d.z));
		Write(end ? to : from + d * p);
	}

	static float Turn(float a) {
		return ((a % 360f) + 540f) % 360f - 180f;
	}

	Vector3 Read() {
		Transform tf = transform;
		if (kind == Kind.Scale) return tf.localScale;
		if (kind == Kind.Move) return local ? tf.localPosition : tf.position;
		return local ? tf.localEulerAngles : tf.eulerAngles;
	}

	void Write(Vector3 v) {
		Transform tf = transform;
		if (kind == Kind.Scale) tf.localScale = v;
		else if (kind == Kind.Move) {
			if (local) tf.localPosition = v;
			else tf.position = v;
		} else if (local) tf.localEulerAngles = v;
		else tf.eulerAngles = v;
	}
}
