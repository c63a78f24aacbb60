/*
 * Fortune-telling panel: opening hides ads and pins the back-to-title button near the top-left
 * corner, while closing restores ads and switches the UI camera to depth-only clearing.
 */
using UnityEngine;

/// <summary>
/// おみくじUI.
/// </summary>
public class UIFortuneTelling : UIController 
{
	// 左上に表示するボタン
	[SerializeField]
	private UIButton m_ToTitleButton = null;

	[SerializeField]
	private UISprite m_BackgroundSprite;

	/// <summary>
	/// 開く.
	/// </summary>
	public override void Open()
	{
		float width = 800.0f;
		if( App.GameControl.LandscapeMode == true)
		{
			width = 480.0f;
		}

		base.Open();

		// 位置を調整しておく.
		float height = (Root.manualHeight / 2.0f) - 24.0f;
		float screen_aspect =  (float)Screen.width / (float)Screen.height;
		// X is minus half the base width scaled by the screen aspect, plus a 24-unit margin; e.g.
		// portrait width 800 at aspect 0.5625 gives -225 + 24 = -201.
		m_ToTitleButton.transform.localPosition = new Vector3(-(width * screen_aspect) / 2.0f + 24.0f, height, m_ToTitleButton.transform.localPosition.z);

		// 広告を削除しておく.
		Native.enableAds(false);
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public override void Close() 
	{
		base.Close();

		//バナー表示
		Native.enableAds(true);

		App.UI.SetUICameraFortuneEnd(true);
	}

	/// <summary>
	/// タイトルへボタンが押された.
	/// </summary>
	void OnPushClose()
	{
		App.State.Change(ApplicationManager.STATE.MENU);
	}
}
