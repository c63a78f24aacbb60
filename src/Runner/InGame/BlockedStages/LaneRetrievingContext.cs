/*
 * Records which lane a segment hit belongs to, from the collider's grandparent, and the position
 * along it given by that lane's GetPosition; worldPosition re-evaluates the lane point on each
 * read.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class LaneRetrievingContext
	{
		public LaneRetrievingContext(Vector3 fromPosition, RaycastHit hit)
		{
			m_lane = hit.collider.transform.parent.parent.GetComponent<LaneBase>();
			m_position = m_lane.GetPosition(fromPosition, hit);
		}

		private LaneBase	m_lane;
		public LaneBase lane
		{
			get {return m_lane;}
		}
		private float		m_position;
		public float position
		{
			get {return m_position;}
		}

		public Vector3 worldPosition
		{
			get {return m_lane.GetPointAtTime(position);}
		}
	}
}
