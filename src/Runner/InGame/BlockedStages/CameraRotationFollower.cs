/*
 * Each LateUpdate places this object 0.3 units from a named child of its grandparent, on the
 * camera's side. It faces along the camera-to-target direction and uses the target's up vector.
 * The target is looked up once, on Awake.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class CameraRotationFollower : MonoBehaviour
	{
		[SerializeField] string m_transformName;
		Transform m_transform;

		void Awake()
		{
			m_transform = transform.parent.parent.Find(m_transformName);
		}

		void LateUpdate()
		{
			var direction = (m_transform.position - GameCamera.GetInstance().transform.position).normalized;
			transform.position = m_transform.position - direction*.3f;
			transform.rotation = Quaternion.LookRotation(direction, m_transform.TransformDirection(Vector3.up));
		}
	}
}
