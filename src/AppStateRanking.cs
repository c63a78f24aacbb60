/*
 * Opens the ranking UI and asks the game controller to build the player's high score.
 */
using UnityEngine;

public class AppStateRanking : State<ApplicationManager> 
{
	public override void OnEnter() 
	{
		App.UI.Ranking.Open();
		App.GameControl.SendMessage( "OnRequestCreateMyHighScore" );
	}

	public override void OnExit()
	{
		App.UI.Ranking.Close();
	}
}
