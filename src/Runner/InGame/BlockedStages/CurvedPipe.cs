/*
 * Builds a pipe mesh by sweeping a cross-section along a lane's curve. The section is the vertex
 * list of the assigned mesh in reverse order, rotated and placed at each sampled time.
 * Neighbouring rings are joined with two triangles per edge. U runs across each ring in a narrow
 * band offset by the lane group, and V follows the distance travelled along the curve. Bake adds a
 * MeshFilter and a MeshRenderer and returns the filter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Runner.InGame.BlockedStages
{
	public class CurvedPipe : MonoBehaviour
	{
		const float scale = 1f;

		[SerializeField] Material mat;
		public Material material { get { return mat; } set { mat = value; } }

		[SerializeField] Mesh m_mesh;
		public Mesh mesh { get { return m_mesh; } set { m_mesh = value; } }
		
		/// <summary>
		/// Default square section; BakeMesh replaces it with m_mesh's vertices before they are
		/// used.
		/// </summary>
		Vector3[] m_vertices = new Vector3[] {
			new Vector3(0f, 0f, 0f),
			new Vector3(0.5f, -0.5f, 0f),
			new Vector3(0f, -1f, 0f),
			new Vector3(-0.5f, -0.5f, 0f),
		};

		void BakeIfNeeded()
		{
			if (Application.isPlaying == false) {
				return;
			}
			if (GetComponent<MeshFilter>() == null) {
				Bake();
			}
		}

		public MeshFilter Bake()
		{
			var meshFilter = gameObject.AddComponent<MeshFilter>();
			gameObject.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = mat;
			
			var mesh = new Mesh();
			BakeMesh(mesh);
			
			meshFilter.sharedMesh = mesh;

			return meshFilter;
		}
		
		void BakeMesh(Mesh mesh)
		{
			// Only the vertex positions of m_mesh are used, in reverse order; its triangles are
			// ignored.
			m_vertices = m_mesh.vertices.Reverse().ToArray();

			mesh.Clear();
			
			var curvedLane = GetComponent<LaneBase>();
			curvedLane.RebuildPointIfNeeded();

			float[] times = curvedLane.GetTimes(28).ToArray();
			
			var vertices = new List<Vector3>();
			var texcoords = new List<Vector2>();
			var triangles = new List<int>();

			// Group 0 gives 0.1 and group 1 gives 0.43; each ring's U then spans from top + 0.05
			// to top + 0.15.
			float top = ((curvedLane.group*0.33f)+0.1f);
			
			float length = 0f;

			for (int i = 0; i < times.Length; i++) {
				// 中心点座標
				var rot = curvedLane.GetRotationAtTime(times[i]);
				var pos = curvedLane.GetPointAtTime(times[i]);
				
				if (i > 0) {
					length += (curvedLane.GetPointAtTime(times[i]) - curvedLane.GetPointAtTime(times[i-1])).magnitude;
				}
					
				for (int j = 0; j < m_vertices.Length; j++) {
					vertices.Add(pos + rot*m_vertices[j]*scale);
					
					// V is the running arc length, so the texture repeats along the pipe in world
					// units.
					texcoords.Add(new Vector2((float)j/(float)(m_vertices.Length-1) * 0.1f + 0.05f + top, length));
				}
			}
			
			for (int i = 1; i < times.Length; i++) {
				for (int j = 0; j < m_vertices.Length; j++) {
					var j1 = j;
					// The modulo wraps the last section vertex back to the first, which closes the
					// ring.
					var j2 = (j+1)%m_vertices.Length;
					var i1 = (i-1) * m_vertices.Length;
					var i2 = (i)   * m_vertices.Length;
					
					// Two triangles per quad. With 4 section vertices, at i = 1 and j = 3 the
					// indices are (3,4,0) and (4,3,7).
					triangles.Add(i1+j1);
					triangles.Add(i2+j2);
					triangles.Add(i1+j2);
					
					triangles.Add(i2+j2);
					triangles.Add(i1+j1);
					triangles.Add(i2+j1);
				}
			}
			
			// Ring points are built in world space from the lane and converted to this object's
			// local space here.
			mesh.vertices = vertices.Select(x => transform.InverseTransformPoint(x)).ToArray();
			mesh.uv = texcoords.ToArray();
			mesh.triangles = triangles.ToArray();
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
		}
	}
}
