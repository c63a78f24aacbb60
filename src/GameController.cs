/*
 * Drives the game scene as a singleton MonoBehaviour. It keeps game status in static fields, runs
 * a four-state machine (wait, init, pause, result), and answers the base class's fade, pause,
 * sharing and ranking callbacks. Start loads the save before registering states and entering WAIT.
 * Game_State_Result writes Score and StageName, which the share-message builders here read back.
 * Pausing is split in two: ApplyPause freezes time and enters PAUSE, and OnRequestClosePauseMenu
 * restores time, returns to PrevState and runs the stored resume callback once.
 */
using UnityEngine;
using Runner.Models;

public class GameController : GameControllerBase
{
	// インスタンス.
	public static GameController Instance;

	// ポーズ判定.
	public static bool Pause = false;
	
	// ランキング表示判定
	public static bool RankingFlag = false;
	
	// ゲーム回数
	public static int GameCount=0;
	
	// 直近のスコア
	public static int Score;
	/// <summary>
	/// Set from the localized stage name in Game_State_Result and used in result share messages.
	/// GameClear resets it to empty.
	/// </summary>
	public static string StageName = string.Empty;
	
	// ゲームオーバーフラグ
	public static bool GameOverFlag;
	
	// ゲーム開始フラグ
	public static bool GameStartFlag = false;

	// 再開時のコールバック
	private System.Action m_OnResume = null;
	
	// ステート
    public enum STATE{
        WAIT = 0,
        INIT,
        PAUSE,
		RESULT,
		NUM,
    }

	// 過去の状態
	public static STATE PrevState = STATE.NUM;
    
	// ステートマネージャのインスタンス
	private StateManager<STATE, GameController> m_StateManager = new StateManager<STATE, GameController>();

	/// <summary>
	/// ゲーム内のステートを切り替えます.
	/// </summary>
	/// <param name="state"></param>
	public void ChangeState (STATE state)
	{
		this.m_StateManager.Change (state);
	}

	public STATE GetCurrentStateNo()
	{
		return this.m_StateManager.CurrentStateNo;
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	private void Awake ()
	{
		// インスタンス設定.
		Instance = this;
		// Both static handles are set in Awake, so other objects can use them from their own Start
		// onward.
		GameControllerBase.BaseInstance = this;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// Loading first means the states entered below see stored data rather than defaults.
		CustomSaveData.Load();

		// ステートを追加.
		this.m_StateManager.AddState (STATE.WAIT, typeof(Game_State_Wait), this);
		this.m_StateManager.AddState (STATE.INIT, typeof(Game_State_Init), this);
		this.m_StateManager.AddState (STATE.PAUSE, typeof(Game_State_Pause), this);
		this.m_StateManager.AddState (STATE.RESULT, typeof(Game_State_Result), this);
		
		// ゲームシーンにおけるステートを初期化
		this.m_StateManager.Change (STATE.WAIT);
	}
	
	/// <summary>
	/// ゲームを開始させます.
	/// </summary>
	private void StartGame ()
	{
		// The stage select scene is loaded additively, on top of this scene rather than replacing
		// it.
		Application.LoadLevelAdditive ("StageSelect");
	}

	/// <summary>
	/// ゲームをリトライさせます.
	/// </summary>
	private void RetryGame ()
	{	
		Runner.InGame.BlockedStages.StageSelectScene.GetInstance().Retry();
	}

	/// <summary>
	/// ゲームクリアの処理
	/// </summary>
	public void GameClear()
	{
		// Clearing resets the static run results, so a later share or result screen does not reuse
		// the previous run.
		Score = 0;
		StageName = string.Empty;
		PrevState = STATE.NUM;
		GameOverFlag = false;
		this.ChangeState(STATE.WAIT);
		Runner.InGame.BlockedStages.StageRunner.GetInstance().Invalidate();
		Runner.InGame.BlockedStages.StageSelectScene.GetInstance().Invalidate();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause == false) {
			// Runs on resume only. With GameCount 3 and RankingFlag false, the views sent are
			// "/G/3" and "/R/False".
			Native.TrackPageView("/G/" + GameCount);
			Native.TrackPageView("/R/" + RankingFlag);
		}
	}
	
