/*
 * Drives the title menu. Opening it shows a server-supplied header page in the top tenth of the
 * screen. The how-to and recommended-app panels remove that page while they are open and create it
 * again on closing. CreateHeaderWebView destroys the previous view first, so at most one header
 * view exists at a time. Messages from the page that contain http open in the external browser.
 * Start plays a sound and fades out before switching to the game state, while ranking switches
 * state at once.
 */
using UnityEngine;

/// <summary>
/// タイトルメニュー.
/// </summary>
public class UIMenu : UIController
{
	// ヘッダーのWeb表示.
	private WebViewObject m_WebView = null;

	public override void Open()
	{
		base.Open();
		CreateHeaderWebView();
	}

	public override void Close()
	{
		DestroyWebView();
		base.Close();
	}

	/// <summary>
	/// ヘッダーを作る. Replaces the one already shown.
	/// </summary>
	public void CreateHeaderWebView()
	{
		DestroyWebView();
		string window = App.GameControl.LandscapeMode ? "landscape" : "portrait";
		// The query tells the server the language, the bundle id, the screen orientation and the
		// market.
		m_WebView = App.CreateWebView( Property.ApiUrl + "ads/header?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&window=" + window + "&market=" + GameControllerBase.MarketName(), OnEvent, true );
		if( m_WebView != null )
		{
			// 画面上部の1割
			m_WebView.SetMargins( 0, 0, 0, (int)( Screen.height * 0.9f ) );
		}
	}

	public void DestroyWebView()
	{
		if( m_WebView != null ) Destroy( m_WebView.gameObject );
		m_WebView = null;
	}

	void OnEvent( string message )
	{
		if( message.Contains( "http" ) )
		{
			Application.OpenURL( message );
		}
	}

	void OnPushStart()
	{
		OnButtonPush( delegate() {
			App.Sound.PlaySE( "OK" );
			App.UI.FadeOut( delegate() { App.State.Change( ApplicationManager.STATE.GAME ); } );
		} );
	}

	void OnPushRanking()
	{
		OnButtonPush( delegate() { App.State.Change( ApplicationManager.STATE.RANKING ); } );
	}

	void OnPushHowTo()
	{
		DestroyWebView();
		App.UI.HowTo.SetCloseButtonCallbackTarget( gameObject );
		App.UI.HowTo.Open();
	}

	void OnPushCloseHowTo()
	{
		App.UI.HowTo.Close();
		CreateHeaderWebView();
	}

	void OnPushRecommendApp()
	{
		DestroyWebView();
		App.UI.RecommendApp.Open();
		App.UI.RecommendApp.SetCloseButtonEvent( gameObject, "OnPushCloseRecommendApp" );
	}

	void OnPushCloseRecommendApp()
	{
		App.UI.RecommendApp.Close();
		CreateHeaderWebView();
	}

	void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = false;
		App.UI.SNSMenu.Open();
	}
}
