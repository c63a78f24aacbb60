/*
 * Straight blend from p1 to p2, ignoring p0 and p3, with t clamped to 0–1.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class LinearMethod : InterpolationMethod
    {
        public override float Interpolate(float p0, float p1, float p2, float p3, float t)
        {
            return Mathf.Lerp(p1, p2, t);
        }
    }
}
