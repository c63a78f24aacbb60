namespace Runner.UI
{
	/// <summary>
	/// Viewの抽象クラス
	/// </summary>
	public abstract class View<MODEL> : View where MODEL : ViewModel
	{
		/// <summary>
		/// Viewをシーンに表示
		/// </summary>
		/// <param name="model">引数</param>
		protected abstract void ShowImpl(MODEL model);

		/// <summary>
		/// Viewを終了する
		/// </summary>
		protected abstract void DismissImpl();

		/// <summary>
		/// モデルにアクセスする
		/// </summary>
		public MODEL model
		{
			// Null when the stored model is not a MODEL.
			get { return m_model as MODEL; }
		}

		/// <summary>
		/// Viewをシーンに表示
		/// </summary>
		/// <param name="model">引数</param>
		public override void Show(ViewManager manager, ViewModel model)
		{
			// Both fields are set before ShowImpl, so ShowImpl may already call Invalidate.
			this.m_model	= model;
			this.m_manager	= manager;

			// ShowImpl receives null when the model is not a MODEL.
			ShowImpl(model as MODEL);
		}

		/// <summary>
		/// Viewを終了する
		/// </summary>
		public override void	Dismiss()
		{
			Dismiss( m_manager );
		}

		/// <summary>
		/// Viewを終了する
		/// </summary>
		public override void	Dismiss( ViewManager manager )
		{
			// DismissImpl runs whichever manager is passed in.
			DismissImpl();
		}

		/// <summary>
		/// 破棄を指示する
		/// </summary>
		protected void Invalidate()
		{
			// Only valid after Show; the manager also destroys this GameObject.
			m_manager.Dismiss( this );
		}
	}
} // namespace Runner.UI
