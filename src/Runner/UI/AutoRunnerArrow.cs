/*
 * Points a line renderer's second vertex at a position flattened to z 0, converted into the
 * renderer's local space.
 */
using UnityEngine;

namespace Runner.UI
{
    public class AutoRunnerArrow : MonoBehaviour
    {
        [SerializeField] LineRenderer m_lineRenderer;

        public void SetPosition(Vector3 pos)
        {
            pos.z = 0f;
            m_lineRenderer.SetPosition(1, m_lineRenderer.transform.InverseTransformPoint(pos));
        }
    }
}
