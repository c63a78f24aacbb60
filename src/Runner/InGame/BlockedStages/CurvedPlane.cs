/*
 * Builds a flat ribbon mesh along the LaneBase on the same object. Bake adds a MeshFilter and
 * MeshRenderer. BakeMesh samples the lane at 31 evenly spaced times, lays a row of four
 * cross-section vertices at each sample, and joins neighbouring rows into quads. The three strips
 * follow the left sub-lane, the lane itself and the right sub-lane, and a strip loses its quads
 * where its lane reports a negative area.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Runner.InGame.BlockedStages
{
	public class CurvedPlane : MonoBehaviour
	{
		#region serialized properties
		[SerializeField] Material	mat;
		[SerializeField] [Range(0.01f, 10.0f)] float m_width = 1.0f;
		#endregion

		/// <summary>
		/// Cross-section in lane space: four points from -0.5 to +0.5, a third apart, forming three
		/// strips and raised 0.0001 above the lane; they are scaled by m_width when placed.
		/// </summary>
		Vector3[] m_vertices = new Vector3[]
		{
			new Vector3(-0.5f, 0.0001f, 0.0f),
			new Vector3(-1.0f / 6.0f, 0.0001f, 0.0f),
			new Vector3(+1.0f / 6.0f, 0.0001f, 0.0f),
			new Vector3(+0.5f, 0.0001f, 0.0f),
		};

		public Material material
		{
			get { return mat; }
			set { mat = value; }
		}

		public float width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		void BakeIfNeeded()
		{
			// Bakes only in play mode and only when no MeshFilter exists yet, so an already baked
			// object is left alone.
			if (Application.isPlaying) {
				if (!GetComponent<MeshFilter>()) {
					Bake();
				}
			}
		}

		#region private members

		private LaneBase centerLane
		{
			get { return GetComponent<LaneBase>(); }
		}
		private LaneBase rightLane
		{
			get
			{
				return GetComponentsInChildren<SubLane>().Where(x => x.offset == Vector3.right).FirstOrDefault();
			}
		}
		private LaneBase leftLane
		{
			get
			{
				return GetComponentsInChildren<SubLane>().Where(x => x.offset == Vector3.left).FirstOrDefault();
			}
		}
		#endregion


		#region public members
		public MeshFilter Bake()
		{
			MeshFilter mf = gameObject.AddComponent<MeshFilter>();
			gameObject.AddComponent<MeshRenderer>();
			renderer.sharedMaterial = mat;

			Mesh mesh = new Mesh();
			BakeMesh(mesh);
			mf.sharedMesh =  mesh;

			return mf;
		}

		void BakeMesh(Mesh mesh)
		{
			// generate mesh start
			mesh.Clear();

			var lane = GetComponent<LaneBase>();

			lane.RebuildPointIfNeeded();

		    float[] idx = lane.GetTimes(30).ToArray();

			List<Vector3> vertices = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();		// Like (0, 10), not [0, 1]
			List<int> triangles = new List<int>();

		    float distance = 0f;
			for (int i = 0; i < idx.Length; ++i)
			{
				Quaternion quat = lane.GetRotationAtTime(idx[i]);
				Vector3 point = lane.GetPointAtTime(idx[i]);

				// Distance adds chord lengths in units of width; for example, samples 2 apart with
				// width 0.5 add 4 to the V coordinate.
				float length = i == 0 ? 0 : (point - lane.GetPointAtTime(idx[i - 1])).magnitude;
			    distance += length/ m_width;

				for (int j = 0; j < m_vertices.Length; ++j)
				{
					vertices.Add(point + quat * m_vertices[j] * m_width);
				        
					uvs.Add(new Vector2((float)j/(m_vertices.Length - 1), distance));
				}
			}

			// Strip j, between vertices j and j+1, is tested against lanes[j], so a missing
			// sub-lane never hides its strip.
			LaneBase[] lanes = new LaneBase[]
			{
				leftLane,
				centerLane,
				rightLane,
			};
			for (int i = 1; i < idx.Length; ++i)
			{
				for (int j = 0; j < m_vertices.Length - 1; ++j)
				{
					if (lanes[j] != null && (lanes[j].IsNegative(idx[i]) || lanes[j].IsNegative(idx[i -1])))
					{
						continue;
					}

					int j_a = j;
					int j_b = (j + 1) % m_vertices.Length;

					// These are row start indices; for example, i=1 and j=0 give the triangles
					// (0,5,1) and (5,0,4).
					int i_a = (i - 1) * m_vertices.Length;
					int i_b = (i - 0) * m_vertices.Length;

					triangles.Add(i_a + j_a);
					triangles.Add(i_b + j_b);
					triangles.Add(i_a + j_b);

					triangles.Add(i_b + j_b);
					triangles.Add(i_a + j_a);
					triangles.Add(i_b + j_a);
				}
			}

			// Points are built in world space and converted to local space, because the mesh is
			// drawn with this object's transform.
			mesh.vertices = vertices.Select(x => transform.InverseTransformPoint(x)).ToArray();
			mesh.uv = uvs.ToArray();
			mesh.triangles = triangles.ToArray();

			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
		}

		#endregion
	}
}
