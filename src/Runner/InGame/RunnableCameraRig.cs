/*
 * Moves a camera rig after a followed transform each frame. Position is smoothed through a history
 * of recent samples, and rotation turns toward the target at a bounded rate. LateUpdate runs both
 * steps and skips frames where time does not advance.
 */
using UnityEngine;
using System.Collections.Generic;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
	public class RunnableCameraRig : CameraRig
	{
		const int s_rotationCalculationSize = 120;
		const int s_pointCalculationSize = 30;
		Transform m_player;
		Quaternion[] m_rotationCalculationBuffer = new Quaternion[s_rotationCalculationSize];
		Vector3Interpolation m_positionInterp = new Vector3Interpolation();
		QuaternionInterpolation m_rotationInterp = new QuaternionInterpolation();
		List<Vector3> m_pointsCalculationBuffer = new List<Vector3>(s_pointCalculationSize);

		public void SetPlayer(Transform player)
		{
			m_player = player;
		}

		public void Break()
		{
		}

		/// <summary>
		/// A player given to SetPlayer wins over the requested type. Otherwise each type reads a
		/// different scene object, and an unknown type throws.
		/// </summary>
		Transform GetTransformForType(FollowingType type)
		{
			if (m_player)
			{
				return m_player;
			}

			switch (type)
			{
				case FollowingType.Player:
					return BlockedStages.Player.self.runner.actualTransform;

				case FollowingType.PlayerCharacter:
					return BlockedStages.Player.self.characterModel;

				case FollowingType.Boss:
					return Boss.currentBoss.transform;

				default:
					throw new System.InvalidOperationException("invalid following type: " + type);
			}
		}

		Transform positionTransform
		{
			get
			{
				return GetTransformForType(FollowingType.PlayerCharacter);
			}
		}

		Transform rotationTransform
		{
			get
			{
				return GetTransformForType(FollowingType.Player);
			}
		}
		/// <summary>
		/// Takes 30 interpolated samples 1/90 s apart, reaching a third of a second back, then
		/// folds them from oldest to newest with Lerp. With m_positionFollow 0 the factor is 1 and
		/// the result is the newest sample. With 1 the factor is 0.05, so older samples weigh in
		/// heavily.
		/// </summary>
		void UpdatePosition()
		{
			if (m_usePosition)
			{
				m_positionInterp.Add(positionTransform.position, Time.time);
			}
			else
			{
				m_positionInterp.Add(transform.position, Time.time);
			}

			List<Vector3> points = m_pointsCalculationBuffer;

			points.Clear();

			int size = s_pointCalculationSize;
			for (int i = 0; i < size; ++i)
			{
				points.Add(m_positionInterp.Get(Time.time - i * (1f/90f)));
			}

			Vector3 last = points[size - 1];

			float inverseFollow = 1f - this.m_positionFollow * 0.95f;

			for (int i = size - 1; i >= 0; --i)
			{
				last = Vector3.Lerp(last, points[i], inverseFollow);
			}

			transform.position = last;
		}

		void UpdateRotation()
		{
			if (m_useRotation)
			{
				float angle = Quaternion.Angle(rotationTransform.rotation, transform.rotation);
				// Skipping tiny angles also keeps 180 / angle from growing without bound.
				if (angle < 0.001f)
				{
					return;
				}

				// The factor turns about 180 degrees per second: at 90 degrees and 1/60 s it is
				// 1/30, about 3 degrees.
				transform.rotation = Quaternion.Lerp(transform.rotation, rotationTransform.rotation, Mathf.Clamp((180f / angle) * Time.deltaTime , 0f, 1f));
			}
		}

		void LateUpdate()
		{
			if (Time.deltaTime > 0f)
			{
				UpdatePosition();
				UpdateRotation();
			}
		}
	}
}
