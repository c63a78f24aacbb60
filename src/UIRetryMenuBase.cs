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

	/// <summary>
	/// Leaves the menu behind a fade: start_message (when given) before it, complete_message once
	/// faded out, then next, then the fade back in.
	/// </summary>
	private void LeaveWithFade( string start_message, string complete_message, System.Action next )
	{
		OnButtonPush( delegate() {
			if( start_message != null ) App.GameControl.SendMessage( start_message );
			App.UI.FadeOut( delegate() {
				Close();
				App.GameControl.SendMessage( complete_message );
				if( next != null ) next();
				App.UI.FadeIn( null );
			} );
		} );
	}

	// タイトルへ.
	protected virtual void OnPushReturnTitle()
	{
		LeaveWithFade( "OnRequestTitleFadeStart", "OnCompleteTitleFadeOut", delegate() { App.State.Change( ApplicationManager.STATE.MENU ); } );
	}

	// ステージ選択へ.
	protected virtual void OnPushStageSelect()
	{
		LeaveWithFade( null, "OnCompleteStageSelectFadeOut", null );
	}

	// リトライ.
	protected virtual void OnPushRetry()
	{
		LeaveWithFade( "OnRequestRetryFadeStart", "OnCompleteRetryFadeOut", null );
	}
}
