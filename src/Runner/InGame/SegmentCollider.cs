/*
 * Maps a hit collider's object back to its owning Segment.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class SegmentCollider : MonoBehaviour
	{
		[SerializeField]
		Segment m_segment;

		public Segment segment
		{
			get { return m_segment; }
		}
	}
}
