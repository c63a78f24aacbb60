/*
 * Draws a translucent green sphere of the set radius as an editor gizmo, but only while the game
 * is not playing.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class DynamicSphereCollider : MonoBehaviour
	{
		[SerializeField] float m_radius = 0.5f;
		
		void Update()
		{
		}
		
		void OnDrawGizmos()
		{
			if (!Application.isPlaying)
			{
				Gizmos.color = new Color(0, 1, 0, 0.5f);
				Gizmos.DrawSphere(transform.position, m_radius);
			}
		}
	}
}
