namespace Runner.UI
{
	using UnityEngine;

	/// <summary>
	/// Viewの抽象クラス
	/// </summary>
	public abstract class View : MonoBehaviour
	{
		protected ViewModel	m_model;
		protected ViewManager	m_manager	= null;


		/// <summary>
		/// Viewをシーンに表示
		/// </summary>
		/// <param name="model">引数</param>
		public abstract void Show(ViewManager manager, ViewModel model);

		/// <summary>
		/// Viewを終了する
		/// </summary>
		public abstract void	Dismiss( ViewManager manager );

		/// <summary>
		/// Viewを終了する
		/// </summary>
		public abstract void Dismiss();

		/// <summary>
		/// モデルにアクセスする
		/// </summary>
		public ViewModel model
		{
			get { return m_model; }
		}


		/// <summary>
		/// Tweenを有効化
		/// </summary>
		/// <param name="index"></param>
		public void	PlayTween( int index )
		{
			PlayTween( index, transform );
		}

		/// <summary>
		/// Tweenを有効化
		/// </summary>
		/// <param name="index"></param>
		public static void PlayTween( int index, Component c )
		{
			// Only active objects are searched, including c itself; tweens in other groups are
			// left alone.
			foreach( UITweener tween in c.GetComponentsInChildren<UITweener>() )
			{
				if (tween.tweenGroup == index)
				{
					// Plays forward and then resets every matching tween in the group.
					tween.Play( true );
					tween.Reset();
				}
			}
		}


		/// <summary>
		/// メッセージを取得する
		/// </summary>
		/// <param name="key">取得対象のキー</param>
		/// <returns></returns>
		protected string GetMsg( Message.Game_msg key )
		{
			// Needs a ViewManager instance to exist.
			return SingletonBehaviour<ViewManager>.GetInstance().GetMsg(key);
		}
	}
} // namespace Runner.UI
