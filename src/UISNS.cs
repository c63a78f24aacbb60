/*
 * Dims the screen behind the share panel while it is open. Each share button first asks the game
 * controller, by message, to build its text, choosing the result variant when ResultMode is set,
 * and then posts what the controller holds. SendMessage runs the receiver before returning, so the
 * text is ready when it is read. Google+ closes this panel and passes the mode on to its own
 * panel.
 */
using UnityEngine;

/// <summary>
/// SNSメニュー. In result mode the texts carry the stage and the score.
/// </summary>
public class UISNS : UIController
{
	private bool m_ResultMode = false;

	public bool ResultMode { get { return m_ResultMode; } set { m_ResultMode = value; } }

	public override void Open()
	{
		App.UI.DispFade( 0.7f );
		base.Open();
	}

	public override void Close()
	{
		App.UI.DispFade( 0.0f );
		base.Close();
	}

	void OnPushTwitter()
	{
		App.GameControl.SendMessage( m_ResultMode ? "OnRequestCreateResultTwitterMessage" : "OnRequestCreateTwitterMessage" );
		App.UI.PostTwitter( App.GameControl.TwitterMessage );
	}

	void OnPushLine()
	{
		App.GameControl.SendMessage( m_ResultMode ? "OnRequestCreateResultLineMessage" : "OnRequestCreateLineMessage" );
		App.UI.PostLine( App.GameControl.LineMessage );
	}

	void OnPushGooglePlus()
	{
		// The Google+ panel only stays open once signed in.
		if( !Native.isConnectedGooglePlus() ) Native.signInGooglePlus();
		Close();
		App.UI.GooglePlus.ResultMode = m_ResultMode;
		App.UI.GooglePlus.Open();
	}

	void OnPushFacebook()
	{
		App.GameControl.SetFaceBookData();
		App.GameControl.SendMessage( m_ResultMode ? "OnRequestCreateResultFacebookInfo" : "OnRequestCreateFacebookInfo" );
		Facebook.Share();
	}

	void OnPushClose()
	{
		Close();
	}
}
