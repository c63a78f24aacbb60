/*
 * Keeps a UI object over a 3D target each frame after movement by projecting the target's world
 * position into the game camera's viewport, then back into the UI camera's world space.
 */
using UnityEngine;
using Runner;
using Runner.UI;

namespace Runner.InGame
{
    public class InGameObjectUIProjector : MonoBehaviour 
    {
        [SerializeField]
        Transform m_target;

        bool initial = true;

        public void Follow(Transform target)
        {
            m_target = target;
            initial = true;
        }

        void LateUpdate () 
        {
            if(m_target)
            {
                Vector3 viewPosition = GameCamera.GetInstance().camera.WorldToViewportPoint(m_target.position);
                Vector3 uiPosition = ViewManager.GetInstance().camera.ViewportToWorldPoint(viewPosition);

                transform.position = uiPosition;
            }
        }
    }
}
