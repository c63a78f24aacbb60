/*
 * Keeps a 3D GUI element at the depth of a target and sized to the camera's view at that depth,
 * and plays its tween when a super trick finishes. Awake falls back to the player's character
 * model when no target is set. The component listens to the static game event hub from Start until
 * it is destroyed.
 */
using UnityEngine;
using Runner.InGame;
using Runner.UI;

namespace Runner
{
    public class Trick3DGUI : MonoBehaviour
    {
        [SerializeField] Transform m_target;
        [SerializeField] Camera m_camera;
        [SerializeField] float m_offset;

        void Awake()
        {
            if (!m_target) {
                m_target = InGame.BlockedStages.Player.self.characterModel;
            }
        }

        void Start()
        {
            GameEventManager.OnEvent += OnEvent;
        }

        void OnDestroy()
        {
            // Unsubscribing stops the static event from calling into a destroyed object.
            GameEventManager.OnEvent -= OnEvent;
        }

        void OnEvent(GameEvent evt, object param)
        {
            if (evt == GameEvent.FinishSuperTrick) {
                UI.View.PlayTween(0, this);
            }
        }

        void Update()
        {
            Relocate();
        }

        void Relocate()
        {
            if (m_target && m_camera) {
                var loc = transform.localPosition;
                loc.z = m_camera.transform.InverseTransformPoint(m_target.position).z + m_offset;
                transform.localPosition = loc;
                // The scale equals the view's height at that depth, 2·z·tan(fov/2): with a 60°
                // field of view and z of 10 it comes to about 11.55.
                var s = 2f * loc.z * Mathf.Tan(m_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
                transform.localScale = Vector3.one * s;
            }
        }
    }
}
