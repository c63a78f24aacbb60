/*
 * Screen state that shows a fortune-telling page in a visible web view alongside the matching UI
 * panel, tears both down on exit, and opens reported links externally.
 */
using UnityEngine;

public class AppStateFortuneTelling : State<ApplicationManager> 
{
	private WebViewObject	m_WebView;

	public WebViewObject WebView
	{
		get { return m_WebView; }
		set { m_WebView = value;}
	}

	public override void OnEnter() 
	{
		// 縦画面か横かを設定要求
		string window = "portrait";
		if( App.GameControl.LandscapeMode ) window = "landscape";

		// URLで接続したWebを作成
		m_WebView = App.CreateWebView( Property.ApiUrl + "ads/fortune?lang=" + ApplicationManager.CurrentLangQuery +
			"&app=" + Property.BundleIdentifier + "&window=" + window + "&market=" + GameControllerBase.MarketName() , OnEvent, true ); 

		if( m_WebView != null )
		{
			// Insets are 15% of height top and bottom and 10% of width on each side; on a
			// 1080x1920 screen that is 288 and 108 pixels.
			int top		= (int)( Screen.height * 0.15f );
			int left	= (int)( Screen.width  * 0.1f );
			int right	= (int)( Screen.width  * 0.1f );
			int bottom	= (int)( Screen.height * 0.15f );
			
			m_WebView.SetMargins( left, top, right, bottom );
		}
		
		App.UI.FortuneTelling.Open();
	}
	
	public override void OnExit()
	{
		if( m_WebView != null ) Destroy( m_WebView.gameObject );
		
		App.UI.FortuneTelling.Close();
	}
	
	void OnEvent( string message )
	{
		// Messages without 'http', such as 'clicked' from App.CreateWebView, are ignored.
		if( message.Contains( "http" ) )
		{
			Application.OpenURL( message );
		}
	}
}
