/*
 * Describes one camera setup. The local positions of the origin, target and up transforms give the
 * eye point, the look point and the up direction. It also holds field of view, blur, follow
 * strengths, and what the position and rotation each follow. Apply copies every current value of a
 * CameraRigBlending into this rig, moving the three transforms. FocusPlayerCharacter and FocusBoss
 * change only what the position follows.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class CameraRig : MonoBehaviour
	{
		public enum FollowingType
		{
			Player,
			PlayerCharacter,
			Boss,
		}

		[SerializeField] protected FollowingType m_positionFollowingType;
		[SerializeField] protected FollowingType m_rotationFollowingType;

		[SerializeField] float m_blendingDuration;
		[SerializeField] Transform m_origin;
		[SerializeField] Transform m_target;
		[SerializeField] Transform m_up;
		[SerializeField] float m_blur;
		[SerializeField] protected bool m_usePosition = true;
		[SerializeField] protected bool m_useRotation = true;
		[SerializeField] float m_fov = 60f;
		[SerializeField, Range(0, 100)] protected float m_positionFollow = 1;
		[SerializeField, Range(0, 100)] protected float m_rotationFollow = 1;

		public bool usePosition
		{
			get { return m_usePosition; }
		}

		public FollowingType positionFollowingType
		{
			get { return m_positionFollowingType; }
		}
				
		public bool useRotation
		{
			get { return m_useRotation; }
		}
		
		public FollowingType rotationFollowingType
		{
			get { return m_rotationFollowingType; }
		}
		
		public float blendingDuration
		{
			get { return m_blendingDuration; }
		}
		
		public Transform origin
		{
			get { return m_origin; }
		}
		
		public Transform target
		{
			get { return m_target; }
		}
		
		public Transform up
		{
			get { return m_up; }
		}
		
		public float fov
		{
			get { return m_fov; }
		}
		
		public float blur
		{
			get { return m_blur; }
		}
		
		public float positionFollow
		{
			get { return m_positionFollow; }
		}
		
		public float rotationFollow
		{
			get { return m_rotationFollow; }
		}
		
		public Vector3 upVector
		{
			// World-space unit direction from the origin point to the up point.
			get { return (up.position - origin.position).normalized; }
		}
		
		public void SetTransforms(Transform origin, Transform target, Transform up)
		{
			m_origin = origin;
			m_target = target;
			m_up = up;
		}

		public void Apply(CameraRigBlending blending)
		{
			// Writes local positions, the same space that CameraRigBlending reads its start and
			// end values from.
			m_origin.transform.localPosition = blending.orig;
			m_target.transform.localPosition = blending.target;
			m_up.transform.localPosition = blending.up;
			m_fov = blending.fov;
			m_blur = blending.blur;
			m_usePosition = blending.usePosition;
			m_useRotation = blending.useRotation;
			m_positionFollow = blending.positionFollow;
			m_rotationFollow = blending.rotationFollow;
			m_positionFollowingType = blending.positionFollowingType;
			m_rotationFollowingType = blending.rotationFollowingType;
		}
		
		void OnDrawGizmos()
		{
			// Draws in the rig's local space using the transforms' local positions. The lines sit
			// in the right place only when those transforms are children of the rig.
			Gizmos.matrix = transform.localToWorldMatrix;
			Gizmos.color = new Color(1, 0, 0, 0.5f);
			Gizmos.DrawCube(Vector3.zero, Vector3.one * 0.4f);
			
			if (up && origin && target)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawLine(origin.localPosition, target.localPosition);
				
				Gizmos.color = Color.blue;
				Gizmos.DrawLine(origin.localPosition, up.localPosition);
			}
		}
		
		public void FocusPlayerCharacter()
		{
			m_positionFollowingType = FollowingType.PlayerCharacter;
		}

		public void FocusBoss()
		{
			m_positionFollowingType = FollowingType.Boss;
		}
	}
}
