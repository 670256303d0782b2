// Stand-in for the Unity engine (UnityEngine): Instantiate, a deep copy of a hierarchy with its components
// and their serialized fields; references inside the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Cloner {
		internal static Object Instantiate(Object original) {
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Engine.suspendAwake++;
			GameObject clone;
			try {
				clone = CloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, false);
			} finally {
				Engine.suspendAwake--;
			}
			clone.name = source.name + "(Clone)";
			Engine.WakeAll();
			return go != null ? clone : map[comp];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.selfActive = src.selfActive;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null) {
				dst.transform.parentTransform = parent;
				parent.children.Add(dst.transform);
			}
			dst.transform.localPos = src.transform.localPos;
			dst.transform.localRot = src.transform.localRot;
			dst.transform.localScl = src.transform.localScl;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component copy = Engine.Attach(dst, c.GetType());
				map[c] = copy;
				if (c is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.go, dst.transform, map);
			return dst;
		}

		// the serialized state: public and [SerializeField] fields of the scripts; all fields of the engine's own components
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all) {
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!all && !engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			if (value == null) return null;
			Object obj = value as Object;
			if ((object)obj != null) {
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type type = value.GetType();
			// Any struct or delegate value passes straight to the copy here, while Unity
			// serializes neither delegates nor structs not marked Serializable.
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType || value is Delegate) return value;
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && type.IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsSerializable) {
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map, true);
				return copy;
			}
			// A value of a class not marked Serializable stays shared between original and copy
			// here, while Unity does not serialize such a field at all.
			return value;
		}
	}
}
