/*
 * Shows progress by shrinking the bar's X scale and its texture's X tiling together, so the
 * texture is cropped rather than squeezed.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour {
	public Transform tf;
	private Material barMaterial;
	private Vector2 currentTextureScale;
	private Vector3 initialScale;

	/// <summary>
	/// Must run before SetProgress, which needs this material and the starting scale.
	/// </summary>
	public void Init () {
		barMaterial = tf.renderer.material;
		currentTextureScale = barMaterial.mainTextureScale;
		initialScale = tf.localScale;
	}

	public void SetProgress (float progress) {
		// Out-of-range values are clamped. A value of 0.5 gives half the width and half the
		// texture.
		progress = Mathf.Clamp01(progress);
		tf.localScale = new Vector3(initialScale.x * progress, initialScale.y, initialScale.z);
		currentTextureScale.x = progress;
		barMaterial.mainTextureScale = currentTextureScale;
	}
}
