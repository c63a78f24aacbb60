/*
 * Plays a show tween after an optional delay of m_playShow seconds and a dismiss tween
 * m_playDismiss seconds after ShowImpl, then invalidates the view if m_autoDestroy is set. Tween
 * indices and timings all come from serialized fields.
 */
using System.Collections;
using System.Collections.Generic;
using Runner.UI.ViewModels;
using UnityEngine;

namespace Runner.UI
{
public class GeneralView : View<NullViewModel> {
	[SerializeField]
	bool m_autoDestroy;

	[SerializeField]
	float m_playShow;

	[SerializeField]
	int m_showTweenIndex = 100;

	[SerializeField]
	int m_dismissTweenIndex = 101;

	[SerializeField]
	float m_playDismiss = 5.0f;

	protected override void ShowImpl(NullViewModel model) {
		StartCoroutine(Present());
	}

	protected override void DismissImpl() {
	}

	IEnumerator Present() {
		if (m_playShow > 0.0f) {
			yield return new WaitForSeconds(m_playShow);
		}
		PlayTween(m_showTweenIndex);

		// Waits out the rest of the span; for example a show delay of 1 and a dismiss time of 5
		// give a 4 second wait.
		yield return new WaitForSeconds(m_playDismiss - m_playShow);

		PlayTween(m_dismissTweenIndex);

		if (m_autoDestroy) {
			Invalidate();
		}
	}
}
} // namespace
