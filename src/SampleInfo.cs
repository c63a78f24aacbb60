/*
 * Draws an immediate-mode GUI panel that describes iTween, with a button that opens its
 * documentation site in the browser.
 */
using UnityEngine;

public class SampleInfo : MonoBehaviour
{

	private void OnGUI()
	{
	    GUILayout.Label ("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		// Button returns true only in the OnGUI pass where the click happens, so the page opens
		// once per click.
		if(GUILayout.Button("http://itween.pixelplacement.com")){
			Application.OpenURL("http://itween.pixelplacement.com");
		}
		GUILayout.EndHorizontal ();
	}
	
}
