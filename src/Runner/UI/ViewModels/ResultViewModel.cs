namespace Runner.UI.ViewModels
{
	using System;
	using Runner.InGame;
	using Runner.Models;

	/// <summary>
	/// 結果画面のモデル. Scores are shown for trick stages, whose mission is a target score.
	/// </summary>
	public class ResultViewModel : ViewModel
	{
		GameContext m_context;

		public event Action OnRetry = () => {};
		public event Action OnStageSelect = () => {};

		public ResultViewModel(GameContext context)
		{
			m_context = context;
		}

		public string titleText
		{
			get { return GetMsg(m_context.cleared ? Message.Game_msg.STAGE_CLEAR : Message.Game_msg.STAGE_FAILED); }
		}

		public bool shouldShowScores
		{
			get { return m_context.missionType == StageMaster.MissionType.Trick; }
		}

		public string targetScoreText
		{
			get { return ((int)m_context.missionParam).ToString(); }
		}

		public string actualScoreText
		{
			get { return m_context.score.ToString(); }
		}

		public void Retry()
		{
			OnRetry();
		}

		public void StageSelect()
		{
			OnStageSelect();
		}
	}
}
