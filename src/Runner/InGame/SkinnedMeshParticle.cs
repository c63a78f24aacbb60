/*
 * Each frame bakes the skinned mesh's current pose into one reused Mesh and assigns it to this
 * object's particle renderer.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class SkinnedMeshParticle : MonoBehaviour
    {
        [SerializeField]
        SkinnedMeshRenderer m_renderer;

        Mesh m_mesh;

        void Awake()
        {
            m_mesh = new Mesh();
        }

        // Update is called once per frame
        void Update()
        {
            ParticleSystemRenderer particleRenderer = particleSystem.renderer as ParticleSystemRenderer;
            m_renderer.BakeMesh(m_mesh);
            particleRenderer.mesh = m_mesh;
        }
    }
}
