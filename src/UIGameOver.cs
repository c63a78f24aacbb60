using UnityEngine;

public class UIGameOver : UIRetryMenuBase {
    [SerializeField]
    UILabel m_Header;

    void SetTimeup(bool flag)
    {
        // True shows the time-up message; false shows the defeat message.
        m_Header.text = App.UI.GetGameMessage(flag ? Message.Game_msg.GM_IN_THE_VILLAGE_TIMEOUT : Message.Game_msg.GM_IN_THE_VILLAGE_GAMEOVER);
    }
}
