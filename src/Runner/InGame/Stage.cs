/*
 * Holds a stage's start point and its start, clear and fall camera rigs, and publishes itself as
 * the current stage.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class Stage : MonoBehaviour
	{
        [SerializeField]
        Transform m_startPoint;
		[SerializeField]
		CameraRig m_fallRig;
		[SerializeField]
		CameraRig m_startRig;
		[SerializeField]
		CameraRig m_clearRig;
		[SerializeField]
		GameObject m_background;
		[SerializeField]
		bool m_useStartRig;

		/// <summary>
		/// Awake overwrites it, so it names whichever Stage woke last. RunningObject.Death reads
		/// its fallRig.
		/// </summary>
		public static Stage current { get; private set; }

		void Awake()
		{
			current = this;
		}

        void OnDrawGizmos()
        {
            // Draws a unit sphere at the start point, placed, rotated and scaled by its transform.
            if (startPoint)
            {
                Gizmos.matrix = startPoint.localToWorldMatrix;
                Gizmos.color = new Color(0.5f, 0.5f, 1f, 0.5f);
                Gizmos.DrawSphere(Vector3.zero, 1f);
            }
        }

		public CameraRig fallRig
		{
			get { return m_fallRig; }
		}

		public CameraRig startRig
		{
			get { return m_startRig; }
		}

		public CameraRig clearRig
		{
			get { return m_clearRig; }
		}

        /// <summary>
        /// プレイヤーの出現位置。
        /// いわゆるスタートポジション。
        /// </summary>
        public Transform startPoint
        {
            get
            {
                return m_startPoint;
            }
        }

		public bool useStartRig
		{
			get { return m_useStartRig; }
		}
	}
}
