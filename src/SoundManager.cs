using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンド管理. Clips are read from Resources/Sound by key.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum SOUND_KIND
	{
		BGM_00 = 0,
		BGM_01,
		NUM,
	}

	private AudioSource[] m_BGM = new AudioSource[(int)SOUND_KIND.NUM];
	private Dictionary<int, AudioSource> m_SE = new Dictionary<int, AudioSource>();
	private int m_NextHandle = 1;

	private AudioClip LoadClip( string key )
	{
		return Resources.Load( "Sound/" + key, typeof(AudioClip) ) as AudioClip;
	}

	/// <summary>
	/// BGM再生. A BGM already playing on the same kind is replaced.
	/// </summary>
	public void PlayBGM( string key, float volume, SOUND_KIND kind )
	{
		AudioSource source = m_BGM[(int)kind];
		if( source == null )
		{
			source = gameObject.AddComponent<AudioSource>();
			m_BGM[(int)kind] = source;
		}
		source.Stop();
		source.clip = LoadClip( key );
		source.volume = volume;
		source.loop = true;
		source.Play();
	}

	/// <summary>
	/// BGM停止. The key is not needed, the kind tells the source.
	/// </summary>
	public void StopBGM( string key, float volume, SOUND_KIND kind )
	{
		AudioSource source = m_BGM[(int)kind];
		if( source != null ) source.Stop();
	}

	/// <summary>
	/// SE再生. Returns the handle that StopSE takes.
	/// </summary>
	public int PlaySE( string key, int priority = -1, float delay = 0, bool loop = false )
	{
		// 終わったSEを片付ける
		foreach( int done in new List<int>( m_SE.Keys ) )
		{
			if( !m_SE[done].isPlaying )
			{
				Destroy( m_SE[done] );
				m_SE.Remove( done );
			}
		}

		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = LoadClip( key );
		source.loop = loop;
		source.Play();

		int handle = m_NextHandle++;
		m_SE[handle] = source;
		return handle;
	}

	public void StopSE( int handle, float fade )
	{
		AudioSource source;
		if( m_SE.TryGetValue( handle, out source ) )
		{
			source.Stop();
			m_SE.Remove( handle );
			Destroy( source );
		}
	}

	public void StopSE( string key, float fade )
	{
		foreach( KeyValuePair<int, AudioSource> se in new List<KeyValuePair<int, AudioSource>>( m_SE ) )
		{
			if( se.Value.clip != null && se.Value.clip.name == key ) StopSE( se.Key, 0 );
		}
	}

	/// <summary>
	/// 再生中かどうか.
	/// </summary>
	public bool CheckPlay( string key )
	{
		foreach( AudioSource source in GetComponents<AudioSource>() )
		{
			if( source.isPlaying && source.clip != null && source.clip.name == key ) return true;
		}
		return false;
	}
}
