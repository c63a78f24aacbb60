/*
 * Returns a random vector whose components each lie between minus and plus the matching input
 * component, so (2, 1) gives x in [-2, 2].
 */
using UnityEngine;

namespace Runner {
    public static class Vector2Extensions
    {
        public static Vector2 GetRandom(this Vector2 vec)
        {
            return new Vector2(Random.Range(-vec.x, vec.x), Random.Range(-vec.y, vec.y));
        }
    }
}
