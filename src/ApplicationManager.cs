using UnityEngine;

/// <summary>
/// アプリ全体の管理. Lives on "Common" with the SoundManager and RankingController; the
/// GameController sits on its own object below, since the states send it messages.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
	public enum STATE
	{
		FORTUNETELLING = 0,
		MENU,
		GAME,
		RANKING,
		NUM,
	}

	private StateManager<STATE, ApplicationManager> m_StateManager = new StateManager<STATE, ApplicationManager>();
	private UIManager m_UI = null;

	void Awake()
	{
		m_StateManager.AddState( STATE.FORTUNETELLING, typeof(AppStateFortuneTelling), this );
		m_StateManager.AddState( STATE.MENU, typeof(AppStateMenu), this );
		m_StateManager.AddState( STATE.GAME, typeof(AppStateGame), this );
		m_StateManager.AddState( STATE.RANKING, typeof(AppStateRanking), this );
	}

	public StateManager<STATE, ApplicationManager> State { get { return m_StateManager; } }

	/// <summary>
	/// The UIManager copy of the current orientation, found once.
	/// </summary>
	public UIManager UI { get {
		if( m_UI == null )
		{
			string post_name = GameControl.LandscapeMode ? " Landscape" : " Portrait";
			foreach( UIManager ui in GetComponentsInChildren<UIManager>( true ) )
			{
				if( ui.name.EndsWith( post_name ) ) m_UI = ui;
			}
		}
		return m_UI;
	}}

	public GameController GameControl { get { return GetComponentInChildren<GameController>(); } }

	public SoundManager Sound { get { return GetComponent<SoundManager>(); } }

	public RankingController Ranking { get { return GetComponent<RankingController>(); } }

	/// <summary>
	/// 端末の言語. Languages without their own messages read English.
	/// </summary>
	public static MessageData.LANGUAGE CurrentLanguage { get {
		switch( Application.systemLanguage )
		{
		case SystemLanguage.Japanese: return MessageData.LANGUAGE.JAPAN;
		case SystemLanguage.Chinese: return MessageData.LANGUAGE.CHINESE;
		case SystemLanguage.Korean: return MessageData.LANGUAGE.KOREAN;
		default: return MessageData.LANGUAGE.ENGLISH;
		}
	}}

	/// <summary>
	/// サーバーへ渡す言語.
	/// </summary>
	public static string CurrentLangQuery { get {
		switch( CurrentLanguage )
		{
		case MessageData.LANGUAGE.JAPAN: return "ja";
		case MessageData.LANGUAGE.CHINESE: return "ch";
		case MessageData.LANGUAGE.KOREAN: return "kr";
		case MessageData.LANGUAGE.TAIWAN: return "tw";
		default: return "en";
		}
	}}
}
