/*
 * Wall that sits on a lane anchor until Invoke sets its LaneRunner running, then destroys itself
 * 10 s later.
 */
using Runner.InGame.Weapons;
using Runner.InGame.BlockedStages;
using UnityEngine;

namespace Runner.InGame
{

    public class DynamicWall : Weapon
    {
		[HideInInspector]
		[SerializeField]
		LaneBase m_lane;

		[SerializeField, HideInInspector]
		float m_position;

        void Start()
        {
            GetComponent<LaneRunner>().Set(m_lane, m_position, Vector3.zero);
        }

        /// <summary>
        /// Stores the anchor's lane and position, where both Start and Invoke place the LaneRunner.
        /// </summary>
        public void Init(Anchor anchor)
        {
            m_lane = anchor.lane;
			m_position = anchor.position;
		}

        public void Invoke()
        {
			var lr = GetComponent<LaneRunner>();
			lr.Set(m_lane, m_position, Vector3.zero);
			lr.running = true;

			// Finish is called by name, so renaming it breaks the timed removal.
			Invoke("Finish", 10);
        }

		void Finish()
		{
			Destroy(gameObject);
		}
    }

}
