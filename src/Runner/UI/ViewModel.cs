namespace Runner.UI
{
	/// <summary>
	/// モデルの抽象クラス
	/// </summary>
	public class ViewModel
	{
		/// <summary>
		/// 更新時の要求と処理
		/// </summary>
		protected virtual void Update()
		{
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
}
