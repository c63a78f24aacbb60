/*
 * Draws a gizmo preview of a Vector3Interpolation through child transforms named "0", "1" and so
 * on, stopping at the first missing name or after 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Runner.InGame.BlockedStages
{
	public class InterpolationTester : MonoBehaviour
	{
		Vector3Interpolation m_interpolator = new Vector3Interpolation();

		IEnumerable<Vector3> points
		{
			get
			{
				for (int i = 0; i < 100; ++i)
				{
					Transform t = transform.Find(i.ToString());
					if (t == null)
					{
						yield break;
					}
					yield return t.position;
				}
			}
		}

		void ResetPoints()
		{
			m_interpolator = new Vector3Interpolation();
			int t = 0;
			foreach (var point in points)
			{
				// Each point's time is its index, so times run from 0 to count-1.
				m_interpolator.Add(point, t++);
			}
		}

		void OnDrawGizmos()
		{
			ResetPoints();

			foreach (var point in points)
			{
				Gizmos.DrawWireSphere(point, 1f);
			}

			// The curve is drawn as 100 line segments spanning minTime to maxTime.
			float Length = m_interpolator.maxTime - m_interpolator.minTime;
			for (int k = 1; k <= 100; ++k)
			{
				float t1 = ((k - 1) / 100f) * Length + m_interpolator.minTime;
				float t2 = (k / 100f) * Length + m_interpolator.minTime;
				Gizmos.DrawLine(m_interpolator.Get(t1), m_interpolator.Get(t2));
			}
		}
	}
}
