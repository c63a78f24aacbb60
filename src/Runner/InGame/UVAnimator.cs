/*
 * Scrolls m_mat's texture offset by m_move per second and, on destroy, restores the offset saved
 * in Awake.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class UVAnimator : MonoBehaviour
    {
        [SerializeField]
        Vector2 m_move;

		[SerializeField]
		Material m_mat;

		Vector3 m_lastOffset;

		void Awake()
		{
			m_lastOffset = m_mat.mainTextureOffset;
		}

		void Update()
		{
            m_mat.mainTextureOffset += m_move * Time.deltaTime;
		}

		void OnDestroy()
		{
			m_mat.mainTextureOffset = m_lastOffset;
		}
    }

}
