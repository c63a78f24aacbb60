namespace Runner.UI.ViewModels
{
	/// <summary>
	/// ゴール画面のモデル
	/// </summary>
	public class GoalViewModel : ViewModel
	{
	}
}
