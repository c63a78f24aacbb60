/*
 * Runs the dialog for entering a ranking name. OK checks the typed name, saves it to SaveData and
 * closes the dialog before running the caller's OK action, while Cancel closes it and runs the
 * cancel action. An invalid name shows an alert whose OK button unlocks input again. The privacy
 * policy link swaps the menu's header web view for the privacy policy panel and routes that
 * panel's close button back here so the header is restored.
 */
using System;
using System.Text.RegularExpressions;

using UnityEngine;

public class UIRegisterRanking : UIController
{
    private System.Action m_PushOKButtonAction;
    private System.Action m_PushCancelButtonAction;

    [SerializeField] private UIInput m_UIInput;
    [SerializeField] private GameObject m_NameAlert;

    protected override void OnEnter()
    {
        if( App.UI != null )
        {
            // Dims the background while the dialog is open; OnExit clears the dimming.
            App.UI.DispFade( 0.7f );
        }
    }

    protected override void OnExit()
    {
        if( App.UI != null )
        {
            App.UI.DispFade( 0.0f ); //背景暗幕非表示
        }
    }

    /// <summary>
    /// Accepts only a non-empty name made of ASCII letters and digits: "Runner7" passes, while "",
    /// "my name" or any name with accented or surrogate characters fails.
    /// </summary>
    bool CheckInputName( string user_name )
    {
        // 空白文字列時
        if( user_name.Length == 0 )
        {
            return false;
        }

        // サロゲートペアチェック
        for( int i = 0; i < user_name.Length; i++ )
        {
            if( Char.IsSurrogate( user_name, i ) )
            {
                return false;
            }
        }

        // 半角英数字のみチェック
        Match results = Regex.Match( user_name, @"^[0-9A-Za-z]+$" );

        if( !results.Success )
        {
            return false;
        }

        return true;
    }

    void OnPushOKButton()
    {
        // 名前入力チェック
        OnButtonPush(
            delegate()
            {
                string user_name = m_UIInput.label.text;
                // 名前文字列チェック
                if( !CheckInputName( user_name ) )
                {
                    // The alert stays up until OnPushNameAlertOKButton hides it and clears
                    // ButtonLock.
                    NGUITools.SetActive( m_NameAlert, true );
                    return;
                }

                // Buttons stay locked after a valid name. The caller's OK action runs only after
                // the name is saved and the dialog is closed, so that action can read the new
                // name.
                ButtonLock = true;

                SaveData.SystemSaveData.UserName = user_name;
                SaveData.Save();
                Close();

                if( m_PushOKButtonAction != null )
                {
                    m_PushOKButtonAction();
                }
            }
        );
    }

    void OnPushCancelButton()
    {
        OnButtonPush(
            delegate()
            {
                Close();
                ButtonLock = false;

                if( m_PushCancelButtonAction != null )
                {
                    m_PushCancelButtonAction();
                }
            }
        );
    }

    void OnPushNameAlertOKButton()
    {
        NGUITools.SetActive( m_NameAlert, false );
        ButtonLock = false;
    }

    public void SetActionPushOKButton( System.Action action )
    {
        m_PushOKButtonAction = action;
    }

    public void SetActionPushCancelButton( System.Action action )
    {
        m_PushCancelButtonAction = action;
    }

    void OnPushPrivacyPlicy()
    {
        // When offline, only the warning is shown and the web views are left untouched.
        if( !Native.IsConnectedNetwork() )
        {
            Native.ShowMessage(
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION )
                               );
            return;
        }

        OnButtonPush(
            delegate()
            {
                // Removes the header web view before the privacy policy opens;
                // OnCloseWevbiewPrivacyPlicy rebuilds it.
                App.UI.Menu.DestroyWebView();

                App.UI.PrivacyPolicy.Open();
                // This string must match the method below, because the close button calls it by
                // name.
                App.UI.PrivacyPolicy.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiewPrivacyPlicy" );
            }
        );
    }

    void OnCloseWevbiewPrivacyPlicy()
    {
        App.UI.PrivacyPolicy.Close();
        App.UI.Menu.CreateHeaderWebView();
        ButtonLock = false;
    }
}
