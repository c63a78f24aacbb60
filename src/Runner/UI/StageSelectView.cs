/*
 * Covers stages two and three when the model says they cannot be played, and forwards button
 * presses to the model, mapping stage buttons 1 to 3 onto indices 0 to 2.
 */
using UnityEngine;
using Runner.UI.ViewModels;

namespace Runner.UI
{
public class StageSelectView : View<StageSelectViewModel> {
	[SerializeField]
	GameObject m_stage2Cover;
	[SerializeField]
	GameObject m_stage3Cover;

	protected override void ShowImpl(StageSelectViewModel model) {
		NGUITools.SetActive(m_stage2Cover, !model.canPlayStage2);
		NGUITools.SetActive(m_stage3Cover, !model.canPlayStage3);
	}

	protected override void DismissImpl() {
	}

	void OnPushStage1() { model.Select(0); }
	void OnPushStage2() { model.Select(1); }
	void OnPushStage3() { model.Select(2); }
	void OnPushBack() { model.Back(); }
}
} // namespace
