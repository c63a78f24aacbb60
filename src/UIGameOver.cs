/*
 * Retry menu whose header shows the time-up or game-over message, chosen by SetTimeup.
 */
using UnityEngine;

public class UIGameOver : UIRetryMenuBase {
    [SerializeField]
    UILabel m_Header;

    void SetTimeup(bool flag)
    {
        m_Header.text = App.UI.GetGameMessage(flag ? Message.Game_msg.TIME_UP : Message.Game_msg.GAME_OVER);
    }
}
