/*
 * Extension helpers on LaneBase. They convert between time and distance using the cached total
 * length, sample evenly spaced times, measure length as a sum of chords, test NegativeArea
 * components and draw the lane as gizmos.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	using System.Collections.Generic;
	using System.Linq;

	public static class LaneBaseExtension
	{
		#region distance
		public static float DistanceToTime(this LaneBase lane, float d)
		{
			return d / lane.GetTotalLength();
		}

		public static float TimeToDistance(this LaneBase lane, float t)
		{
			return t * lane.GetTotalLength();
		}
		#endregion

		public static IEnumerable<float> GetTimes(this LaneBase lane)
		{
			return GetTimes(lane, LaneBase.Div);
		}

		/// <summary>
		/// Yields div+1 times including both ends; for example, div=4 gives 0, 0.25, 0.5, 0.75 and
		/// 1.
		/// </summary>
		public static IEnumerable<float> GetTimes(this LaneBase lane, int div)
		{
			for (int i = 0; i <= div; ++i)
			{
				yield return (float)i / div;
			}
		}

		public static float GetRawTotalLength(this LaneBase lane)
		{
			return lane._GetTotalLength(LaneBase.HighDiv);
		}

		public static float _GetTotalLength(this LaneBase lane)
		{
			return lane._GetTotalLength(LaneBase.Div);
		}

		public static float _GetTotalLength(this LaneBase lane, int div)
		{
			// Chords are measured through GetPointAtTime, so any convert table is applied.
			float[] indices = lane.GetTimes(div).ToArray();

			float length = 0;
			for (int i = 1; i < indices.Length; ++i)
			{
				length += (lane.GetPointAtTime(indices[i - 1]) - lane.GetPointAtTime(indices[i])).magnitude;
			}
			return length;
		}

		public static float GetForwardedPosByDistance(this LaneBase lane, float position, float distance)
		{
			// The time offset is distance over total length; for example, length 50, position 0.2
			// and distance 10 give 0.4.
			return position + distance / lane.GetTotalLength();
		}

		public static bool IsNegative(this LaneBase lane, float point)
		{
			// Returns true if any NegativeArea on the same object includes the time.
			foreach (var area in lane.GetComponents<NegativeArea>())
			{
				if (area.Include(point))
				{
					return true;
				}
			}
			return false;
		}

		public static void DrawLine(this LaneBase lane, bool selected)
		{
			float[] indices = lane.GetTimes().ToArray();

			for (int i = 1; i < indices.Length; ++i)
			{
				float t0 = indices[i - 1];
				float t1 = indices[i];

				// Segments touching a negative area are drawn at 0.1 alpha instead of 0.6, and
				// each sample also gets a blue up-vector line.
				float alpha = lane.IsNegative(t0) || lane.IsNegative(t1) ? 0.1f : 0.6f;

				Gizmos.color = selected ? new Color(1, 0, 0, alpha) : new Color(1, 1, 1, alpha);

				Vector3 a = lane.GetPointAtTime(t0);
				Vector3 b = lane.GetPointAtTime(t1);
				Gizmos.DrawLine(a, b);

				Gizmos.color = new Color(0, 0, 1, 0.3f);
				Gizmos.DrawLine(a, a + lane.GetUpVecAtTime(t0));
			}
		}
	}
}
