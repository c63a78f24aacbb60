/*
 * Eases toward the target's pose by 5% of the gap per frame; at 60 fps about 95% of the gap closes
 * in one second.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class TargetFollower : MonoBehaviour
    {
        [SerializeField]
        Transform m_target;

        public void LateUpdate()
        {
            transform.position = Vector3.Lerp(transform.position, m_target.position, 0.05f);
            transform.rotation = Quaternion.Lerp(transform.rotation, m_target.rotation, 0.05f);
        }
    }

}
