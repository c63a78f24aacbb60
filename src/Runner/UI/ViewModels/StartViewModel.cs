/*
 * Holds the three texts of the start screen; only the constructor sets them, and the private
 * setters keep other code from changing them.
 */
namespace Runner.UI.ViewModels
{
	/// <summary>
	/// 開始画面のモデル
	/// </summary>
	public class StartViewModel : ViewModel
	{
		public StartViewModel(string header, string description, string hint)
		{
			this.header = header;
			this.description = description;
			this.hint = hint;
		}

		public string header { get; private set; }
		public string description { get; private set; }
		public string hint { get; private set; }
	}
}
