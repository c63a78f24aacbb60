/*
 * Defines a lane path from a Start and an End child transform. The path is two quadratic Bézier
 * halves joined at the midpoint of two handles: one ahead of Start along its forward axis, one
 * behind End along its back axis. Rotation comes from the path direction and an up vector blended
 * between the two ends.
 */
using UnityEngine;
using System;

namespace Runner.InGame.BlockedStages
{
	/// <summary>
	/// I am Manual lane.
	/// </summary>
	public class Lane : LaneBase
	{
		#region serialized properties

		#endregion

		#region private members
		Transform m_start;
		Transform m_end;
		Transform m_control;
		[SerializeField] [Range(0.25f, 10.0f)]
		float m_hardness = 1.0f;

		/// <summary>
		/// Falls back to this object's transform when no child named Start exists, so start is
		/// never null.
		/// </summary>
		Transform start
		{
			get
			{
				if (m_start == null)
				{
					m_start = transform.Find("Start");
				}

				if (m_start == null)
				{
					m_start = transform;
				}

				return m_start;
			}
		}
		Transform end
		{
			get
			{
				if (m_end == null)
				{
					m_end = transform.Find("End");
				}
				return m_end;
			}
		}
		Transform control
		{
			get
			{
				if (m_control == null)
				{
					m_control = transform.Find("Control");
				}
				return m_control;
			}
		}

		System.Collections.Generic.IEnumerable<Transform> GetPoints()
		{
			for (int i = 0; i < 50; ++i)
			{
				Transform point = transform.Find(string.Format("Point{0:000}", i));
				if (point == null)
				{
					yield break;
				}
				yield return point;
			}
		}
		#endregion

		#region public members
		public override bool hasTrickArea
		{
			get {return GetComponent<TrickArea>() != null;}
		}
		#endregion

		#region singleton
		public override bool CanDrawGizmos()
		{
			return start != null && end != null;
		}

		public override Vector3 GetUpVecAtTimeImpl(float f)
		{
			Vector3 a = start.TransformDirection(Vector3.up);
			Vector3 b = end.TransformDirection(Vector3.up);
			return Vector3.Lerp(a, b, Mathf.Clamp(f, 0.0f, 1.0f));
		}
		public override Quaternion GetRotationAtTimeImpl(float f)
		{
			if (f >= 1.0f)
			{
				return end.rotation;
			}
			if (f <= 0.0f)
			{
				return start.rotation;
			}

			// Direction is a central difference over ±0.001 of raw time; at or beyond the ends,
			// the Start and End rotations are returned instead.
			Vector3 p0 = GetPointAtTimeImpl(f - 0.001f);
			Vector3 p1 = GetPointAtTimeImpl(f + 0.001f);

			return Quaternion.LookRotation(p1 - p0, GetUpVecAtTimeImpl(f));
		}

		public override Vector3 GetPointAtTimeImpl(float f)
		{
			//方式2
			float l = (start.position - end.position).magnitude / 4.0f * m_hardness;

			// Handle length l is a quarter of the Start–End distance times hardness; for example,
			// ends 20 apart with hardness 2 give 10.
			Vector3 p0 = start.position;
			Vector3 p1 = start.position + start.TransformDirection(Vector3.forward) * l;
			Vector3 p2 = end.position + end.TransformDirection(Vector3.back) * l;
			Vector3 p3 = end.position;


			Vector3 p12 = (p1 + p2) / 2.0f;
			if (f < 0.5f)
			{
				// Each half rescales f to its own 0..1; for example, f=0.25 gives u1=0.5 and
				// f=0.75 gives u2=0.5.
				float u1 = Mathf.Clamp(f * 2.0f, 0.0f, 1.0f);
				return Vector3.Lerp(Vector3.Lerp(p0, p1, u1), Vector3.Lerp(p1, p12, u1), u1);
			}
			else
			{
				float u2 = Mathf.Clamp(f * 2.0f - 1.0f, 0.0f, 1.0f);
				return Vector3.Lerp(Vector3.Lerp(p12, p2, u2), Vector3.Lerp(p2, p3, u2), u2);
			}
		}
		#endregion
	}
}
