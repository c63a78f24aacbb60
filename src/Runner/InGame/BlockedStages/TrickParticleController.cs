/*
 * Keeps the trick particles emitting while a countdown stays above zero. Add raises the countdown
 * to the larger of its current value and the given seconds. Update drains it by frame time and
 * sets emission on every particle system each frame.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	public class TrickParticleController : MonoBehaviour
	{
		[SerializeField] ParticleSystem[] m_trickParticles;

		float m_val;
		
		void Update()
		{
			m_val = Mathf.Max(0, m_val - Time.deltaTime);
			SetState(m_val > 0);
		}
		
		void SetState(bool b)
		{
			foreach (var p in m_trickParticles)
			{
				p.enableEmission = b;
			}
		}
		
		public void Add(float val)
		{
			m_val = Mathf.Max(m_val, val);
		}
	}
}
