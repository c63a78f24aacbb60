using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// オンラインランキング. Boards are the stages' ranking ids.
/// </summary>
public class RankingController : MonoBehaviour
{
	// 送信しないスコア.
	public const int ERROR_SCORE = 0;

	// 読み込み中.
	public static bool loadingFlag = false;

	private bool m_IsSendSuccess = false;

	public bool IsSendSuccess { get { return m_IsSendSuccess; } }

	/// <summary>
	/// ランキング取得. The rows go to the ranking screen when the server answers.
	/// </summary>
	public void getData( int mode )
	{
		StartCoroutine( Load( mode ) );
	}

	/// <summary>
	/// スコア送信. Sends the user name and the prepared ranking point to the board.
	/// </summary>
	public void sendData( int mode )
	{
		StartCoroutine( Send( mode ) );
	}

	private string Url( string path, int mode )
	{
		return Property.ApiUrl + "ranking/" + path + "?app=" + Property.BundleIdentifier + "&board=" + mode;
	}

	private IEnumerator Load( int mode )
	{
		loadingFlag = true;
		WWW www = new WWW( Url( "list", mode ) );
		yield return www;
		loadingFlag = false;

		List<RankingData> rows = new List<RankingData>();
		Dictionary<string, object> response = www.error == null ? MiniJSON.Json.Deserialize( www.text ) as Dictionary<string, object> : null;
		if( response != null && response.ContainsKey( "ranking" ) )
		{
			foreach( object row in (List<object>)response["ranking"] )
			{
				Dictionary<string, object> entry = (Dictionary<string, object>)row;
				RankingData data = new RankingData();
				data.rank = rows.Count + 1;
				data.name = (string)entry["name"];
				data.score = App.GameControl.DecordRankingRecieveData( System.Convert.ToInt32( entry["score"] ) );
				rows.Add( data );
			}
		}
		if( App.UI != null && App.UI.Ranking != null ) App.UI.Ranking.SetRankingData( rows, SaveData.SystemSaveData.UserName );
	}

	private IEnumerator Send( int mode )
	{
		m_IsSendSuccess = false;
		WWWForm form = new WWWForm();
		form.AddField( "name", SaveData.SystemSaveData.UserName );
		form.AddField( "score", SaveData.SystemSaveData.CurrentRankingPoint );
		WWW www = new WWW( Url( "send", mode ), form );
		yield return www;
		m_IsSendSuccess = ( www.error == null );
	}
}
