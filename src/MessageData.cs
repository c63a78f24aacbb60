using UnityEngine;

/// <summary>
/// メッセージデータ. One string per message key, in the key's enum order.
/// </summary>
public class MessageData : DataClassBase
{
	public enum LANGUAGE
	{
		JAPAN = 0,
		ENGLISH,
		CHINESE,
		KOREAN,
		TAIWAN,
	}

	[SerializeField]
	private string[] m_Strings = new string[0];

	/// <summary>
	/// An id past the table gives the empty string.
	/// </summary>
	public string GetString( int id )
	{
		if( id < 0 || id >= m_Strings.Length ) return string.Empty;
		return m_Strings[id];
	}
}
