using UnityEngine;

namespace Runner {
    public static class Vector3Extensions
    {
        /// <summary>
        /// The ground-plane part: x and z, height dropped.
        /// </summary>
        public static Vector2 GetXZ(this Vector3 vec)
        {
            return new Vector2(vec.x, vec.z);
        }
    }
}
