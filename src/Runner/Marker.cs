/*
 * Registers each Marker in a static dictionary under its key on Awake, so Find can return it by
 * key, or null if the key is absent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Runner
{
    public class Marker : MonoBehaviour
    {
        [SerializeField]
        string m_key;

        static Dictionary<string, Marker> s_markers = new Dictionary<string, Marker>();

        void Awake()
        {
            // A duplicate key is overwritten, so the latest Marker to wake wins.
            s_markers[m_key] = this;
        }

        void OnDestroy()
        {
            // Removes the key only while this marker still holds it, not a later one's.
            Marker current;
            if (s_markers.TryGetValue(m_key, out current) && object.ReferenceEquals(current, this))
            {
                s_markers.Remove(m_key);
            }
        }

        public static Marker Find(string key)
        {
            if (s_markers.ContainsKey(key))
            {
                return s_markers[key];
            }
            return null;
        }
    }

}
