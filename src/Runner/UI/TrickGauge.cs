/*
 * Shows a 0–1 trick value on a slider and on a sprite scaled with it. A drop in value is applied
 * at once, while a rise is animated over half a second with a particle effect running. A second
 * particle effect runs while the value sits at exactly 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Runner.UI
{
public class TrickGauge : MonoBehaviour {
	[SerializeField]
	UISprite m_sprite;

	[SerializeField]
	UISlider m_slider;

	[SerializeField]
	ParticleSystem m_particle;

	[SerializeField]
	ParticleSystem m_chargedParticle;

	Vector3 m_initialScale;

	void Awake() {
		m_initialScale = m_sprite.transform.localScale;
		ChangeValue(value);
	}

	float m_value;

	public float value {
		get {
			return m_value;
		}
		set {
			if (m_value == value) return;

			var oldValue = m_value;

			m_value = value;

			// Drops snap straight away, ending a rise still running; rises animate.
			if (oldValue > m_value) {
				StopAllCoroutines();
				m_particle.enableEmission = false;
				ChangeValue(m_value);
			} else {
				ChangeValueAnim(value);
			}

			if (oldValue != 1.0f && m_value == 1.0f) {
				m_chargedParticle.enableEmission = true;
			} else if (oldValue == 1.0f && m_value != 1.0f) {
				m_chargedParticle.enableEmission = false;
			}
		}
	}

	void ChangeValue(float val) {
		m_slider.sliderValue = val;

		// Maps 0–1 onto half to full size, so 0 gives half the initial scale and 1 the full scale.
		var scale = val * 0.5f + 0.5f;
		m_sprite.transform.localScale = m_initialScale * scale;
	}

	void ChangeValueAnim(float value) {
		StopAllCoroutines();
		// Coroutines cannot run on an inactive object, so there the value is applied directly.
		if (gameObject.active) {
			StartCoroutine(
					WithParticle(
						Tween.ValueTo(m_slider.sliderValue, value, 0.5f, x => {
							ChangeValue(x);
						})
					)
			);
		} else {
			ChangeValue(value);
		}
	}

	IEnumerator WithParticle(IEnumerator e) {
		m_particle.enableEmission = true;
		while (e.MoveNext()) yield return e.Current;
		m_particle.enableEmission = false;
	}
}
} // namespace