	private void OnApplicationQuit() {
		Native.ProcessKillCommit();
	}
	
	// ポーズ.
	// 一時停止.
	public static void SetPause(bool pause) {
		// Without a live controller the call is ignored and Pause keeps its value.
		if (Instance != null) {
			Pause = pause;
		}
	}

	// ポーズ判定.
	public static bool CheckPause() {
		return Pause;
	}

	// SNSリンクデータ作成.
	public void SetFaceBookData() {
		Facebook.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
		Facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	public void ApplyPause(System.Action onResume)
	{
		// Only one resume callback is held, so a second ApplyPause before the menu closes replaces
		// it.
		this.m_OnResume = onResume;

		/// ポーズ前の状態を保存しておく
		GameController.STATE current = Instance.GetCurrentStateNo();
		
		/// クリック
		App.Sound.PlaySE ("OK");
		
		/// 時間を止める
		Time.timeScale = 0; 
		
		/// ポーズメニューを開く
		App.UI.PauseMenu.Open ();
		
		// Pause is set and PrevState recorded before entering PAUSE, so OnRequestClosePauseMenu
		// can return to the state that was active, for example RESULT.
		Pause = true;
        PrevState = current;
        GameController.Instance.ChangeState(STATE.PAUSE);
	}


	/// <summary>
	/// ステージ選択シーンのフェードアウト完了時イベントハンドラ
	/// </summary>
	protected override void OnCompleteStageSelectFadeOut()
	{
		// 取り急ぎ、ボリューム 1 で停止.
		App.Sound.StopBGM ("", 1, SoundManager.SOUND_KIND.BGM_00);

		// When a runner instance exists, the current stage select is aborted and the run state
		// cleared before the scene is loaded again.
		if (Runner.InGame.BlockedStages.StageRunner.GetInstance() != null) {
			Runner.InGame.BlockedStages.StageSelectScene.GetInstance().Abort();
			this.GameClear();
		}
		
		// ゲーム開始
		this.StartGame ();
	}

	// シェアメッセージ作成(Twitter).
	protected override void OnRequestCreateTwitterMessage() {
		// Share texts are built from localized pieces joined with the LINE_FEED message. The
		// result variants also insert StageName and Score, so a Score of 120 appears as "120".
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	
	// リザルトシェアメッセージ作成(Twitter).
	protected override void OnRequestCreateResultTwitterMessage() {
		m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ GameController.StageName
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ GameController.Score
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	
	// シェアメッセージ作成(LINE).
	protected override void OnRequestCreateLineMessage() {
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// リザルトシェアメッセージ作成(LINE).
	protected override void OnRequestCreateResultLineMessage() {
		m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ GameController.StageName
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ GameController.Score
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// シェアメッセージ作成(GooglePlus).
	protected override void OnRequestCreateGooglePlusMessage() {
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG)
			+ GameController.StageName
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ GameController.Score
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// リザルトシェアメッセージ作成(GooglePlus).
	protected override void OnRequestCreateResultGooglePlusMessage() {
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ GameController.StageName
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ GameController.Score
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG)
			+ App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED)
			+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// SNSリンクデータ作成(FaceBook).
	protected override void OnRequestCreateFacebookInfo() {
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
	}
	
	// SNSリザルトリンクデータ作成(FaceBook).
	protected override void OnRequestCreateResultFacebookInfo() {
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG)
			+ GameController.StageName
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG)
			+ GameController.Score
			+ App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG);
	}

	/// <summary>
	/// ゲームリスタートのフェードアウト終了時イベント
	/// </summary>
	protected override void OnCompleteGameStartFadeOut()
	{
		// The state moves to INIT before the stage select scene is requested.
		this.m_StateManager.Change(STATE.INIT);
		this.StartGame ();
	}
	
	/// <summary>
	/// ゲームリスタートのフェードイン終了時イベント
	/// </summary>
	protected override void OnCompleteGameStartFadeIn()
	{
		// GameStartFlag is raised once the start fade-in completes. GameClear leaves it unchanged.
		GameController.GameStartFlag = true;
	}
	
	/// <summary>
	/// リトライのフェードアウト開始時イベント
	/// </summary>
	protected override void OnRequestRetryFadeStart()
	{
		// ゲーム時間を進める
		Time.timeScale = 1;
		
		// 取り急ぎ、ボリューム 1 で停止.
		App.Sound.StopBGM ("", 1, SoundManager.SOUND_KIND.BGM_00);
		
		Runner.InGame.BlockedStages.StageSelectScene.GetInstance().Abort();
	}
	
	/// <summary>
	/// リトライのフェードアウト終了時イベント
	/// </summary>
	protected override void OnCompleteRetryFadeOut()
	{
		// ゲーム時間を通常に戻す
		Time.timeScale = 1;
		PrevState = STATE.NUM;
		GameController.SetPause (false);
		Runner.InGame.BlockedStages.StageRunner.GetInstance().Invalidate();

		/// リトライ時の処理
		this.ChangeState(STATE.INIT);
		this.RetryGame ();
	}

	/// <summary>
	/// タイトルフェードアウト開始時イベント
	/// </summary>
	protected override void OnRequestTitleFadeStart()
	{
		// ゲーム時間を通常に戻す
		Time.timeScale = 1;
		
		// 取り急ぎ、ボリューム 1 で停止.
		App.Sound.StopBGM ("", 1, SoundManager.SOUND_KIND.BGM_00);
	}
	
	/// <summary>
	/// タイトルフェードアウト終了時イベント
	/// </summary>
	protected override void OnCompleteTitleFadeOut()
	{
		// Ads are re-enabled on return to the title. The run is cleared only if a runner still
		// exists, but the state always ends in WAIT.
		Native.enableAds(true);
		PrevState = STATE.NUM;
		GameController.SetPause (false);
		if (Runner.InGame.BlockedStages.StageRunner.GetInstance() != null) {
			Runner.InGame.BlockedStages.StageSelectScene.GetInstance().Abort();
			this.GameClear();
		}
		this.ChangeState(STATE.WAIT);
	}

	/// <summary>
	/// ポーズメニュー終了時処理
	/// </summary>
	protected override void OnRequestClosePauseMenu()
	{

		/// ゲーム時間を通常に戻す
		Time.timeScale = 1.0f;
		
		
		// 各ステートを通常状態へ移す
		this.ChangeState(GameController.PrevState);

		// The callback is cleared after one call, so a later close without a new ApplyPause runs
		// nothing.
		if (this.m_OnResume != null)
		{
			this.m_OnResume();
			this.m_OnResume = null;
		}
	}

	// 送信するデータを取得する
	protected override int OnRequestEncordRankingSendData() 
	{
		// The value sent is the stage's localHighScore. Game_State_Result resets it to 0 after a
		// successful send, so it stays 0 until the next cleared run with a positive score.
		return CustomSaveData.save_field.localHighScore[Result.lastResult.stage.rankingId];
	}
	
	// データから表示用文字列を変換する
	protected override string OnRequestDecordRankingRecieveData(int data) 
	{
		// Received values are shown as the number followed by the UNIT message.
		return data + App.UI.GetGameMessage(Message.Game_msg.UNIT);
	}
	
	// セーブデータから表示用文字列を変換する
	protected override void OnRequestCreateMyHighScore() 
	{
		// This override always shows stage 0. The overload below takes the stage index, which must
		// be 0 to STAGE_MAX - 1.
		RankingHighScore = CustomSaveData.save_field.highScore[0] + App.UI.GetGameMessage(Message.Game_msg.UNIT);
	}
	
	// セーブデータから表示用文字列を変換する
	public void OnRequestCreateMyHighScore(int stage) 
	{
		RankingHighScore = CustomSaveData.save_field.highScore[stage] + App.UI.GetGameMessage(Message.Game_msg.UNIT);
	}
}
