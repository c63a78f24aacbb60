/*
 * Blends from a snapshot of one rig toward the live values of another. The start rig's positions
 * and settings are copied once at construction. Target values are read from the destination rig at
 * each query, so a moving or animated destination is tracked. Update advances the elapsed time.
 * isOver turns true once the time passes the duration and the destination's animation has stopped.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class CameraRigBlending
	{
		Vector3 m_fromOrigin, m_fromTarget, m_fromUp;
		float m_fromFov, m_fromBlur, m_fromPositionFollow, m_fromRotationFollow;

		float m_duration;
		float m_currentPos;
		bool m_usePosition;
		bool m_useRotation;
		CameraRig.FollowingType m_positionFollowingType;
		CameraRig.FollowingType m_rotationFollowingType;
		
		CameraRig m_rigTo;
		
		public CameraRigBlending(CameraRig rigFrom, CameraRig rigTo, float overrideDuration)
		{
			m_fromOrigin = rigFrom.origin.localPosition;
			m_fromTarget = rigFrom.target.localPosition;
			m_fromUp = rigFrom.up.localPosition;
			m_fromFov = rigFrom.fov;
			m_fromBlur = rigFrom.blur;
			m_fromPositionFollow = rigFrom.positionFollow;
			m_fromRotationFollow = rigFrom.rotationFollow;
			m_usePosition = rigTo.usePosition;
			m_useRotation = rigTo.useRotation;
			m_positionFollowingType = rigTo.positionFollowingType;
			m_rotationFollowingType = rigTo.rotationFollowingType;
			
			// A positive override wins; zero or a negative value falls back to the destination
			// rig's own blending duration.
			if (overrideDuration > 0)
			{
				m_duration = overrideDuration;
			}
			else
			{
				m_duration = rigTo.blendingDuration;
			}
			
			m_rigTo = rigTo;
		}
		
		public void Update(float delta)
		{
			m_currentPos += delta;
		}
		
		bool targetAnimationIsActive
		{
			get { return m_rigTo.animation && m_rigTo.animation.isPlaying; }
		}
		
		public bool isOver
		{
			get { return m_currentPos > m_duration && !targetAnimationIsActive; }
		}
		
		float weight
		{
			get
			{
				// Ease-out curve: at half the duration w is 0.5 and the weight is sin(π/4) ≈ 0.71.
				// From the end onward the weight stays 1.
				var w = Mathf.Min(m_currentPos / m_duration, 1);
				return Mathf.Sin(w * Mathf.PI / 2);
			}
		}
		
		public Vector3 orig
		{
			get { return Vector3.Lerp(m_fromOrigin, m_rigTo.origin.localPosition, weight); }
		}
		
		public Vector3 target
		{
			get { return Vector3.Lerp(m_fromTarget, m_rigTo.target.localPosition, weight); }
		}
		
		public Vector3 up
		{
			get { return Vector3.Lerp(m_fromUp, m_rigTo.up.localPosition, weight); }
		}
		
		public float fov
		{
			get { return Mathf.Lerp(m_fromFov, m_rigTo.fov, weight); }
		}
		
		public float blur
		{
			get { return Mathf.Lerp(m_fromBlur, m_rigTo.blur, weight); }
		}
		
		public float positionFollow
		{
			get { return Mathf.Lerp(m_fromPositionFollow, m_rigTo.positionFollow, weight); }
		}
		
		public float rotationFollow
		{
			get { return Mathf.Lerp(m_fromRotationFollow, m_rigTo.rotationFollow, weight); }
		}
		
		/// <summary>
		/// Boolean and enum settings are not blended; they take the destination's values at once.
		/// </summary>
		public bool usePosition
		{
			get { return m_rigTo.usePosition; }
		}
		
		public bool useRotation
		{
			get { return m_rigTo.useRotation; }
		}
		
		public CameraRig.FollowingType positionFollowingType
		{
			get { return m_rigTo.positionFollowingType; }
		}
		
		public CameraRig.FollowingType rotationFollowingType
		{
			get { return m_rigTo.rotationFollowingType; }
		}
	}
}
