namespace Runner.UI.ViewModels
{
	/// <summary>
	/// 表示用の書式
	/// </summary>
	public static class ViewModelHelper
	{
		/// <summary>
		/// Seconds as m:ss.ff, for example 75.5 gives "1:15.50".
		/// </summary>
		public static string FormatTime(float seconds)
		{
			int hundredths = (int)(seconds * 100);
			return string.Format("{0}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
		}
	}
}
