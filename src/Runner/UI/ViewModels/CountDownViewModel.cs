namespace Runner.UI.ViewModels
{
	using System;
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// 再開前のカウントダウン. It counts on real time, since time is stopped while it runs.
	/// </summary>
	public class CountDownViewModel : ViewModel
	{
		int m_count = 3;

		public string countValue
		{
			get { return m_count.ToString(); }
		}

		/// <summary>
		/// 3, 2, 1 a second each, then onComplete.
		/// </summary>
		public IEnumerator StartCount(Action onComplete)
		{
			for (m_count = 3; m_count > 0; m_count--)
			{
				float until = Time.realtimeSinceStartup + 1.0f;
				while (Time.realtimeSinceStartup < until)
				{
					yield return null;
				}
			}
			onComplete();
		}
	}
}
