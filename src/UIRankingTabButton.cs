/*
 * Switches a tab between its on and off button objects while always keeping its label visible.
 */
using UnityEngine;

public class UIRankingTabButton : MonoBehaviour
{
    [SerializeField] private GameObject m_Label;
    [SerializeField] private GameObject m_OnButton;
    [SerializeField] private GameObject m_OffButton;

    public void SetActiveButton( bool active )
    {
        // ボタンのオン・オフを設定
        NGUITools.SetActive( m_Label, true );
        // For any given value, exactly one of the two button objects is active.
        NGUITools.SetActive( m_OnButton, active );
        NGUITools.SetActive( m_OffButton, !active );
    }
}
