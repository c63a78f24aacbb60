/*
 * Wires up the UI for one screen orientation: Start deactivates a manager whose object name lacks
 * the current orientation suffix, while the matching one loads localized message tables, finds
 * each panel controller by child path, and waits for an interstitial-status request before
 * entering either the fortune-telling or the menu state. The request result lives in static fields
 * shared by every manager. Other members drive the full-screen fade object's animation, alpha and
 * input-blocking collider, open share targets, and instantiate result or game-over panels from
 * orientation-specific prefabs, exposing the found panels through read-only properties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Runner.Models;
using Runner.UI;
using System;

/// <summary>
/// UIの管理
/// </summary>
public class UIManager : MonoBehaviour 
{
	// メッセージ(進行状態で切り替わる)
	private MessageData m_CommonMessageData = null;

	// メッセージ(ゲームで切り替わるもの)
	private MessageData m_GameMessageData = null;

	// フェード用UI
	[SerializeField]
	private GameObject m_FadeUI = null;

	/// <summary>
	/// These stay null until Start finds them, and stay null for good when a child path is missing
	/// or the manager was deactivated for the other orientation.
	/// </summary>
	private UIMenu m_MenuUI = null;
	private UIController m_GameUI = null;
	private UIRanking m_RankingUI = null;
	private UIHowTo m_HowToUI = null;
	private UIPauseMenu m_PauseMenu = null;
	private UIGameOver m_GameOver = null;
	private UIRegisterRanking m_RegisterRanking = null;
	// おみくじ.
	private UIFortuneTelling m_FortuneTelling = null;
	private UIRecommendApp m_RecommendApp = null;
	private UIGooglePlus m_GooglePlus = null;
	private UISNS m_SNSMenu = null;
	private UIPrivacyPolicy m_PrivacyPolicy = null;
	private UIUnlockDialog m_UnlockDialog = null;
	private UILoading m_Loading = null;

	/// <summary>
	/// Result and game-over panels are instantiated from whichever prefab of each pair matches
	/// LandscapeMode.
	/// </summary>
	[SerializeField]
	private GameObject m_ResultClearUI_Prefab_Portrait;
	[SerializeField]
	private GameObject m_ResultClearUI_Prefab_Landscape;
	[SerializeField]
	private GameObject m_GameOverUI_Prefab_Portrait;
	[SerializeField]
	private GameObject m_GameOverUI_Prefab_Landscape;
	

	// UIカメラ情報
	[SerializeField]
	private GameObject m_UICamera;

	//Interstitial状態
	public enum INTERSTITIAL_STATE{
		DISABLE = 0,
		ALWAYS,
		DAY,
		/// <summary>
		/// getInterstitial never assigns NUM.
		/// </summary>
		NUM,
	};
	/// <summary>
	/// Set only by getInterstitial: DISABLE until a response whose status is ALWAYS or DAY arrives,
	/// and left unchanged when offline or when the request reports an error.
	/// </summary>
	public static INTERSTITIAL_STATE InterstitialState = INTERSTITIAL_STATE.DISABLE;
	/// <summary>
	/// Set true once getInterstitial finishes, whether or not a usable response came back; Start
	/// polls it once per frame before choosing the first state.
	/// </summary>
	public static bool InterstitialStateComp = false;

	/// <summary>
	/// Raw status string of the last error-free response, null when that response has no status
	/// field.
	/// </summary>
	public static string InterstitialStateName = "DISABLE";

	JSONObject m_SendResponse;

	/// <summary>
	/// 初期化.
	/// </summary>
	private IEnumerator Start() 
	{

		// Query value for the interstitial endpoint, kept separate from the panel-name suffix
		// built below.
		string display_mode = "portrait";
		if( App.GameControl.LandscapeMode == true){
			display_mode = "landscape";
		}

		// interstitialチェック
		StartCoroutine(getInterstitial(Property.ApiUrl + "ads/intchk?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&window=" + display_mode + "&market=" + GameControllerBase.MarketName()));

		// Only a manager whose object name contains this suffix stays active and binds panels;
		// e.g. in landscape, an object whose name contains " Portrait" is deactivated and does
		// nothing more.
		string name_suffix = " Portrait";
		if( App.GameControl.LandscapeMode == true){
			name_suffix = " Landscape";
		}

		if( name.Contains( name_suffix ) == false) 
		{
			// 違う向きならも使われないように消す.
			NGUITools.SetActive( this.gameObject, false);
		}
		else
		{
			// In non-release builds a TestAdd prefab is added, at the bottom anchor raised 40
			// units when AddisUp is false, otherwise at the top anchor lowered 40 units; a missing
			// anchor skips it.
			if( Property.release == false){
				if(App.GameControl.AddisUp == false){
					Transform anchor_bottom = transform.FindChild( "Anchor Bottom" );
					if( anchor_bottom != null )
					{
						GameObject test_add = NGUITools.AddChild( anchor_bottom.gameObject, (GameObject)Resources.Load( "Prefabs/UI/TestAdd" ) );
						test_add.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
					}
				} else {
					Transform anchor_top = transform.FindChild( "Anchor Top" );
					if( anchor_top != null )
					{
						GameObject test_add = NGUITools.AddChild( anchor_top.gameObject, (GameObject)Resources.Load( "Prefabs/UI/TestAdd" ) );
						test_add.transform.localPosition = new Vector3( 0.0f, -40.0f, 0.0f );
					}
				}
			}
			// メッセージ取得
			m_CommonMessageData = LoadMessageData( "Message/Common" );
			m_GameMessageData = LoadMessageData( "Message/Game" );

			// ユーザーインターフェイスを取得
			m_MenuUI = GetUIController<UIMenu>( "Anchor Center/Panel Title" + name_suffix );
			// Suffixed paths have one panel per orientation; HowTo, GameOver, RecommendApp,
			// GooglePlus, SNS, PrivacyPolicy, UnlockDialog and Loading use a single path for both.
			m_GameUI = GetUIController<UIController>( "Anchor Center/Panel Game" + name_suffix );
			m_RankingUI = GetUIController<UIRanking>( "Anchor Center/Panel Ranking" + name_suffix );
			m_HowToUI = GetUIController<UIHowTo>( "Anchor Center/Panel HowTo" );
			m_PauseMenu = GetUIController<UIPauseMenu>( "Anchor Center/Panel Pause Menu" + name_suffix );
			m_GameOver = GetUIController<UIGameOver>( "Anchor Center/Panel GameOver" );
			m_RegisterRanking = GetUIController<UIRegisterRanking>( "Anchor Center/Panel Register Ranking" +name_suffix);
			m_FortuneTelling = GetUIController<UIFortuneTelling>( "Anchor Center/Panel FortuneTelling" + name_suffix );
			m_RecommendApp = GetUIController<UIRecommendApp>( "Anchor Center/Panel RecommendApp" );
			m_GooglePlus = GetUIController<UIGooglePlus>( "Anchor Center/Panel GooglePlus" );
			m_SNSMenu = GetUIController<UISNS>( "Anchor Center/Panel SNS" );
			m_PrivacyPolicy = GetUIController<UIPrivacyPolicy>( "Anchor Center/Panel PrivacyPolicy" );
			m_UnlockDialog = GetUIController<UIUnlockDialog>( "Anchor Center/UnlockDialog" );
			m_Loading = GetUIController<UILoading>( "Anchor Center/Loading" );
			// Waits frame by frame for getInterstitial so that the fortune-telling choice below
			// sees the fetched InterstitialState.
			while (InterstitialStateComp == false) {
				yield return null;
			}
			//ネットワークにつながっていない場合もおみくじを飛ばす.
			if( Native.IsConnectedNetwork() == false ){
				// Offline, the menu is entered directly and the saved play date is left untouched
				// because CheckOpenFortuneTelling is not called.
				App.State.Change(ApplicationManager.STATE.MENU);
				SetUICameraFortuneEnd( true );
			} else {
			//日付チェックおみくじ
			if (CheckOpenFortuneTelling( InterstitialState == INTERSTITIAL_STATE.ALWAYS )== false || InterstitialState == INTERSTITIAL_STATE.DISABLE) {
				// おみくじを飛ばす.
				App.State.Change( ApplicationManager.STATE.MENU );
				// Reached when CheckOpenFortuneTelling returns false or the status is DISABLE; the
				// check is evaluated first, so the play date is saved even for DISABLE.
				SetUICameraFortuneEnd( true );
			}
			else {
				// おみくじから開始.
				App.State.Change( ApplicationManager.STATE.FORTUNETELLING );
				// Reached for ALWAYS, and for DAY only when the saved play date falls on another
				// calendar day; the camera then clears to its background colour.
				SetUICameraFortuneEnd( false );
				}
			}
		}
	}

	/// <summary>
	/// true sets depth-only clearing so whatever earlier cameras drew stays visible beneath the UI;
	/// false clears to the camera's background colour, as used while fortune telling is the start
	/// screen.
	/// </summary>
	public void SetUICameraFortuneEnd( bool iState ) {
		if (iState == true) {
			UICamera.camera.clearFlags = CameraClearFlags.Depth;
		}
		else {
			UICamera.camera.clearFlags = CameraClearFlags.Color;
		}
	}
	/// <summary>
	/// OpneFortuneTellingCheck.
	/// </summary>
	/// <returns></returns>
	/// True: FortuneTelling
	private bool CheckOpenFortuneTelling( bool force ) {
		// Compares local year, month and day with the saved date, so e.g. a saved 23:59 and a now
		// of 00:01 the next day gives true; both branches store now and save, so the next call
		// compares against this one.
		DateTime now = DateTime.Now;
		//変更されている || forceがTrue
		if( force == true || (now.Year != SaveData.SystemSaveData.OldPlayDate.Year ||
		    now.Month != SaveData.SystemSaveData.OldPlayDate.Month ||
		    now.Day != SaveData.SystemSaveData.OldPlayDate.Day )){
			SaveData.SystemSaveData.OldPlayDate = now;
			SaveData.Save();
			return true;
		} else {
			SaveData.SystemSaveData.OldPlayDate = now;
			SaveData.Save();
			return false;
		}
	}

	/// <summary>
	/// 各種UIを取得する場合.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="name"></param>
	/// <returns></returns>
	private T GetUIController<T>( string name ) where T : UIController
	{

		// FindChild takes a slash-separated path relative to this object; a missing child, or a
		// child without a T component, yields null.
		Transform ret = transform.FindChild( name );
		if(ret == null) return null;

		GameObject go = ret.gameObject;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// メッセージデータの読み込み.
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	private MessageData LoadMessageData( string path )
	{
		// English is used for any language not listed; e.g. KOREAN loads "Message/Common_kr.msg"
		// from Resources.
		string subname = "_en";
		MessageData.LANGUAGE current = ApplicationManager.CurrentLanguage;
		switch( current )
		{
		case(MessageData.LANGUAGE.JAPAN):
			subname = "_ja";
			break;
		case(MessageData.LANGUAGE.CHINESE):
			subname = "_ch";
			break;
		case(MessageData.LANGUAGE.KOREAN):
			subname = "_kr";
			break;
		case(MessageData.LANGUAGE.TAIWAN):
			subname = "_tw";
			break;
		}

		// Resources.Load returns null when nothing matches, which GetCommonMessage and
		// GetGameMessage turn into a null string.
		return (MessageData)Resources.Load(path + subname + ".msg", typeof(MessageData));
	}

	/// <summary>
	/// ツイッターで呟く.
	/// </summary>
	/// <param name="message"></param>
	public void PostTwitter( string message, Action action = null )
	{
		string baseUrl = "https://twitter.com/intent/tweet?text={0}";
		// Uri.EscapeDataString percent-encodes the message, so spaces, "&" and non-ASCII text
		// survive as a single query value.
		string url = string.Format( baseUrl, Uri.EscapeDataString( message ));

		Application.OpenURL( url );
	}

	/// <summary>
	/// LINEで送る。
	/// </summary>
	/// <param name="message"></param>
	public void PostLine( string message, Action action = null )
	{
		string lineMessagePackage = "jp.naver.line.android";
		// The LINE URL is opened only when that package is reported installed; otherwise the call
		// does nothing.
		if( Native.checkInstallPackage( lineMessagePackage ) )
		{
			string baseUrl = "line://msg/text/{0}";
			string url = string.Format( baseUrl, Uri.EscapeDataString( message ));

			Native.OpenURL( url );
		}
	}
	
	/// <summary>
	/// google+で投稿する。
	/// </summary>
	/// <param name="message"></param>
	public void PostGooglePlus( string message )
	{
		Native.postGooglePlus(message);
	}

	/// <summary>
	/// 共通メッセージ取得(通常時はこれを使う)。
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public string GetCommonMessage( Message.Common_msg id )
	{
		// Null before Start has loaded the table, on a manager deactivated for the other
		// orientation, or when the resource was not found.
		if( m_CommonMessageData == null ) return null;

		return m_CommonMessageData.GetString( (int)id );
	}

	/// <summary>
	/// ゲーム中のメッセージ取得(ゲーム中のみ使う)。
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public string GetGameMessage( Message.Game_msg id )
	{
		// Same null rules as GetCommonMessage, using the game table.
		if( m_GameMessageData == null ) return null;

		return m_GameMessageData.GetString( (int)id );
	}

	#region フェードの処理
	/// <summary>
	/// フェードアウト状態かどうか.
	/// </summary>
	/// <returns></returns>
	public bool CheckFadeOut()
	{
		if( m_FadeUI == null ) return false;

		UIFilledSprite sprite = m_FadeUI.GetComponent<UIFilledSprite>();
		if( sprite == null ) return false;

		// Counts as faded out only at alpha exactly 1.0; any value mid-fade returns false.
		return sprite.alpha == 1.0f;
	}
	
	/// <summary>
	/// フェードアウトを行う.
	/// </summary>
	public void FadeOut( System.Action callback = null, float speed = 1.0f )
	{
		// The collider is enabled immediately rather than when the animation ends, so the fade
		// object catches input throughout the fade-out and afterwards.
		StartCoroutine( AnimationPlay( m_FadeUI, "FadeOut", callback, speed ));

		// コライダー有効化
		BoxCollider box = m_FadeUI.GetComponent<BoxCollider>();
		if( box != null )
		{
			box.enabled = true;
		}
	}

	/// <summary>
	/// フェードインを行う.
	/// </summary>
	public void FadeIn( System.Action callback = null, float speed = 1.0f )
	{
		// The collider is turned off at the start of the fade-in, so input passes through while
		// the overlay is still visible.
		StartCoroutine( AnimationPlay( m_FadeUI, "FadeIn", callback, speed ));

		// コライダー削除
		BoxCollider box = m_FadeUI.GetComponent<BoxCollider>();
		if( box != null )
		{
			box.enabled = false;
		}
	}

	/// <summary>
	/// オブジェクトにフェードイン
	/// </summary>
	/// <param name="alpha">A.</param>
	public void DispFade( float alpha )
	{
		// Sets alpha instantly without animation; e.g. UIGooglePlus passes 0.7 for a dim backdrop
		// and 0.0 to clear it.
		if( m_FadeUI == null ) return;

		AnimatedAlpha sprite = m_FadeUI.GetComponent<AnimatedAlpha>();
		if( sprite == null ) return;

		// コライダー切り替え
		BoxCollider box = m_FadeUI.GetComponent<BoxCollider>();
		if( box != null )
		{
			// Any alpha at or above float.Epsilon turns the collider on so the dimmed overlay
			// blocks input; exactly 0 turns it off.
			box.enabled = (alpha >= float.Epsilon);
		}

		sprite.alpha = alpha;
	}
	#endregion

	#region 演出の終了待ち用コールバック

	/// <summary>
	/// コールバック付きでアニメーションを待つ.
	/// </summary>
	/// <param name="ui_object"></param>
	/// <param name="animation_name"></param>
	/// <param name="callback"></param>
	/// <returns></returns>
	private IEnumerator AnimationPlay( GameObject ui_object, string animation_name, System.Action callback = null, float speed = 1.0f )
	{
		// With a null object the callback still runs, immediately inside StartCoroutine since
		// nothing yields first.
		if( ui_object != null )
		{
			ui_object.animation.Play( animation_name );
			// Speed applies to the named state after Play; e.g. speed 2.0 halves the fade's
			// duration.
			ui_object.animation[animation_name].speed = speed;

			// isPlaying covers every clip on the object, not only animation_name, so the callback
			// waits until all of them stop.
			while( ui_object.animation.isPlaying == true )
			{
				yield return null;
			}
		}

		// コールバック呼び出し
		if( callback != null )
		{
			callback();
		}
	}

	/// <summary>
	/// メッセージでアニメーションを待つ.
	/// </summary>
	/// <param name="ui_object"></param>
	/// <param name="animation_name"></param>
	/// <param name="method"></param>
	/// <returns></returns>
	private IEnumerator AnimationPlay( GameObject ui_object, string animation_name, GameObject callback_target, string method )
	{
		// Message-based variant: plays at normal speed and, once nothing is playing, invokes
		// method by name on callback_target via SendMessage.
		if( ui_object != null )
		{
			ui_object.animation.Play( animation_name );

			while( ui_object.animation.isPlaying == true )
			{
				yield return null;
			}
		}

		// コールバック呼び出し
		if( callback_target != null )
		{
			callback_target.SendMessage( method );
		}
	}
	
	
	/// <summary>
	/// リザルトを生成する.
	/// </summary>
	/// <param name="result"></param>
	public UIResultClear CreateResult( Result result, string rank, bool isHighScore = false, bool unlocked = false )
	{
		// Returns null without creating anything when "Anchor Center" is missing.
		Transform parent_transform = transform.FindChild( "Anchor Center" );
		if( parent_transform == null ) return null;

		// UIを複製
		GameObject panelResult = null;
		if( App.GameControl.LandscapeMode == true){
			panelResult = NGUITools.AddChild( parent_transform.gameObject, m_ResultClearUI_Prefab_Landscape);
		}else{
			panelResult = NGUITools.AddChild( parent_transform.gameObject, m_ResultClearUI_Prefab_Portrait);
		}

		Vector3 position = panelResult.transform.localPosition;
		// Keeps the prefab's X and Y but forces Z to 3.0.
		panelResult.transform.localPosition = new Vector3( position.x, position.y, 3.0f );
		
		// 念のため確認
		UIResultClear retGo = panelResult.GetComponent<UIResultClear>();
		if(retGo == null) return null;

		retGo.SetScoreAndRank( result, rank, isHighScore, unlocked );
		return retGo;
	}
	/// <summary>
	/// Game-over panel without a score: passes a null Result and an empty rank to SetScoreAndRank.
	/// </summary>
	public UIResultClear CreateOver()
	{
		Transform parent_transform = transform.FindChild( "Anchor Center" );
		if( parent_transform == null ) return null;

		// UIを複製
		GameObject panelResult = null;
		if( App.GameControl.LandscapeMode == true){
			panelResult = NGUITools.AddChild( parent_transform.gameObject, m_GameOverUI_Prefab_Landscape);
		}else{
			panelResult = NGUITools.AddChild( parent_transform.gameObject, m_GameOverUI_Prefab_Portrait);
		}
		
		Vector3 position = panelResult.transform.localPosition;
		panelResult.transform.localPosition = new Vector3( position.x, position.y, 3.0f );
		
		// 念のため確認
		UIResultClear retGo = panelResult.GetComponent<UIResultClear>();
		if(retGo == null) return null;
		
		retGo.SetScoreAndRank( null, string.Empty , false, false);
		return retGo;
	}

	/// <summary>
	/// Unlike the parameterless overload, this activates the new panel and sends it SetTimeup with
	/// result.timeUp before positioning, so result must not be null here.
	/// </summary>
	public UIResultClear CreateOver( Result result, string rank, bool isHighScore ){
		
		Transform parent_transform = transform.FindChild( "Anchor Center" );
		if( parent_transform == null ) return null;
		
		// UIを複製
		GameObject panelResult = null;
		if( App.GameControl.LandscapeMode == true){
			panelResult = NGUITools.AddChild( parent_transform.gameObject, m_GameOverUI_Prefab_Landscape);
		}else{
			panelResult = NGUITools.AddChild( parent_transform.gameObject, m_GameOverUI_Prefab_Portrait);
		}

		NGUITools.SetActive( panelResult, true );

		panelResult.SendMessage("SetTimeup", result.timeUp);
		
		Vector3 position = panelResult.transform.localPosition;
		panelResult.transform.localPosition = new Vector3( position.x, position.y, 3.0f );
		
		// 念のため確認
		UIResultClear retGo = panelResult.GetComponent<UIResultClear>();
		if(retGo == null) return null;
		
		retGo.SetScoreAndRank( result, rank, isHighScore, false);
		return retGo;
	}
	#endregion
	
	/// <summary>
	/// メニュー.
	/// </summary>
	/// <returns></returns>
	public UIMenu Menu { get { return m_MenuUI; } }
	
	/// <summary>
	/// ゲーム.
	/// </summary>
	/// <returns></returns>
	public UIController Game { get { return m_GameUI; } }
	
	/// <summary>
	/// ランキング.
	/// </summary>
	/// <returns></returns>
	public UIRanking Ranking { get { return m_RankingUI; } }
	
	/// <summary>
	/// 遊び方.
	/// </summary>
	/// <returns></returns>
	public UIHowTo HowTo { get { return m_HowToUI; } }
	
	// ポーズ.
	public UIPauseMenu PauseMenu { get { return m_PauseMenu; } }
	
	/// <summary>
	/// ゲームオーバー.
	/// </summary>
	/// <returns></returns>
	public UIGameOver GameOver { get { return m_GameOver; } }

	/// <summary>
	/// ランキング登録.
	/// </summary>
	public UIRegisterRanking RegisterRanking { get { return m_RegisterRanking; } }

	/// <summary>
	/// おみくじ UI.
	/// </summary>
	/// <value>The fortune telling.</value>
	public UIFortuneTelling FortuneTelling { get { return m_FortuneTelling; } }

	/// <summary>
	/// アプリオススメ.
	/// </summary>
	/// <value>The recommend app.</value>
	public UIRecommendApp RecommendApp { get { return m_RecommendApp; } }

	/// <summary>
	/// GooglePlus.
	/// </summary>
	/// <value>The google plus.</value>
	public UIGooglePlus GooglePlus { get { return m_GooglePlus; } }

	/// <summary>
	/// SNSメニュー.
	/// </summary>
	/// <value>The sns menu.</value>
	public UISNS SNSMenu { get { return m_SNSMenu; } }

	/// <summary>
	/// プライバシーポリシー.
	/// </summary>
	/// <value>The privacy policy.</value>
	public UIPrivacyPolicy PrivacyPolicy{ get { return m_PrivacyPolicy; } }

	/// <summary>
	/// アンロックダイアログ.
	/// </summary>
	public UIUnlockDialog UnlockDialog { get { return m_UnlockDialog; } }
	
	public UILoading Loading { get { return m_Loading; } }

	/// <summary>
	/// When no camera was assigned in the Inspector, the child named "Camera" is looked up on first
	/// access and cached; it stays null when neither exists.
	/// </summary>
	public GameObject UICamera { get {
			if( m_UICamera == null ){
				Transform trans = transform.FindChild( "Camera" );
				if( trans != null ){
					m_UICamera = trans.gameObject;
				}
			}
			return m_UICamera;
		}
	}

	public IEnumerator getInterstitial( string url ) {
		// Offline, completion is flagged at once and InterstitialState keeps its current value.
		if( Native.IsConnectedNetwork() == false ) {
			InterstitialStateComp = true;
			yield break;
		}
		WWW www = new WWW( url );
		// Yielding the WWW object suspends the coroutine until the request completes.
		yield return www;
		m_SendResponse = new JSONObject( www.text );
		// On a reported error the state is left as is; an error-free response whose status is
		// neither ALWAYS nor DAY, including a missing field, becomes DISABLE.
		if( www.error == null && m_SendResponse != null ) {
			JSONObject status = m_SendResponse.GetField("status");
			InterstitialStateName = ( status != null ) ? status.str : null;
			if( InterstitialStateName == "ALWAYS" ) {
				InterstitialState = INTERSTITIAL_STATE.ALWAYS;
			}
			else if( InterstitialStateName == "DAY" ) {
				InterstitialState = INTERSTITIAL_STATE.DAY;
			}
			else{
				InterstitialState = INTERSTITIAL_STATE.DISABLE;
			}
		}
		// Set whether or not the response was usable, which releases the wait loop in Start.
		InterstitialStateComp = true;
	}
}
