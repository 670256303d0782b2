/*
 * Sets only the alpha of a material's color; Color is a struct, hence the write-back.
 */
using UnityEngine;

public static class MaterialExtensions {
	public static void SetAlpha(this Material mat, float alpha) {
		Color color = mat.color;
		color.a = alpha;
		mat.color = color;
	}
}
