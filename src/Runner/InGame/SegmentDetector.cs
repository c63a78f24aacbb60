/*
 * Tracks which segment a runner stands on by sweeping a sphere between its previous and current
 * positions on each Update. A hit on a new segment fires a leave event for the old one, then an
 * attach event with the lane point to snap to. While attached, a sweep that touches no segment at
 * all counts as walking off.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class SegmentDetector
	{
		Vector3 m_lastPos;
		/// <summary>
		/// Starting far above makes the first sweep come down onto whatever lies below the first
		/// position.
		/// </summary>
		Vector3 m_currentPos = Vector3.up * 10000f;
		Segment m_currentSegment;
		Segment m_lastSegment;

		public event System.Action<Segment> OnLeaveSegment = (_ => { });
		public event System.Action<Segment, Vector3> OnAttachSegment = ((_, __) => { });

		public Segment currentSegment
		{
			get { return m_currentSegment; }
		}

		public Segment referencingSegment
		{
			// While airborne this is the segment just left, so turns still use its lanes.
			get { return attached ? m_currentSegment : m_lastSegment; }
		}

		public bool attached { get; private set; }

		public bool hasSegment
		{
			get
			{
				return m_currentSegment != null;
			}
		}

		public void Init()
		{
			attached = true;
		}

		public void Update(Vector3 pos)
		{
			// update
			m_lastPos = m_currentPos;
			m_currentPos = pos;

			SegmentTest();
		}

		public void Leave()
		{
            m_lastSegment = m_currentSegment;
			m_currentSegment = null;
			attached = false;
			OnLeaveSegment.Invoke(m_lastSegment);
		}

		void SegmentTest()
		{
			Segment segment;
			Vector3 crossPoint;
			bool needToAttach = RetrieveSegment(out segment, out crossPoint);
			if(needToAttach == false)
			{
				return;
			}

			SetSegment(segment, crossPoint);
		}

		private void SetSegment(Segment seg, Vector3 crossPoint)
		{
			attached = true;

			m_lastSegment = m_currentSegment;
			m_currentSegment = seg;

			if (m_lastSegment)
			{
				OnLeaveSegment.Invoke(m_lastSegment);
			}

			crossPoint = m_currentSegment.FindNearestCrossPoint(crossPoint);

			OnAttachSegment.Invoke(m_currentSegment, crossPoint);
		}

        /// <summary>
        /// The sweep starts 0.5 above the old position. The current segment is ignored. The segment
        /// just left is ignored too, unless nothing is attached, so a runner can land back on it.
        /// </summary>
        bool RetrieveSegment(out Segment seg, out Vector3 crossPoint)
        {
            seg = null;
            crossPoint = Vector3.zero;
			bool hadCollider = false;

            Vector3 rotPoint = m_lastPos + Vector3.up * 0.5f;

            Vector3 cast = m_currentPos - rotPoint;
            foreach (var hit in Physics.SphereCastAll(rotPoint, 0.1f, cast.normalized, cast.magnitude, 1 << LayerMask.NameToLayer("Segment")))
            {
				hadCollider = true;
                Segment hitSegment = hit.transform.GetComponent<SegmentCollider>().segment;
                if (hitSegment != this.currentSegment)
                {
                    if (hitSegment != this.currentSegment && hitSegment != m_lastSegment ||
                        (this.currentSegment == null))
                    {
                        seg = hitSegment;
                        crossPoint = hit.point;
                        return true;
                    }
                }
            }

			if(m_currentSegment != null && !hadCollider)
			{
				Leave();
			}

            return false;
        }
	}
}
