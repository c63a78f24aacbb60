/*
 * Enables the label sprite for the model's level and moves the parent to the position of a
 * randomly chosen child anchor. It then plays tween 101, tilts the parent by a random angle and
 * invalidates the view one second later.
 */
using System;
using UnityEngine;
using Runner.UI.ViewModels;

namespace Runner.UI
{
public class TrickView : View<TrickViewModel> {
	[SerializeField]
	Transform m_parent;

	[SerializeField]
	UISprite[] m_labels;

	protected override void ShowImpl(TrickViewModel model) {
		m_labels[model.level].enabled = true;

		var points = GetComponentsInChildren<UIAnchor>();
		var p = points[UnityEngine.Random.Range(0, points.Length)];
		m_parent.localPosition = p.transform.localPosition;

		Invoke("Invalidate", 1.0f);
		PlayTween(101);

		m_parent.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-30, 30), Vector3.forward);
	}

	protected override void DismissImpl() {
	}
}
} // namespace
