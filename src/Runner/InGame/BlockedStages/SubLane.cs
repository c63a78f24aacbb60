/*
 * Defines a lane that follows a window of another lane. Its own parameter from 0 to 1 is remapped
 * into the span between start and end on the source lane. Each point is then shifted by an offset
 * rotated into the source lane's frame. Rotation and up vector come straight from the source lane
 * at the remapped parameter, so the sub-lane runs parallel to it.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class SubLane : LaneBase
	{
		[SerializeField] private Vector3 m_offset;
		[SerializeField] private LaneBase m_referencingLane;
		[SerializeField, Range(0,1)] private float m_start = 0.2f;
		[SerializeField, Range(0,1)] private float m_end = 0.8f;
		
		public float start
		{
			get { return m_start; }
			set { m_start = value; }
		}
		
		public float end
		{
			get { return m_end; }
			set { m_end = value; }
		}
		
		public Vector3 offset
		{
			get {return m_offset; }
		}
		
		/// <summary>
		/// Picks the source lane in this order: the serialized reference, then a LaneBase on the
		/// parent, then the first other LaneBase in the scene, and otherwise null.
		/// </summary>
		private LaneBase lane
		{
			get
			{
				if (m_referencingLane)
				{
					return m_referencingLane;
				}
				
				if (transform.parent.GetComponent<LaneBase>())
				{
					return transform.parent.GetComponent<LaneBase>();
				}

				foreach (var _lane in FindObjectsOfType(typeof(LaneBase)))
				{
					if (_lane != this)
					{
						return _lane as LaneBase;
					}
				}
				
				return null;
			}
		}
		
		public override bool hasTrickArea
		{
			// True if a TrickArea is attached here, or if the source lane has one and this window
			// reaches exactly its end (end equal to 1).
			get { return GetComponent<TrickArea>() != null || lane.hasTrickArea && m_end == 1.0f; }
		}
		
		private float GetNormalizedPos(float t)
		{
			// Example: start 0.2, end 0.8 and t 0.5 give 0.2 + 0.6 * 0.5 = 0.5. The clamp keeps
			// the result within 0 to 1 for any t.
			var elen = (m_end - m_start);
			return Mathf.Clamp(m_start + elen * t, 0.0f, 1.0f);
		}
		
		public override Vector3 GetPointAtTimeImpl(float t)
		{
			t = GetNormalizedPos(t);
			return lane.GetPointAtTimeImpl(t) + lane.GetRotationAtTimeImpl(t) * m_offset;
		}
		
		public override Quaternion GetRotationAtTimeImpl(float t)
		{
			return lane.GetRotationAtTimeImpl(GetNormalizedPos(t));
		}
		
		public override Vector3 GetUpVecAtTimeImpl(float t)
		{
			return lane.GetUpVecAtTimeImpl(GetNormalizedPos(t));
		}
		
		public override bool CanDrawGizmos()
		{
			return lane != null;
		}
	}
}
