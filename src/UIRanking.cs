using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ランキング画面. Shows my high score and one UIRankingPanel row per entry.
/// </summary>
public class UIRanking : UIController
{
	[SerializeField]
	private UILabel m_HighScoreLabel;

	// 行の複製元と親.
	[SerializeField]
	private UIRankingPanel m_RowPrefab;
	[SerializeField]
	private Transform m_Rows;

	// 行の間隔.
	[SerializeField]
	private float m_RowHeight = 60.0f;

	protected override void OnEnter()
	{
		SetRankingData( new List<RankingData>(), string.Empty );
		StartCoroutine( CompleteFade() );
	}

	/// <summary>
	/// Tells the screen once it is open, a frame after the opening.
	/// </summary>
	private IEnumerator CompleteFade()
	{
		yield return null;
		SendMessage( "OnCompleteFade", SendMessageOptions.DontRequireReceiver );
	}

	void Update()
	{
		m_HighScoreLabel.text = App.GameControl.RankingHighScore;
	}

	/// <summary>
	/// 行を作り直す. The row whose name is my_name is marked as mine.
	/// </summary>
	public void SetRankingData( List<RankingData> rows, string my_name )
	{
		foreach( Transform old in m_Rows ) Destroy( old.gameObject );

		for( int i = 0; i < rows.Count; i++ )
		{
			GameObject row = NGUITools.AddChild( m_Rows.gameObject, m_RowPrefab.gameObject );
			row.transform.localPosition = new Vector3( 0.0f, -i * m_RowHeight, 0.0f );
			bool mine = !string.IsNullOrEmpty( my_name ) && rows[i].name == my_name;
			row.GetComponent<UIRankingPanel>().SetRankScore( rows[i].rank, rows[i].name, rows[i].score, SaveData.TRACK_RECORD.NONE, mine );
		}
	}

	void OnPushClose()
	{
		OnButtonPush( delegate() { App.State.Change( ApplicationManager.STATE.MENU ); } );
	}
}
