/*
 * Draws a progress track between two marker transforms. Each LateUpdate converts both markers into
 * this object's local space, centers and stretches the track bar between them, and places the
 * player and rival markers at their progress fractions along that line. The value setters only
 * store numbers, which the next LateUpdate reads.
 */
using System;
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.UI
{
public class DistanceView : MonoBehaviour {
	[SerializeField]
	Transform m_start;

	[SerializeField]
	Transform m_goal;

	[SerializeField]
	UISprite m_way;

	[SerializeField]
	UISprite m_current;

	[SerializeField]
	UISprite m_rivalCurrent;

	[SerializeField, Range(0.0f, 1.0f)]
	float m_value;

	public float value {
		set { m_value = value; }
	}

	[SerializeField, Range(0.0f, 1.0f)]
	float m_rivalValue;

	public float rivalValue {
		set { m_rivalValue = value; }
	}

	public void HideRival() {
		NGUITools.SetActive(m_rivalCurrent.gameObject, false);
	}

	void LateUpdate () {
		var start = transform.InverseTransformPoint(m_start.position);
		var goal = transform.InverseTransformPoint(m_goal.position);
		m_way.transform.localPosition = Vector3.Lerp(start, goal, 0.5f);
		// Shifts the bar a little along z so it does not share the markers' depth.
		m_way.transform.localPosition += Vector3.forward * 0.01f;
		var s = m_way.transform.localScale;
		// The bar's height is the vertical gap between the markers, so start y 0 and goal y 200
		// give a y scale of 200.
		m_way.transform.localScale = new Vector3(s.x, Mathf.Abs(start.y - goal.y), s.z);
		m_current.transform.localPosition = Vector3.Lerp(start, goal, m_value);
		m_rivalCurrent.transform.localPosition = Vector3.Lerp(start, goal, m_rivalValue);
	}
}
} // namespace
