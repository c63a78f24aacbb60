/*
 * Shows the privacy page in a web view that leaves a tenth of the screen free at the top and
 * bottom. The view is created in Open before the base panel opens and destroyed in Close. Page
 * messages containing http open in the external browser, and SetCloseButtonEvent redirects the
 * close button's message to another object.
 */
using UnityEngine;

/// <summary>
/// プライバシーポリシー. The page is shown in a web view while the panel is open.
/// </summary>
public class UIPrivacyPolicy : UIController
{
	private WebViewObject m_WebView = null;

	[SerializeField]
	private UIButtonMessage m_CloseButtonMessage;

	public override void Open()
	{
		m_WebView = App.CreateWebView( Property.ApiUrl + "privacy?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier, OnEvent, true );
		if( m_WebView != null )
		{
			m_WebView.SetMargins( 0, (int)( Screen.height * 0.1f ), 0, (int)( Screen.height * 0.1f ) );
		}
		base.Open();
	}

	public override void Close()
	{
		if( m_WebView != null ) Destroy( m_WebView.gameObject );
		m_WebView = null;
		base.Close();
	}

	void OnEvent( string message )
	{
		if( message.Contains( "http" ) )
		{
			Application.OpenURL( message );
		}
	}

	public void SetCloseButtonEvent( GameObject target, string func_name )
	{
		if( m_CloseButtonMessage == null ) return;
		m_CloseButtonMessage.target = target;
		m_CloseButtonMessage.functionName = func_name;
	}
}
