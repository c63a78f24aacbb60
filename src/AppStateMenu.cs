/*
 * Menu state: plays the menu BGM when the controller names one, and opens or closes the menu UI if
 * it exists.
 */
using UnityEngine;

public class AppStateMenu : State<ApplicationManager> 
{
	public override void OnEnter() 
	{
		string bgm_key = App.GameControl.MenuBGM_Key;
		if( !string.IsNullOrEmpty( bgm_key ) ) App.Sound.PlayBGM( bgm_key , 1f, SoundManager.SOUND_KIND.BGM_00 );

		if( App.UI.Menu != null )
		{
			App.UI.Menu.Open();
		}
	}

	public override void OnExit()
	{
		if( App.UI.Menu != null )
		{
			App.UI.Menu.Close();
		}
	}
}
