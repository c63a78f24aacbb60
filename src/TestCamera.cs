using UnityEngine;

/// <summary>
/// Eases the camera each frame toward the target's position plus an offset in the target's local
/// axes, and toward the target's rotation. It covers 5% of the remaining gap per frame, so the
/// speed depends on the frame rate.
/// </summary>
public class TestCamera : MonoBehaviour
{
	[SerializeField]
	private Vector3 m_offset;

	[SerializeField]
	private Transform m_target;

	void LateUpdate()
	{
		transform.position = Vector3.Lerp(transform.position, m_target.position + m_target.TransformDirection(m_offset), 0.05f);
		transform.rotation = Quaternion.Lerp(transform.rotation, m_target.rotation, 0.05f);
	}
}
