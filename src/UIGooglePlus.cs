/*
 * Google+ panel opened over a 0.7 alpha fade; while enabled, Update re-reads the native connection
 * state every frame and shows the share button only when connected. In normal mode the sign-out
 * and disconnect buttons follow the connection too, and losing it closes the panel; result mode
 * hides them and never closes itself. Sharing first asks the game controller by message to build
 * the post text, then posts GooglePlusMessage.
 */
using UnityEngine;

/// <summary>
/// GooglePlus用UI.
/// </summary>
public class UIGooglePlus : UIController 
{
	// リザルトモード.
	private bool m_ResultMode = false;

	// 接続しているか.
	private bool m_Connected = false;

	// サインインボタン.
	[SerializeField]
	private GameObject m_SignInButton = null;

	// シェアボタン.
	[SerializeField]
	private GameObject m_ShareButton = null;

	// サインアウトボタン.
	[SerializeField]
	private GameObject m_SignOutButton = null;

	// 切断.
	[SerializeField]
	private GameObject m_DisconnectButton = null;

	/// <summary>
	/// 開く.
	/// </summary>
	public override void Open() 
	{
		App.UI.DispFade( 0.7f );

		base.Open();

		UpdateButtonState();
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public override void Close() 
	{
		App.UI.DispFade( 0.0f );

		base.Close();
	}

	void Update()
	{
		UpdateButtonState();
	}

	/// <summary>
	/// 閉じるボタンが押された.
	/// </summary>
	void OnPushClose()
	{
		Close();
	}

	/// <summary>
	/// サインインボタンが押された.
	/// </summary>
	void OnPushSignIn() 
	{
		Native.signInGooglePlus();
	}

	/// <summary>
	/// 投稿ボタンが押された.
	/// </summary>
	public void OnPushShare() 
	{
		if(Native.isConnectedGooglePlus() == false) return;
		Native.SNSTrackPageView("/google");
		if( m_ResultMode == true)
		{
			// Unity's SendMessage calls the handler immediately, so whatever it stores in
			// GooglePlusMessage is what the post below reads.
			App.GameControl.SendMessage("OnRequestCreateResultGooglePlusMessage");
		}
		else
		{
			App.GameControl.SendMessage("OnRequestCreateGooglePlusMessage");
		}
		
		App.UI.PostGooglePlus(App.GameControl.GooglePlusMessage);
	}

	/// <summary>
	/// サインアウトボタン.
	/// </summary>
	void OnPushSignOut() 
	{
		m_Connected = false;

		Native.signOutGooglePlus();

		OnPushClose();
	}

	/// <summary>
	/// 切断.
	/// </summary>
	void OnPushDisconnect() 
	{
		m_Connected = false;

		Native.disconnectedGooglePlus();

		OnPushClose();
	}

	/// <summary>
	/// ボタンの表示状態を更新する.
	/// </summary>
	private void UpdateButtonState() 
	{
		m_Connected = Native.isConnectedGooglePlus();
		// The sign-in button is hidden in every state.
		NGUITools.SetActive( m_SignInButton, false );
		NGUITools.SetActive( m_ShareButton, m_Connected);

		if(m_ResultMode == false)
		{
			NGUITools.SetActive( m_SignOutButton, m_Connected);
			NGUITools.SetActive( m_DisconnectButton, m_Connected);

			if(m_Connected == false)
			{
				// Also reached from Open, so opening in normal mode while disconnected closes the
				// panel at once.
				OnPushClose();
			}
		}
		else
		{
			NGUITools.SetActive( m_SignOutButton, false);
			NGUITools.SetActive( m_DisconnectButton, false);
		}
	}

	// アクセッサー
	public bool ResultMode { set { m_ResultMode = value; } }
}
