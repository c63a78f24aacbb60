/*
 * Chooses how a lane is meshed. Bake adds a CurvedPlane of m_width with the road material for
 * Road; otherwise it adds a CurvedPipe given the pipe mesh and material.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class CurvedMesh : MonoBehaviour
	{
		public enum Type
		{
			Road,
			Pipe,
		}

		[SerializeField] Type m_type = Type.Road;
		[SerializeField] int m_width = 1;

		public void Bake(Material roadMat, Material pipeMat, Mesh pipeMesh)
		{
			if (m_type == Type.Road) {
				var plane = gameObject.AddComponent<CurvedPlane>();
				plane.width = m_width;
				plane.material = roadMat;
			} else {
				var pipe = gameObject.AddComponent<CurvedPipe>();
				pipe.mesh = pipeMesh;
				pipe.material = pipeMat;
			}
		}
	}
}
