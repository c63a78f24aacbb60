/*
 * Builds three how-to pages side by side under a new root on enter, and destroys them on exit.
 * Next and previous buttons cycle the page index with wraparound and slide the root so that page
 * sits at the origin. Closing sends a message to a target that must be set beforehand.
 */
using UnityEngine;

public class UIHowTo : UIController {

    //-------------------------------------------------------------------------------
    //	定数
    //-------------------------------------------------------------------------------
    //	チュートリアル全体のサイズ
    const float width = 1200;

    //-------------------------------------------------------------------------------
    //	メンバ
    //-------------------------------------------------------------------------------
    GameObject m_root;
    /// <summary>
    /// Must be set before OnClose, which sends it OnPushCloseHowTo.
    /// </summary>
    GameObject m_target;
    int m_index;

    //-------------------------------------------------------------------------------
    //	メソッド
    //-------------------------------------------------------------------------------
    public void SetCloseButtonCallbackTarget(GameObject target)
    {
        m_target = target;
    }

    protected override void OnEnter()
    {
        //	親生成
        m_index = 0;
        m_root = new GameObject("root");
        m_root.transform.parent = transform;
        m_root.transform.localPosition = Vector3.back * 3;
        m_root.transform.localScale = Vector3.one;

        //	生成
        for (int i = 1; i < 4; ++i)
        {
            GameObject child = Create(i);
            child.transform.parent = m_root.transform;
            // Pages land at x 0, 1200 and 2400.
            child.transform.localPosition = (i - 1) * width * Vector3.right;
            child.transform.localScale = Vector3.one;

            NGUITools.SetActive(child, true);
        }
    }

    protected override void OnExit()
    {
        Destroy(m_root);
    }

    //-------------------------------------------------------------------------------
    //	ボタンコールバック
    //-------------------------------------------------------------------------------
    void OnPushNextHowTo()
    {
        m_index = (m_index + 1) % 3;
        Animate();
    }

    void OnPushPrevHowTo()
    {
        // Adding 3 keeps the operand non-negative, so index 0 wraps to 2, not -1.
        m_index = (m_index + 3 - 1) % 3;
        Animate();
    }

    void Animate()
    {
        // Stops a running slide so a quick second press starts from the current spot.
        iTween.Stop(m_root);
        // Index 2 gives x -2400, placing the third page at the origin; ignoretimescale keeps the
        // slide moving while the time scale is zero.
        iTween.MoveTo(m_root, iTween.Hash("x", -m_index * width, "islocal", true, "ignoretimescale", true));
    }

    public void OnClose()
    {
        m_target.SendMessage("OnPushCloseHowTo");
    }

    GameObject Create(int id)
    {
        return Instantiate(Resources.Load("Prefabs/UI/Panel Innner HowTo Portrait " + id)) as GameObject;
    }
}
