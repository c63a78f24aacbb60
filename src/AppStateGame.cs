using UnityEngine;

public class AppStateGame : State<ApplicationManager> 
{
	public override void OnEnter() 
	{
		// GameController for game モードが動いているゲームを呼び出す
		App.GameControl.SendMessage( "OnCompleteGameStartFadeOut" );
		// UIManagerのフェードが動く
		App.UI.FadeIn( OnCompleteGameStartFadeIn, 1f );
	}

	/// <summary>
	/// Runs once UI.FadeIn calls back, after the "OnCompleteGameStartFadeOut" message.
	/// </summary>
	void OnCompleteGameStartFadeIn()
	{
		// GameController for game モードが動いているゲームを呼び出す
		App.GameControl.SendMessage( "OnCompleteGameStartFadeIn" );
	}
	
	public override void OnExit()
	{
	}
}
