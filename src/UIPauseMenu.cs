using UnityEngine;

/// <summary>
/// ポーズメニュー. Resume hands back to GameController, which counts down before time runs.
/// </summary>
public class UIPauseMenu : UIRetryMenuBase
{
	private ButtonCallbackInfo[] m_ButtonInfo = new ButtonCallbackInfo[]
	{
		new ButtonCallbackInfo( "Button Resume", "OnPushResume" ),
		new ButtonCallbackInfo( "Button Retry", "OnPushRetry" ),
		new ButtonCallbackInfo( "Button Title", "OnPushReturnTitle" ),
	};

	void Awake()
	{
		for( int i = 0; i < m_ButtonInfo.Length; i++ )
		{
			AttachEventToButtonMessage( ref m_ButtonInfo[i] );
		}
	}

	void OnPushResume()
	{
		OnButtonPush( delegate() {
			Close();
			App.GameControl.SendMessage( "OnRequestClosePauseMenu" );
		} );
	}
}
