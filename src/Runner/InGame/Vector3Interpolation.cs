/*
 * Keeps up to 500 time-stamped positions, newest first, and samples any time by four-point
 * interpolation around the bracketing pair. Add must receive increasing times for this order to
 * hold.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Runner.InGame
{
    /// <summary>
    /// アニメ以外の時間軸で動かす
    /// </summary>
    public class Vector3Interpolation : Vector3Interpolation<CatmullRomMethod>
    {
    }

    /// <summary>
    /// アニメ以外の時間軸で動かす
    /// </summary>
    public class Vector3Interpolation<T> where T : InterpolationMethod, new()
    {
        class Entry
        {
            public float time;
            public Vector3 pos;
        }

        T m_method = new T();

        LinkedList<Entry> entries = new LinkedList<Entry>();

        /// <summary>
        /// Oldest time held, at the back of the list; both bounds need at least one entry.
        /// </summary>
        public float minTime
        {
            get { return this.entries.Last.Value.time; }
        }

        public float maxTime
        {
            get { return this.entries.First.Value.time; }
        }

        public void Add(Vector3 pos, float time)
        {
            this.entries.AddFirst(new Entry() { pos = pos, time = time });
            if (this.entries.Count > 500)
            {
                this.entries.RemoveLast();
            }
        }

        public Vector3 Get(float time)
        {
            // With one entry its position is returned; with none First is null, so Add must come
            // first.
            if (this.entries.Count < 2)
            {
                return this.entries.First.Value.pos;
            }

            if (time >= this.entries.First.Value.time)
            {
                return this.entries.First.Value.pos;
            }

            if (time <= this.entries.Last.Value.time)
            {
                return this.entries.Last.Value.pos;
            }

            for (var node = this.entries.First; node.Next != null; node = node.Next)
            {
                // Finds the newer node p1 and older node p2 around the time; prev and next fall
                // back to p1 and p2 at the list ends.
                if (time <= node.Value.time && time > node.Next.Value.time)
                {
                    var prev = node.Previous == null ? node.Value : node.Previous.Value;
                    var p1 = node.Value;
                    var p2 = node.Next.Value;
                    var next = node.Next.Next == null ? node.Next.Value : node.Next.Next.Value;

                    var d = p1.time - p2.time;
                    // Zero at p2 and one at p1: times 2 and 1 with time 1.5 give 0.5.
                    var ratio = (time - p2.time) / d;

                    return new Vector3(
                         m_method.Interpolate(next.pos.x, p2.pos.x, p1.pos.x, prev.pos.x, ratio),
                         m_method.Interpolate(next.pos.y, p2.pos.y, p1.pos.y, prev.pos.y, ratio),
                         m_method.Interpolate(next.pos.z, p2.pos.z, p1.pos.z, prev.pos.z, ratio)
                     );
                }
            }

			// Reached only when no adjacent pair brackets the time.
			return Vector3.zero;
        }
    }

}
