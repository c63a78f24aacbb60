/*
 * Describes the area a block offers for buildings. The box is m_width wide, 40 high and as deep as
 * the block's zLength, centred on the block's center, and is drawn as a translucent green gizmo in
 * the editor.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class BlockHelper : MonoBehaviour
	{
		[SerializeField] float m_width = 80f;
		[SerializeField, Range(0f, 0.0625f)] float m_blockDensity = 0.0625f;
		[SerializeField] float m_laneVolume = 2f;

		public float width { get { return m_width; } }
		public float blockDensity { get { return m_blockDensity; } }
		public float laneVolume { get { return m_laneVolume; } }

		public Block block {
			get {
				return GetComponent<Block>();
			}
		}

		public Vector3 center { get { return block.center; } }

		public Vector3 size {
			get {
				return new Vector3(m_width, 40f, block.zLength);
			}
		}

		void OnDrawGizmos()
		{
			Gizmos.color = new Color(0f, .5f, 0f, .5f);
			Gizmos.DrawCube(center, size);
		}

		public Vector3 GetRandomBuildingPosition()
		{
			// Picks a uniform point at y = 0 inside the box's x and z extent; with width 80 and
			// center x 0, x falls in [-40, 40].
			return new Vector3(Random.Range(block.center.x - m_width*.5f, block.center.x + m_width*.5f), 0f, Random.Range(block.center.z - block.zLength*.5f, block.center.z + block.zLength*.5f));
		}
	}
}
