using UnityEngine;

/// <summary>
/// A value type, so copies taken from a list are independent and edits to them do not write back.
/// </summary>
public struct RankingData
{
	//順位
	public int rank;
	//ユーザーネーム
	public string name;
	//スコア
	public string score;
	/// <summary>
	/// Score is held as a string, so sorting by it compares text rather than numbers.
	/// </summary>
	public string track_record;
};
