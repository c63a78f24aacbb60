/*
 * Shows the on sprite when active and the off sprite otherwise, keeping the label visible either
 * way; UIRanking calls it for each mode button.
 */
using Runner;
using Runner.InGame;
using UnityEngine;

#pragma warning disable 0108
namespace Runner.UI
{
    public class UIRankingModeButton : MonoBehaviour
    {
        [SerializeField] private UISprite m_On;
        [SerializeField] private UISprite m_Off;
        [SerializeField] private UILabel m_Label;

        public void SetActiveButton(bool flag)
        {
            NGUITools.SetActive(m_On.gameObject, flag);
            NGUITools.SetActive(m_Off.gameObject, !flag);
            NGUITools.SetActive(m_Label.gameObject, true);
        }
    }
}
