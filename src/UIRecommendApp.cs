/*
 * Shows a pick-up ads list in a web view. Open requests the page for the current language, app,
 * orientation and market, reserves a bottom margin, turns native ads off and warns when offline.
 * Close destroys the view and turns ads back on. Links that the page reports back through OnEvent
 * open outside the app.
 */
using UnityEngine;

public class UIRecommendApp : UIController
{
    private WebViewObject m_WebView;

    [SerializeField]
    private UIButtonMessage
    m_CloseButtonMessage;

    private string display_name = "portrait";

    public override void Open()
    {
        string display_name = "portrait";

        if( App.GameControl.LandscapeMode )
        {
            display_name = "landscape";
        }

        // The window parameter follows the orientation chosen above; OnEvent receives the web
        // view's callback messages.
        m_WebView = App.CreateWebView( Property.ApiUrl + "ads/pickuplist?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&window=" + display_name + "&market=" + GameControllerBase.MarketName(), OnEvent, true );

        if( m_WebView != null )
        {
            float rate = 0.2f;

            if( App.GameControl.LandscapeMode )
            {
                rate = 0.1f;
            }

            // The bottom margin is a share of screen width, 20% in portrait and 10% in landscape,
            // so a 720-pixel-wide portrait screen leaves 144 pixels.
            int offset = (int)( Screen.width * rate );

            m_WebView.SetMargins( 0, 0, 0, offset );
        }

        Native.enableAds( false );

        // The offline warning does not stop the panel from opening.
        if( !Native.IsConnectedNetwork() )
        {
            Native.ShowMessage(
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION )
                               );
        }

        base.Open();
    }

    void OnEvent( string message )
    {
        // Any message containing "http" is handed to the system as a URL; other messages are
        // ignored.
        if( message.Contains( "http" ) )
        {
            Application.OpenURL( message );
        }
    }

    public override void Close()
    {
        if( m_WebView != null )
        {
            Destroy( m_WebView.gameObject );
        }
        Native.enableAds( true );
        base.Close();
    }

    public void SetCloseButtonEvent( GameObject target, string func_name )
    {
        // Redirects the close button to call func_name on target, and does nothing when no button
        // message is assigned.
        if( m_CloseButtonMessage == null ) return;
        m_CloseButtonMessage.target = target;
        m_CloseButtonMessage.functionName = func_name;
    }
}
