using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// セーブデータ. Kept in PlayerPrefs under keys that start with Property.SaveVersion().
/// </summary>
public static class SaveData
{
	// 戦績.
	public enum TRACK_RECORD
	{
		NONE = -1,
	}

	[Serializable]
	public class SystemData
	{
		public string UserName = string.Empty;
		public DateTime OldPlayDate = DateTime.MinValue;
		public int CurrentRankingPoint;
		public bool RegisterFlag;
	}

	private static SystemData m_SystemSaveData = null;

	public static SystemData SystemSaveData { get {
		if( m_SystemSaveData == null )
		{
			m_SystemSaveData = Read<SystemData>( "System" ) ?? new SystemData();
		}
		return m_SystemSaveData;
	}}

	// システムデータを保存.
	public static void Save()
	{
		Write( "System", SystemSaveData );
		PlayerPrefs.Save();
	}

	// ゲームのデータを保存.
	public static void Save( object data )
	{
		Write( data.GetType().Name, data );
		Save();
	}

	/// <summary>
	/// Loads the game's data, null when nothing is saved; the system data is read again with it.
	/// </summary>
	public static T Load<T>() where T : class
	{
		m_SystemSaveData = null;
		return Read<T>( typeof(T).Name );
	}

	private static void Write( string key, object data )
	{
		StringWriter writer = new StringWriter();
		new XmlSerializer( data.GetType() ).Serialize( writer, data );
		PlayerPrefs.SetString( Property.SaveVersion() + key, writer.ToString() );
	}

	private static T Read<T>( string key ) where T : class
	{
		string text = PlayerPrefs.GetString( Property.SaveVersion() + key, string.Empty );
		if( string.IsNullOrEmpty( text ) ) return null;
		return (T)new XmlSerializer( typeof(T) ).Deserialize( new StringReader( text ) );
	}
}
