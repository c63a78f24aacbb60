namespace Runner.UI.ViewModels
{
	/// <summary>
	/// 値を持たないモデル
	/// </summary>
	public class NullViewModel : ViewModel
	{
	}
}
