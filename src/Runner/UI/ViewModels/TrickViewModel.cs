/*
 * Carries one trick level, which only its constructor sets.
 */
namespace Runner.UI.ViewModels
{
	/// <summary>
	/// トリック表示のモデル
	/// </summary>
	public class TrickViewModel : ViewModel
	{
		public TrickViewModel(int level)
		{
			this.level = level;
		}

		public int level { get; private set; }
	}
}
