/*
 * Copies the target's world position and rotation onto this object on every physics step.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class FixedTransformFollower : MonoBehaviour
	{
		[SerializeField]
		Transform m_target;
		
		void FixedUpdate()
		{
			transform.position = m_target.position;
			transform.rotation = m_target.rotation;
		}
	}
}
