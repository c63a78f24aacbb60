/*
 * Shows header, description and hint text from the model and plays tween 101. FadeOut then waits
 * two seconds, plays tween 102, waits two more seconds and invalidates the view, about four
 * seconds in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Runner.UI.ViewModels;

namespace Runner.UI
{
public class StartView : View<StartViewModel> {

	[SerializeField]
	UILabel m_headerLabel;

	[SerializeField]
	UILabel m_descriptionLabel;

	[SerializeField]
	UILabel m_hintLabel;

	protected override void ShowImpl(StartViewModel model) {
		m_headerLabel.text = model.header;
		m_descriptionLabel.text = model.description;
		m_hintLabel.text = model.hint;

		PlayTween(101);
	}

	public void FadeOut() {
		StartCoroutine(_FadeOut());
	}

	IEnumerator _FadeOut() {
		yield return new WaitForSeconds(2.0f);
		PlayTween(102);
		yield return new WaitForSeconds(2.0f);
		Invalidate();
	}

	protected override void DismissImpl() {
	}
}
} // namespace
