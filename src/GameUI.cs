/*
 * Game screen panel built on EX2D_GUIController. Its open, close and animation overrides only
 * defer to the base, and it adds pause and result buttons that forward to GameController.
 */
using UnityEngine;

/// ゲーム画面.
public class GameUI : EX2D_GUIController
{
    /// 初期化.
    public override void Initialize()
    {
    }

    /**
     *
     * @brief
     * Headerなどが表示される時に呼び出される
     * @param[in] animationName : 演出に使用するアニメーションステートの名前
     */
    public override void Open(string animationName)
    {
        base.Open(animationName);
    }

    /**
     *
     * @brief
     * Headerなどが非表示になる時に呼び出される
     * @param[in] animationName : 演出に使用するアニメーションステートの名前
     */
    public override void Close(string animationName)
    {
        base.Close(animationName);
    }

    /**
     *
     * @brief
     * GOIが動的になる時に呼び出される
     * @param[in] animationName : 演出に使用するアニメーションステートの名前
     */
    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);
    }

    /**
     *
     * @brief
     * GOIが非動的になる時に呼び出される
     * @param[in] animationName : 演出に使用するアニメーションステートの名前
     */
    protected override void PlayCloseAnimation(string animationName)
    {
        base.PlayCloseAnimation(animationName);
    }

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnClosed()
    {
        base.OnClosed();
    }


    /// 一時停止.
    public void PressPause()
    {
        // A null resume callback means closing the pause menu only restores time and the previous
        // state.
        GameController.Instance.ApplyPause(null);
    }

    /// リザルト.
	public void PressResult() {
        GameController.Instance.ChangeState(GameController.STATE.RESULT);
    }

	/// <summary>
	/// The back key always pauses, skipping the base checks on BackKeyEnabled, transitions and the
	/// Opened state. It is still only reached while ControllerEnabled.
	/// </summary>
	public override void OnEscape() {
		this.PressPause ();
	}
}
