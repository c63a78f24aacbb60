/*
 * Rocket placed on a reference LaneRunner's lane and position, raised by an offset, that moves at
 * speed and is destroyed 5 s after Init.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame.Weapons
{
    public class LaneRocket : Weapon
    {
        [SerializeField]
        float m_speed;

        public float speed
        {
            get { return this.m_speed; }
            set { this.m_speed = value; }
        }

        public LaneRunner runner
        {
            get { return this.GetComponent<LaneRunner>(); }
        }

        public void Init(LaneRunner referenceRunner, float offset)
        {
            this.runner.Set(referenceRunner.lane, referenceRunner.virtualPosition, Vector3.up * offset);
			this.runner.horizontalSpeed = 100;
            this.Invoke("Finish", 5);
        }

		void Update()
        {
            // Copied every frame, so setting speed takes effect on the next Update.
            this.runner.speed = this.speed;
        }

        void Finish()
        {
            Destroy(gameObject);
        }
    }
}
