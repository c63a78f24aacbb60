/*
 * Places m_amount copies of the holder's prefab along m_lane between normalized lane times m_start
 * and m_end. The copies can be lifted into an arc of height m_wave. Bake and OnDrawGizmos walk the
 * same positions and apply the same offsets, so the gizmos preview the positions Start will use.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Runner.InGame.BlockedStages
{
	[AddComponentMenu("Runner/RPlaceHolderSequence")]
	public class PlaceHolderSequence : PlaceHolder
	{
		[SerializeField] LaneBase m_lane;
		[SerializeField] float m_wave;

		[SerializeField, Range(0, 1)] float m_start = 0.2f, m_end = 0.8f;
		[SerializeField] int m_amount = 3;
		[SerializeField] Vector3 m_offset = Vector3.zero;

		void Start()
		{
			Bake();
		}

		/// <summary>
		/// Hides the base Bake. Each copy takes the lane's point and rotation at its time instead
		/// of the holder's origin.
		/// </summary>
		void Bake()
		{
			foreach(var i in GetPositions().Select((p, i) => new {pos = p, i = i}))
			{
				// x runs from 0 to 1 across the copies. With 3 copies x is 0, 0.5 and 1, so
				// sin(x·π) lifts only the middle one by the full m_wave. With 1 copy the divisor
				// is Max(1, 0) = 1 and x is 0.
				var x = (float)i.i / (Mathf.Max(1, GetPositions().Count() - 1));

				var pos = i.pos;
				var go = Create();
				go.transform.parent = transform;
				go.transform.position = m_lane.GetPointAtTimeImpl(pos);
				go.transform.rotation = m_lane.GetRotationAtTimeImpl(pos);
				// The world pose from the lane is set first. Offset and arc are then added in the
				// holder's local space.
				go.transform.localPosition += m_offset + Vector3.up * m_wave * Mathf.Sin(x * Mathf.PI);
			}
		}

		/// <summary>
		/// The end is exclusive because p = i/amount. Start 0.2, end 0.8 and amount 3 give 0.2, 0.4
		/// and 0.6. An amount of zero or less yields nothing.
		/// </summary>
		IEnumerable<float> GetPositions()
		{
			for(int i=0 ; i<m_amount ; i++)
			{
				var p = (float)i / (float)m_amount;
				var pos = (m_end - m_start) * p + m_start;
				yield return pos;
			}
		}

		void OnDrawGizmos()
		{
			// Nothing can be sampled until a lane is assigned.
			if(!m_lane)return;

			foreach(var i in GetPositions().Select((p, i) => new {pos = p, i = i}))
			{
				var x = (float)i.i / (Mathf.Max(1, GetPositions().Count() - 1));

				var pos = i.pos;
				Gizmos.matrix = m_lane.GetMatrixAtTimeImpl(pos);
				Gizmos.color = color;
				Gizmos.DrawWireCube(Vector3.up * 0.25f + m_offset + Vector3.up * m_wave * Mathf.Sin(x * Mathf.PI), new Vector3(0.5f, 0.5f, 0.5f));
			}
		}
	}
}
