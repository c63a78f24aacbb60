namespace Runner.UI.ViewModels
{
	using System;
	using UnityEngine;
	using Runner.InGame;
	using Runner.InGame.BlockedStages;
	using Runner.Models;

	/// <summary>
	/// ゲーム画面のモデル. Values come from the run's context, the player and the boss.
	/// </summary>
	public class GameViewModel : ViewModel
	{
		GameContext m_context;

		public event Action OnAttack = () => {};
		public event Action OnPause = () => {};

		public GameViewModel(GameContext context)
		{
			m_context = context;
		}

		public GameContext context
		{
			get { return m_context; }
		}

		StageMaster.MissionType missionType
		{
			get { return m_context.missionType; }
		}

		public bool isValid
		{
			get { return !m_context.finished; }
		}

		// Time attack stages show the time in the large label.
		public bool shouldShowTimeMainly { get { return missionType == StageMaster.MissionType.ClearStage; } }
		public bool shouldShowScore { get { return missionType != StageMaster.MissionType.Boss; } }
		public bool shouldShowTime { get { return true; } }
		public bool shouldShowCoin { get { return missionType != StageMaster.MissionType.Boss; } }
		public bool shouldShowRivalDistance { get { return missionType == StageMaster.MissionType.Survival; } }
		public bool shouldShowDistanceView { get { return missionType != StageMaster.MissionType.Boss; } }
		public bool shouldShowBossLife { get { return missionType == StageMaster.MissionType.Boss; } }
		public bool shouldShowTrickPoint { get { return true; } }
		public bool shouldShowWanted { get { return missionType == StageMaster.MissionType.Survival; } }

		public string score { get { return m_context.score.ToString(); } }
		public string coins { get { return m_context.coins.ToString(); } }
		public string timeRemainings { get { return ViewModelHelper.FormatTime(m_context.timeRemainings); } }

		public bool shouldShowUpSignal { get { return m_context.isReadyForTrick; } }

		/// <summary>
		/// Share of the trick input window still left, 1 at its start and 0 once it has passed.
		/// </summary>
		public float trickInputRemainings
		{
			get
			{
				float length = m_context.finishTrickInputAt - m_context.startTrickInputAt;
				if (length <= 0) return 0;
				return Mathf.Clamp01((m_context.finishTrickInputAt - Time.time) / length);
			}
		}

		public bool shouldShowCounterView { get { return m_context.hasCounterable; } }
		public float counterPower { get { return Boss.currentBoss != null ? Boss.currentBoss.counterPower : 0; } }
		public Vector3 counterViewPosition { get { return m_context.counterableViewportPosition; } }
		public Vector3 wantedPosition { get { return m_context.wantedViewportPosition; } }

		public float distanceRemainings { get { return m_context.distanceRemainings; } }
		public float rivalDistanceRemainings { get { return m_context.rivalDistanceRemainings; } }
		public float bossLife { get { return Boss.currentBoss != null ? Boss.currentBoss.life / Boss.MaxLife : 0; } }
		public float trickPoint { get { return Runner.InGame.BlockedStages.Player.self.trickPoint; } }
		public int playersLife { get { return Runner.InGame.BlockedStages.Player.self.life; } }

		public void Attack()
		{
			OnAttack();
		}

		public void Pause()
		{
			OnPause();
		}
	}
}
