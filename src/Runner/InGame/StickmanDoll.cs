/*
 * Puts a ragdoll into the pose of a reference skinned mesh: Invoke copies each bone's local
 * position and rotation, then moves the root rigidbody onto the reference root.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class StickmanDoll : MonoBehaviour
    {
        [SerializeField]
        Transform m_root;

        SkinnedMeshRenderer m_renderer;

        void Awake()
        {
            m_renderer = GetComponentInChildren<SkinnedMeshRenderer>();
        }

        public void Invoke(SkinnedMeshRenderer referenceRenderer, Transform referenceRoot)
        {
            // Bones are matched by index, so the reference renderer needs at least as many bones,
            // in the same order.
            for (var i = 0; i < m_renderer.bones.Length; i++)
            {
                var bone = m_renderer.bones[i];
                var referenceBone = referenceRenderer.bones[i];

                if (bone.rigidbody)
                {
                    bone.localPosition = referenceBone.localPosition;
                    bone.localRotation = referenceBone.localRotation;
                }
                else
                {
                    bone.localPosition = referenceBone.localPosition;
                    bone.localRotation = referenceBone.localRotation;
                }
            }

            // Setting the rigidbody's position and rotation moves the physics body directly rather
            // than through the transform.
            m_root.rigidbody.position = referenceRoot.position;
            m_root.rigidbody.rotation = referenceRoot.rotation;
        }
    }

}
