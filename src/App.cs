/*
 * Gives static access to the ApplicationManager singleton's state machine, UI, game controller,
 * sound and ranking objects, and builds web views. Each accessor fetches the singleton on every
 * call and returns null when it is missing, so callers that chain further members must handle that
 * case.
 */
using UnityEngine;
using System;

/*
	アプリアクセス用クラス
*/

public static class App 
{
	public static StateManager<ApplicationManager.STATE, ApplicationManager> State
	{
		get
		{
			// The singleton is looked up on each get rather than held, so the result follows
			// whatever instance it currently holds.
			ApplicationManager instance = Singleton<ApplicationManager>.GetInstance ();
			if( instance == null ) return null;
			return instance.State;
		}
	}

	public static UIManager UI
	{
		get
		{
			ApplicationManager instance = Singleton<ApplicationManager>.GetInstance ();
			if (instance == null) return null;
			return instance.UI;
		}
	}

	public static GameController GameControl
	{
		get
		{
			ApplicationManager instance = Singleton<ApplicationManager>.GetInstance ();
			if (instance == null) return null;
			return instance.GameControl;
		}
	}

	public static SoundManager Sound
	{
		get
		{
			ApplicationManager instance = Singleton<ApplicationManager>.GetInstance ();
			if( instance == null ) return null;
			return instance.Sound;
		}
	}

	public static RankingController Ranking
	{
		get
		{
			ApplicationManager instance = Singleton<ApplicationManager>.GetInstance ();
			if( instance == null ) return null;
			return instance.Ranking;
		}
	}

	// WebViewOBJ
	public static WebViewObject CreateWebView( string url, Action<string> callback, bool visible = false )
	{
		// Each call makes a new GameObject named WebView; nothing here destroys it, and
		// AppStateFortuneTelling destroys it in OnExit.
		GameObject obj = new GameObject("WebView");
		
		WebViewObject webViewObject = obj.AddComponent<WebViewObject>();
		if( webViewObject == null ) return null;
		
		webViewObject.Init( callback );
		webViewObject.LoadURL( url );
		webViewObject.SetVisibility( visible );
		
		switch( Application.platform )
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.IPhonePlayer:
				// On macOS and iOS only, this defines window.Unity.call, which passes a message by
				// briefly adding an iframe whose src is 'unity:' plus the message.
				webViewObject.EvaluateJS(
					"window.addEventListener('load', function() {" +
					"\twindow.Unity = {" +
					"\t\tcall:function(msg) {" +
					"\t\t\tvar iframe = document.createElement('IFRAME');" +
					"\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
					"\t\t\tdocument.documentElement.appendChild(iframe);" +
					"\t\t\tiframe.parentNode.removeChild(iframe);" +
					"\t\t\tiframe = null;" +
					"\t\t}" +
					"\t}}, false);");
				break;
		}
		
		// Runs on every platform: after page load, any click on the page calls
		// Unity.call('clicked').
		webViewObject.EvaluateJS(
			"window.addEventListener('load', function() {" +
			"\twindow.addEventListener('click', function() {" +
			"\t\tUnity.call('clicked');" +
			"\t}, false);" + 
			"}, false);");

		return webViewObject;
	}

}
