/*
 * Sets child particle emission from an amount value, at 40 per second times amount plus extra.
 * Raising the amount sets an extra that tops emission up to full, and the extra then drains by 1
 * per second. If amount rises to 0.3, extra is 0.7: emission starts at 40 and falls to 12 over 0.7
 * s.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages{
	public class OuterShadow : MonoBehaviour
	{
		float m_amount;
		float m_amountExtra;

		ParticleSystem[] m_particleSystems;

		void Awake(){
			m_particleSystems = GetComponentsInChildren<ParticleSystem>();

			foreach(var p in m_particleSystems){
				p.startColor = new Color(0.3f, 0.02f, 0.02f, 1f);
				p.emissionRate = 40f;
			}
		}

		public void SetAmount(float val){
			var lastAmount = m_amount;

			m_amount = val;

			// Lowering the amount, or setting the same value, keeps the current extra.
			if(lastAmount < m_amount){
				m_amountExtra = 1f - m_amount;
			}
		}

		void LateUpdate(){

			foreach(var p in m_particleSystems){
				p.emissionRate = (m_amount + m_amountExtra) * 40f;
			}


			m_amountExtra = Mathf.Max(0f, m_amountExtra - Time.deltaTime);
		}
	}
}
