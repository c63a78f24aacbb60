/*
 * Keeps an object between two transforms: each LateUpdate sets its position and rotation to a
 * blend of t1 and t2 by amount, and Create builds such an object from code.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class MiddleTransform : MonoBehaviour 
    {
        [SerializeField]
        private float m_amount;

        [SerializeField]
        private Transform m_t1;

        [SerializeField]
        private Transform m_t2;

        public float amount
        {
            get
            {
                return m_amount;
            }
            set
            {
                m_amount = value;
            }
        }

        public Transform t1
        {
            get
            {
                return m_t1;
            }
            set
            {
                m_t1 = value;
            }
        }

        public Transform t2
        {
            get
            {
                return m_t2;
            }
            set
            {
                m_t2 = value;
            }
        }

        void LateUpdate()
        {
            // Both lerps clamp amount to 0–1, so 0 sits on t1, 1 on t2 and 0.5 halfway; both
            // transforms must be set before the first LateUpdate.
            transform.position = Vector3.Lerp(t1.position, t2.position, amount);
            transform.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, amount);
        }

        public static MiddleTransform Create(Transform t1, Transform t2, float amount)
        {
            // The new object has no parent and takes its blended pose at its first LateUpdate.
            GameObject go = new GameObject("MiddleTransform");
            MiddleTransform t = go.AddComponent<MiddleTransform>();

            t.t1 = t1;
            t.t2 = t2;
            t.amount = amount;

            return t;
        }
    }
}
