using UnityEngine;

/// <summary>
/// ゲーム制御の基底. The app framework talks to the game through the messages below; the game
/// overrides the hooks it needs.
/// </summary>
public class GameControllerBase : MonoBehaviour
{
	public static GameControllerBase BaseInstance = null;

	// 横画面かどうか.
	[SerializeField]
	private bool m_LandscapeMode = false;

	// 広告が上にあるか.
	[SerializeField]
	private bool m_AddisUp = false;

	// メニューのBGM.
	[SerializeField]
	private string m_MenuBGM_Key = "MENU_BGM";

	// シェアメッセージ.
	protected string m_TwitterMessage = string.Empty;
	protected string m_LineMessage = string.Empty;
	protected string m_GooglePlusMessage = string.Empty;

	// ランキング画面に出す自分のハイスコア.
	public string RankingHighScore = string.Empty;

	public bool LandscapeMode { get { return m_LandscapeMode; } }
	public bool AddisUp { get { return m_AddisUp; } }
	public string MenuBGM_Key { get { return m_MenuBGM_Key; } }
	public string TwitterMessage { get { return m_TwitterMessage; } }
	public string LineMessage { get { return m_LineMessage; } }
	public string GooglePlusMessage { get { return m_GooglePlusMessage; } }

	/// <summary>
	/// サーバーへ渡すマーケット名.
	/// </summary>
	public static string MarketName()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer ) return "apple";
		return "google";
	}

	/// <summary>
	/// ランキング送信データ作成. The encode hook gives the point that RankingController sends.
	/// </summary>
	protected virtual void OnRequestCreateRankingSendData()
	{
		SaveData.SystemSaveData.CurrentRankingPoint = OnRequestEncordRankingSendData();
	}

	// 次のステージ.
	protected virtual void OnRequestNextStageFadeStart() { }
	protected virtual void OnCompleteNextStageFadeOut() { }
	protected virtual void OnCompleteNextStageFadeIn() { }

	protected virtual void OnCompleteStageSelectFadeOut() { }
	protected virtual void OnRequestCreateTwitterMessage() { }
	protected virtual void OnRequestCreateResultTwitterMessage() { }
	protected virtual void OnRequestCreateLineMessage() { }
	protected virtual void OnRequestCreateResultLineMessage() { }
	protected virtual void OnRequestCreateGooglePlusMessage() { }
	protected virtual void OnRequestCreateResultGooglePlusMessage() { }
	protected virtual void OnRequestCreateFacebookInfo() { }
	protected virtual void OnRequestCreateResultFacebookInfo() { }
	protected virtual void OnCompleteGameStartFadeOut() { }
	protected virtual void OnCompleteGameStartFadeIn() { }
	protected virtual void OnRequestRetryFadeStart() { }
	protected virtual void OnCompleteRetryFadeOut() { }
	protected virtual void OnRequestTitleFadeStart() { }
	protected virtual void OnCompleteTitleFadeOut() { }
	protected virtual void OnRequestClosePauseMenu() { }
	protected virtual int OnRequestEncordRankingSendData() { return RankingController.ERROR_SCORE; }
	protected virtual string OnRequestDecordRankingRecieveData( int data ) { return data.ToString(); }
	protected virtual void OnRequestCreateMyHighScore() { }

	/// <summary>
	/// 受信したスコアを表示用に変換.
	/// </summary>
	public string DecordRankingRecieveData( int data )
	{
		return OnRequestDecordRankingRecieveData( data );
	}
}
