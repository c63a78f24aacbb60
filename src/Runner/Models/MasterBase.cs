/*
 * Base types for master records. Each record carries a string id. The generic layer adds static
 * lookups over the one MasterCollection for its type, plus a serializable reference that stores
 * only an id and resolves it on demand.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Runner.Models
{
    [Serializable]
    public class MasterBase : ModelBase
    {
        [SerializeField] string m_id;

        public string id {
            get {
                return m_id;
            }
            // Protected, so only subclasses such as their CSV readers set the id; the JSON loader
            // fills m_id by reflection instead.
            protected set {
                m_id = value;
            }
        }
    }

    [Serializable]
    public class MasterBase<T> : MasterBase
        where T : MasterBase
    {
        [Serializable]
        public class Ref : RefBase
        {
            /// <summary>
            /// Parameterless, so ModelSerializer can create it through Activator before filling
            /// m_id.
            /// </summary>
            public Ref() : base(null)
            {
            }
            public Ref(string id) : base(id)
            {
            }
            /// <summary>
            /// Looked up on every read, so an id missing from the collection throws only when value
            /// is used.
            /// </summary>
            public T value {
                get {
                    return MasterCollection<T>.GetInstance().Get(id);
                }
            }
        }

        public static T Get(string id)
        {
            return MasterCollection<T>.GetInstance().Get(id);
        }
        public static IEnumerable<T> GetAll()
        {
            return MasterCollection<T>.GetInstance().GetAll();
        }
        /// <summary>
        /// Lazy, and it scans every key in the collection each time it is enumerated.
        /// </summary>
        public static IEnumerable<T> GetByPrefix(string prefix)
        {
            foreach (var k in MasterCollection<T>.GetInstance().GetKeys()) {
                if (k.StartsWith(prefix)) {
                    yield return Get(k);
                }
            }
        }
        public static IEnumerable<T> Where(System.Func<T, bool> cond)
        {
            return GetAll().Where(cond);
        }
        public static MasterCollection<T> GetCollection()
        {
            return MasterCollection<T>.GetInstance();
        }
    }
}
