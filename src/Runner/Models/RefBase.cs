/*
 * Stores the id of another record; MasterBase<T>.Ref adds the lookup that resolves it.
 */
using System;
using UnityEngine;

namespace Runner.Models
{
    [Serializable]
    public class RefBase : ModelBase
    {
        [SerializeField] string m_id;

        public RefBase(string id)
        {
            m_id = id;
        }

        public string id {
            get {
                return m_id;
            }
        }
    }
}
