/*
 * In the editor, every Update snaps the object onto m_lane at normalized position m_position,
 * shifted by m_offset turned by the lane's rotation. In play mode Awake disables it, so Relocate
 * runs only when called.
 */
using System;
using UnityEngine; 

namespace Runner.InGame.BlockedStages
{
	[ExecuteInEditMode, AddComponentMenu("Runner/RAnchor")]
	public class Anchor : MonoBehaviour 
	{
		[SerializeField]
		LaneBase m_lane;

		public LaneBase lane {
			get { return m_lane; }
		}

		[SerializeField, Range(0,1)]
		float m_position;

		public float position {
			get { return m_position; }
		}

		[SerializeField]
		Vector3 m_offset;

	    void Awake() {
	        if (Application.isPlaying) {
	            enabled = false;
	        }
	    }

		void Update () {
			if (!Application.isPlaying) {
				Relocate();
			}
		}

		public void Relocate() {
			if (m_lane) {
				var rot = m_lane.GetRotationAtTime(m_position);
				transform.position = m_lane.GetPointAtTime(m_position) + rot * m_offset;
				transform.rotation = rot;
			}
		}
	}
}
