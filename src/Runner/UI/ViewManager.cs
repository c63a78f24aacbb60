/*
 * Singleton that places views under a center transform and loads the game message table for the
 * current language. Show runs the view's own Show first, then parents it under m_center with
 * zeroed local position and rotation and unit scale. Dismiss runs the view's Dismiss and then
 * hands its GameObject to DestroyAfter with no delay. GetMsg reads the table loaded in Awake, so
 * it depends on Awake having run.
 */
namespace Runner.UI
{
	using UnityEngine;
	using System;

	/// <summary>
	/// View制御を行うマネージャ
	/// </summary>
	public class ViewManager : SingletonBehaviour<ViewManager>
	{
		[SerializeField]
		Transform	m_center;

		MessageData	m_gameMessageData;	// Message/Game スプレッドデータ

		Camera m_camera;
		public Camera camera { get { return m_camera; } }

		/// <summary>
		/// 初期化
		/// </summary>
		void Awake() 
		{
			// Delete original AudioListener ( because overlap )
			AudioListener thisAudioListener = GetComponentInChildren<AudioListener>();
			UnityEngine.Object[] audioListeners = FindObjectsOfType( typeof( AudioListener ) );
			foreach( UnityEngine.Object a in audioListeners )
			{
				if (a != thisAudioListener)
				{
					Destroy( thisAudioListener );
				}
			}
			m_camera = GetComponentInChildren<Camera>();

			m_gameMessageData = LoadMessageData( "Message/Game" );
		}

		/// <summary>
		/// メッセージデータを読み込む
		/// </summary>
		/// <param name="path"></param>
		private static MessageData LoadMessageData( string path )
		{
			// Languages other than the four listed fall back to English; Japanese, for example,
			// loads Message/Game_ja.msg.
			string language = "_en";

			switch( ApplicationManager.CurrentLanguage )
			{
				case MessageData.LANGUAGE.JAPAN:	language = "_ja";	break;
				case MessageData.LANGUAGE.CHINESE:	language = "_ch";	break;
				case MessageData.LANGUAGE.KOREAN:	language = "_kr";	break;
				case MessageData.LANGUAGE.TAIWAN:	language = "_tw";	break;
			}
			return (MessageData)Resources.Load( path + language + ".msg", typeof( MessageData ) );
		}

		/// <summary>
		/// ビューを表示
		/// </summary>
		/// <param name="view"></param>
		public void Show(View view)
		{
			this.Show(view, null);
		}

		/// <summary>
		/// ビューを表示
		/// </summary>
		/// <param name="view"></param>
		public T	Show<T>( string name, ViewModel model ) where T : View
		{
			// Loads the prefab at UI/ plus name as type T and instantiates it; that same copy is
			// shown and returned.
			var view = Instantiate(Resources.Load("UI/" + name, typeof(T)) ) as T;

			this.Show(view, model);

			return view;
		}

		/// <summary>
		/// ビューを表示
		/// </summary>
		/// <param name="view"></param>
		public void Show(View view, ViewModel model)
		{
			view.Show(this, model);
			view.transform.parent        = m_center;
			view.transform.localPosition = Vector3.zero;
			view.transform.localRotation = Quaternion.identity;
			view.transform.localScale    = Vector3.one;
		}

		/// <summary>
		/// ビューを非表示
		/// </summary>
		/// <param name="view"></param>
		public void Dismiss(View view)
		{
			view.Dismiss( this );

			this.DestroyAfter( view.gameObject, 0.0f );
		}


		/// <summary>
		/// メッセージを取得する
		/// </summary>
		/// <param name="key">取得対象のキー</param>
		/// <returns></returns>
		public string GetMsg( Message.Game_msg key )
		{
			// The enum value is cast to its integer and used as the lookup key.
			return m_gameMessageData.GetString( (int)key );
		}

	}
} // namespace Runner.UI
