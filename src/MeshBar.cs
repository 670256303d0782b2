/*
 * Draws a progress bar by moving a mesh's vertices from index 2 onward, so the bar's width follows
 * the progress value.
 */
using UnityEngine;

public class MeshBar : MonoBehaviour
{
		private Mesh mesh;
		private float startPos, range;
		private Vector3[] verts;
		private bool initialized;

		void Awake ()
		{
				if (!initialized)
						Init ();
		}

		private void Init ()
		{
				mesh = GetComponent<MeshFilter> ().mesh;
				verts = mesh.vertices;
				startPos = verts [0].x;
				range = verts [2].x - startPos + 0.035f;
				initialized = true;
		}

		public void SetProgress (float progress)
		{
				if (!initialized)
						Init ();

				float diff = verts [2].x - startPos;
				for (int i = 2; i < verts.Length; i++) {
						// Vertex 2 lands at startPos + (progress + 0.01) * range, and later
						// vertices shift by the same amount. For example, with startPos 0 and
						// vertex 2 at 1, range is 1.035, and progress 0.5 puts it at 0.528.
						verts [i].x -= diff - (progress + 0.01f) * range;
				}

				mesh.vertices = verts;
		}
}
