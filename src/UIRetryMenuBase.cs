using UnityEngine;

/// <summary>
/// リトライ・ステージ選択・タイトルへのボタンを持つメニューの基底.
/// </summary>
public class UIRetryMenuBase : UIController
{
	/// <summary>
	/// A button's path under the panel and the method it calls on the panel.
	/// </summary>
	public struct ButtonCallbackInfo
	{
		public string path;
		public string functionName;
		public UIButtonMessage button;

		public ButtonCallbackInfo( string path, string function_name )
		{
			this.path = path;
			this.functionName = function_name;
			this.button = null;
		}
	}

	/// <summary>
	/// ボタンにコールバックを設定. A missing button is left out.
	/// </summary>
	protected void AttachEventToButtonMessage( ref ButtonCallbackInfo info )
	{
		Transform find = transform.FindChild( info.path );
		if( find == null ) return;

		info.button = find.GetComponent<UIButtonMessage>();
		if( info.button == null ) return;

		info.button.target = gameObject;
		info.button.functionName = info.functionName;
	}

	// タイトルへ.
	protected virtual void OnPushReturnTitle()
	{
		OnButtonPush( delegate() {
			App.GameControl.SendMessage( "OnRequestTitleFadeStart" );
			App.UI.FadeOut( delegate() {
				Close();
				App.GameControl.SendMessage( "OnCompleteTitleFadeOut" );
				App.State.Change( ApplicationManager.STATE.MENU );
				App.UI.FadeIn( null );
			} );
		} );
	}

	// ステージ選択へ.
	protected virtual void OnPushStageSelect()
	{
		OnButtonPush( delegate() {
			App.UI.FadeOut( delegate() {
				Close();
				App.GameControl.SendMessage( "OnCompleteStageSelectFadeOut" );
				App.UI.FadeIn( null );
			} );
		} );
	}

	// リトライ.
	protected virtual void OnPushRetry()
	{
		OnButtonPush( delegate() {
			App.GameControl.SendMessage( "OnRequestRetryFadeStart" );
			App.UI.FadeOut( delegate() {
				Close();
				App.GameControl.SendMessage( "OnCompleteRetryFadeOut" );
				App.UI.FadeIn( null );
			} );
		} );
	}
}
