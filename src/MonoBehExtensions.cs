using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Invoke/coroutine calls that take methods instead of names. Task invokes run, like the engine's own
/// invokes, in scaled time and also while the owner is inactive or disabled; a hidden runner kept
/// across scenes fires them and drops those whose owner was destroyed.
/// </summary>
public static class MonoBehExtensions {
	public delegate void Task();

	class Entry {
		public MonoBehaviour owner;
		public Task task;
		public float due;
		public float repeatRate; // < 0: once
	}

	class Runner : MonoBehaviour {
		public List<Entry> entries = new List<Entry>();

		void Update() {
			float now = Time.time;
			entries.RemoveAll(e => e.owner == null);
			foreach (Entry entry in entries.FindAll(e => e.due <= now)) {
				if (!entries.Contains(entry) || entry.owner == null) {
					continue; // cancelled or destroyed by a task fired before it
				}
				if (entry.repeatRate < 0f) {
					entries.Remove(entry);
				} else {
					entry.due += entry.repeatRate;
				}
				entry.task();
			}
		}
	}

	static Runner runner;

	static List<Entry> Entries {
		get {
			if (runner == null) {
				GameObject go = new GameObject("MonoBehExtensionsRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			return runner.entries;
		}
	}

	public static void Invoke(this MonoBehaviour mb, Task task, float time) {
		Entries.Add(new Entry { owner = mb, task = task, due = Time.time + time, repeatRate = -1f });
	}

	public static void InvokeRepeating(this MonoBehaviour mb, Task task, float time, float repeatRate) {
		Entries.Add(new Entry { owner = mb, task = task, due = Time.time + time, repeatRate = repeatRate });
	}

	public static void CancelInvoke(this MonoBehaviour mb, Task task) {
		Entries.RemoveAll(e => e.owner == mb && e.task == task);
	}

	public static void Reinvoke(this MonoBehaviour mb, Task task, float time) {
		mb.CancelInvoke(task);
		mb.Invoke(task, time);
	}

	public static void ReinvokeRepeating(this MonoBehaviour mb, Task task, float time, float repeatRate) {
		mb.CancelInvoke(task);
		mb.InvokeRepeating(task, time, repeatRate);
	}

	public static Coroutine StartCoroutine(this MonoBehaviour mb, Func<IEnumerator> routine) {
		return mb.StartCoroutine(routine());
	}

	/// <summary> Stops the running coroutine of that method (started by name) and starts it again. </summary>
	public static Coroutine RestartCoroutine(this MonoBehaviour mb, Func<IEnumerator> routine) {
		mb.StopCoroutine(routine.Method.Name);
		return mb.StartCoroutine(routine.Method.Name);
	}
}
