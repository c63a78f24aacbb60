/*
 * Evaluates a Catmull-Rom cubic between p1 and p2, with tangents set to half the neighbour
 * differences; t=0 gives p1, t=1 gives p2, and t is not clamped.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class CatmullRomMethod : InterpolationMethod
    {
        public override float Interpolate(float p0, float p1, float p2, float p3, float t)
        {
            float v0 = (p2 - p0) * 0.5f;
            float v1 = (p3 - p1) * 0.5f;
            float t2 = t * t;
            float t3 = t2 * t;

            return (2 * p1 - 2 * p2 + v0 + v1) * t3
              + (-3 * p1 + 3 * p2 - 2 * v0 - v1) * t2
              + v0 * t + p1;
        }
    }
}
