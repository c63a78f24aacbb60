/*
 * Shows a charge indicator: SetPower blends the second sprite's color, scale and roll from the
 * from-values to the to-values by a 0–1 factor, Enable and Disable toggle every sprite together,
 * and SetPosition places the view at a world point plus an offset.
 */
using UnityEngine;

namespace Runner.UI
{
public class CounterView : MonoBehaviour {
	[SerializeField]
	UISprite[] m_counterSprites;

	[SerializeField]
	Vector3 m_offset;

	[SerializeField]
	Vector3 m_scaleFrom;

	[SerializeField]
	Vector3 m_scaleTo;

	[SerializeField]
	Color m_colorFrom;

	[SerializeField]
	Color m_colorTo;

	/// <summary>
	/// Starts true so the Disable call in Awake gets past its guard and really hides the sprites.
	/// </summary>
	bool m_enabled = true;

	void Awake() {
		Disable();
	}

	public void Attack() {
		View.PlayTween(20, this);
	}
	
	public void SetPower(float power) {
		float a = power;
		m_counterSprites[1].color = Color.Lerp(m_colorFrom, m_colorTo, a);
		m_counterSprites[1].transform.localScale = Vector3.Lerp(m_scaleFrom, m_scaleTo, a);
		m_counterSprites[1].transform.localRotation = Quaternion.AngleAxis(a * 180.0f, Vector3.forward);
	}

	public void Enable() {
		if (m_enabled) return;
		foreach (var sprite in m_counterSprites) {
			sprite.gameObject.SetActive(true);
		}

		m_enabled = true;
	}

	public void Disable() {
		if (!m_enabled) return;

		foreach (var sprite in m_counterSprites) {
			sprite.gameObject.SetActive(false);
		}
		
		m_enabled = false;
	}

	public void SetPosition(Vector3 vec) {
		transform.position = vec + m_offset;
	}
}
} // namespace
