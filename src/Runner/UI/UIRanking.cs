/*
 * Ranking screen with three mode buttons, where indexes 0, 1 and 2 mean normal, hard and super
 * hard. Entering resets to mode 0, and data for mode 0 is fetched once the fade completes;
 * pressing another mode requests its data and highlights its button.
 */
using UnityEngine;
using Runner;

namespace Runner.UI
{
    public class UIRanking : global::UIRanking
    {

        [SerializeField]
        private UIRankingModeButton m_NormalMode;

        [SerializeField]
        private UIRankingModeButton m_HardMode;

        [SerializeField]
        private UIRankingModeButton m_SuperHardMode;

        private int m_CurrentMode;

        protected override void OnEnter()
        {
            m_CurrentMode = 0;
            ToggleButtons(0);

			base.OnEnter();
        }

        void OnCompleteFade()
        {
            App.Ranking.getData(0);
        }

        void OnPushNormalMode()
        {
            // Presses are ignored while RankingController reports loading.
            if (!RankingController.loadingFlag) SwitchMode(0);
        }

        void OnPushHardMode()
        {
            if (!RankingController.loadingFlag) SwitchMode(1);
        }

        void OnPushSuperHardMode()
        {
            if (!RankingController.loadingFlag) SwitchMode(2);
        }

        void SwitchMode(int mode)
        {
            // Pressing the current mode does nothing, so no duplicate request is sent.
            if (m_CurrentMode != mode)
            {
                m_CurrentMode = mode;
                GameController.Instance.OnRequestCreateMyHighScore(mode);
                App.Ranking.getData(mode);
                ToggleButtons(mode);
            }
        }

        void ToggleButtons(int index)
        {
            // This order must match the mode indexes used by the press handlers.
            var buttons = new[] { m_NormalMode, m_HardMode, m_SuperHardMode };
            for (int i = 0; i < buttons.Length; ++i)
            {
                buttons[i].SetActiveButton(i == index);
            }
        }
    }
}
