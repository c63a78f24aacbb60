/*
 * Sweeps from the previous frame's position to the current one each Update. It uses a ray when the
 * radius is zero and a sphere otherwise. For each hit, it sends the configured message with the
 * RaycastHit to the target object. Motion between frames is tested, so a collider lying between
 * two frame positions is still reported.
 */
using UnityEngine;
using Runner.InGame.Weapons;

namespace Runner.InGame
{
	public class CollisionDetector : MonoBehaviour
	{
		[SerializeField] LayerMask m_mask;
		[SerializeField] GameObject m_target;
		[SerializeField] string m_message;
		[SerializeField] string m_messageExit;
		[SerializeField] float m_radius;
		
		Vector3 m_lastPos2;
		/// <summary>
		/// Starts 10000 units above the world origin, so the first sweep runs from there down to
		/// the starting position.
		/// </summary>
		Vector3 m_lastPos = Vector3.up * 10000;
		
		void Update()
		{
			var dist = transform.position - m_lastPos;
			
			RaycastHit[] hits;
			if (m_radius == 0)
			{
				hits = Physics.RaycastAll(m_lastPos, dist, dist.magnitude, m_mask.value);
			}
			else
			{
				hits = Physics.SphereCastAll(m_lastPos, m_radius, dist, dist.magnitude, m_mask.value);
			}
			foreach (var hit in hits)
			{
				if (!string.IsNullOrEmpty(m_message))
				{
					m_target.SendMessage(m_message, hit);
				}
			}
			
			// The earlier start point is kept only for the gizmo line.
			m_lastPos2 = m_lastPos;
			m_lastPos = transform.position;
		}
		
		void OnDrawGizmos()
		{
			if (Application.isPlaying)
			{
				Gizmos.color = new Color(0, 1, 0, 0.5f);
				Gizmos.DrawLine(m_lastPos2, transform.position);
			}

			if (m_radius > 0)
			{			
				Gizmos.color = new Color(0, 1, 0, 0.5f);
				Gizmos.DrawSphere(transform.position, m_radius);
			}
		}
	}
}
