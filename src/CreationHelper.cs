using UnityEngine;

/// <summary> Makes objects and hands back the component the caller wants. </summary>
public static class CreationHelper {

	/// <summary> A new empty object carrying only T, under parent. </summary>
	public static T SpawnScriptInstance<T>(Transform parent) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary> A copy of the prefab (or of Resources/path) under parent, keeping the prefab's local position, rotation and scale. </summary>
	public static T SpawnLocal<T>(Object prefab, Transform parent = null) where T : Component {
		Transform source = ObjectOf(prefab).transform;
		return SpawnLocal<T>(prefab, parent, source.localPosition);
	}

	public static T SpawnLocal<T>(string path, Transform parent = null) where T : Component {
		return SpawnLocal<T>(Resources.Load(path), parent);
	}

	public static T SpawnLocal<T>(string path, Transform parent, Vector3 localPos) where T : Component {
		return SpawnLocal<T>(Resources.Load(path), parent, localPos);
	}

	/// <summary> A copy of the prefab under parent at localPos, keeping the prefab's local rotation and scale. </summary>
	public static T SpawnLocal<T>(Object prefab, Transform parent, Vector3 localPos) where T : Component {
		Transform source = ObjectOf(prefab).transform;
		Transform tf = ObjectOf(Object.Instantiate(prefab)).transform;
		tf.parent = parent;
		tf.localPosition = localPos;
		tf.localRotation = source.localRotation;
		tf.localScale = source.localScale;
		return tf.GetComponent<T>();
	}

	/// <summary> A copy of the prefab at a world position. </summary>
	public static T Spawn<T>(Object prefab, Vector3 position) where T : Component {
		GameObject go = ObjectOf(Object.Instantiate(prefab));
		go.transform.position = position;
		return go.GetComponent<T>();
	}

	public static T Spawn<T>(string path) where T : Component {
		return ObjectOf(Object.Instantiate(Resources.Load(path))).GetComponent<T>();
	}

	// a prefab reference is either its GameObject or one of its components
	static GameObject ObjectOf(Object obj) {
		GameObject go = obj as GameObject;
		return go != null ? go : ((Component)obj).gameObject;
	}
}
