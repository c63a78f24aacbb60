/*
 * Common contract for interpolating between p1 and p2 using the neighbours p0 and p3.
 */
using UnityEngine;

namespace Runner.InGame
{
    public abstract class InterpolationMethod
    {
        public abstract float Interpolate(float p0, float p1, float p2, float p3, float t);
    }
}
