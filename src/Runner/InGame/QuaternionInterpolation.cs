/*
 * Keeps up to 100 timestamped rotations and rebuilds the rotation at an earlier time from the four
 * samples around it. QuaternionInterpolation fixes the method to CatmullRomMethod. Each rotation
 * is turned into its forward and up vectors. Every component goes through the method, and
 * LookRotation joins the two results back into one rotation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Runner.InGame
{
	public class QuaternionInterpolation : QuaternionInterpolation<CatmullRomMethod>
	{
	}

	public class QuaternionInterpolation<T> where T : InterpolationMethod, new()
	{
		T m_method = new T();
		/// <summary>
		/// Newest entry first. Callers must add times that never decrease, so times fall toward the
		/// tail.
		/// </summary>
		LinkedList<Entry> entries = new LinkedList<Entry>();

		class Entry
		{
			public float time;
			public Quaternion pos;
		}

		public void Add(Quaternion pos, float time)
		{
			entries.AddFirst(new Entry { pos = pos, time = time });

			if (entries.Count > 100)
			{
				entries.RemoveLast();
			}
		}

		/// <summary>
		/// Needs at least one entry. A time after the newest sample or before the oldest clamps to
		/// that end's rotation.
		/// </summary>
		public Quaternion Get(float time)
		{
			if (entries.Count < 2)
			{
				return entries.First.Value.pos;
			}

			if (time >= entries.First.Value.time)
			{
				return entries.First.Value.pos;
			}

			if (time <= entries.Last.Value.time)
			{
				return entries.Last.Value.pos;
			}

			var iter = entries.First;

			while (iter.Next != null)
			{
				if (time <= iter.Value.time && time > iter.Next.Value.time)
				{
					// At the newest or oldest pair, the missing neighbour repeats its nearest
					// sample.
					var p0 = iter.Previous == null ? iter.Value : iter.Previous.Value;
					var p1 = iter.Value;
					var p2 = iter.Next.Value;
					var p3 = iter.Next.Next == null ? iter.Next.Value : iter.Next.Next.Value;

					// t / rate is 0 at p2 and 1 at p1. With p1 at 2 s, p2 at 1 s and time 1.25 s,
					// it is 0.25.
					var rate = (p1.time - p2.time);
					var t = time - p2.time;

					Vector3 f = Vector3.forward;
					Vector3 u = Vector3.up;

					var newF = new Vector3(
						m_method.Interpolate((p3.pos * f).x, (p2.pos * f).x, (p1.pos * f).x, (p0.pos * f).x, t / rate),
						m_method.Interpolate((p3.pos * f).y, (p2.pos * f).y, (p1.pos * f).y, (p0.pos * f).y, t / rate),
						m_method.Interpolate((p3.pos * f).z, (p2.pos * f).z, (p1.pos * f).z, (p0.pos * f).z, t / rate)
						);

					var newU = new Vector3(
						m_method.Interpolate((p3.pos * u).x, (p2.pos * u).x, (p1.pos * u).x, (p0.pos * u).x, t / rate),
						m_method.Interpolate((p3.pos * u).y, (p2.pos * u).y, (p1.pos * u).y, (p0.pos * u).y, t / rate),
						m_method.Interpolate((p3.pos * u).z, (p2.pos * u).z, (p1.pos * u).z, (p0.pos * u).z, t / rate)
						);

					return Quaternion.LookRotation(newF, newU);
				}

				iter = iter.Next;
			}

			return Quaternion.identity;
		}
	}
}
