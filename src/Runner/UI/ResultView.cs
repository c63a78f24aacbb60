/*
 * Fills a title label and, when the model allows it, the target and actual score labels; otherwise
 * both score labels are hidden. Button handlers pass retry and stage select back to the model.
 */
using UnityEngine;
using Runner.UI.ViewModels;

namespace Runner.UI
{
public class ResultView : View<ResultViewModel> {
	[SerializeField]
	UILabel m_titleLabel;

	[SerializeField]
	UILabel m_targetScoreLabel;

	[SerializeField]
	UILabel m_actualScoreLabel;

	protected override void ShowImpl(ResultViewModel model) {
		m_titleLabel.text = model.titleText;
		if (model.shouldShowScores) {
			m_targetScoreLabel.text = model.targetScoreText;
			m_actualScoreLabel.text = model.actualScoreText;
		} else {
			m_targetScoreLabel.enabled = false;
			m_actualScoreLabel.enabled = false;
		}
	}

	protected override void DismissImpl() {
	}

	void OnPushRetry() { model.Retry(); }
	void OnPushStageSelect() { model.StageSelect(); }
}
} // namespace
