/*
 * Copies the target's pose each frame, then shifts by m_offset in the target's local axes, so (0,
 * 0, -2) sits 2 units behind it; Reposition applies this at once.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class TransformFollower : MonoBehaviour
    {
        [SerializeField]
        Transform m_target;

        [SerializeField]
        Vector3 m_offset;

        void Update()
        {
            this.transform.position = m_target.position;
            this.transform.rotation = m_target.rotation;
            transform.position += transform.rotation * m_offset;
        }

        public void Reposition()
        {
            this.Update();
        }

    }
}
