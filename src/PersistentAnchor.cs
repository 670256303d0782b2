/*
 * Lazily creates one object that persists across scene loads and returns its transform as a shared
 * parent. The created flag keeps repeated calls from making duplicates.
 */
using UnityEngine;

public static class PersistentAnchor {

	static Transform anchor ;
	static bool created = false ;

	public static Transform Get() {
		if (created == false) {
			Create();
		}
		return anchor;
	}

	public static void Create() {
		if (created == false) {
			GameObject anchorGO = new GameObject("PersistentAnchor");
			GameObject.DontDestroyOnLoad(anchorGO);
			anchor = anchorGO.transform;
			created = true;
		}
	}

}
