/*
 * Sets speed-line emission from camera alignment and the player's extra speed.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
	public class SpeedFX : MonoBehaviour
	{
		ParticleSystem m_system;
		[SerializeField]
		float m_defaultEmission = 32f;

		void Awake()
		{
			m_system = GetComponent<ParticleSystem>();
		}

		// Update is called once per frame
		public void LateUpdate()
		{
			var d = Vector3.Dot(GameCamera.GetInstance().transform.forward, transform.forward);

			// An |d| up to 0.5 gives 0 and 1 gives 1; 0.75 gives 0.5.
			d = (Mathf.Clamp(Mathf.Abs(d), 0.5f, 1f) - 0.5f) * 2;

			// Full once speed is 12 above base speed.
			var s = Mathf.Clamp((BlockedStages.Player.self.speed - BlockedStages.Player.baseSpeed) / 12f, 0f, 1f);

			m_system.emissionRate = m_defaultEmission * d * s;
		}
	}
}
