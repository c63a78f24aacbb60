/*
 * Base class for a 2D GUI panel that opens and closes through a small state machine and turns raw
 * touch or mouse input into button callbacks. Each frame, Update runs OnUpdateMain and then, only
 * while ControllerEnabled, reads input in CheckTouch and runs OnUpdateSub. A press raycasts from
 * GUICamera into GUILayerMask, enlarges the hit EX2D_Button and records its name. A release fires
 * InvokeCallBack only when a button with the same name is hit again and belongs to this
 * controller. Derived panels override the protected hooks and must call OnOpened or OnClosed when
 * an animated transition finishes, because that is what moves the state to Opened or Closed.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

/// 
/// 2D GUI Controller
/// GUI制御を行うベースのクラス
/// 
public class EX2D_GUIController : MonoBehaviour
{
    public enum State
    {
        Idle,
        Opening,
        Opened,
        Closing,
        Closed,
    }

    public Camera GUICamera;		// GUIの描画管理を行うカメラのこと
    public LayerMask GUILayerMask;
    public bool ControllerEnabled;
    public bool BackKeyEnabled;
    public bool CurrentFlag;
    /// <summary>
    /// Starts as Closed. Open, Close, the Play*Animation hooks, OnOpened and OnClosed are the only
    /// writers.
    /// </summary>
    private State currentState = State.Closed;

    /// <summary>
    /// Created in Start and passed to OnButtonPressed by OnEscape, so a subclass can treat the back
    /// key as a button named ButtonBack.
    /// </summary>
    private GameObject dummyBackKeyButton;

    protected UnityEngine.Object payloadObject = null;
    public Vector3 aInputPosition;
    protected Vector3 mBeginInputPosition;
    protected Vector3 mPrevInputPosition;
    /// <summary>
    /// Name of the button hit at touch start, or empty if none. A release only fires a callback on
    /// a button with this same name.
    /// </summary>
    protected string mBeginInputButton;
    /// <summary>
    /// Button currently drawn at the pressed scale. It is cleared on release or cancel after its
    /// scale is restored.
    /// </summary>
    protected EX2D_Button mPressedButton;

    /// <summary>
    /// A pressed button is scaled by 5 percent, so a scale of 1 becomes 1.05. On release it is
    /// scaled back to its earlier value.
    /// </summary>
    static private Vector3 mPressedScale = new Vector3(1.05f, 1.05f, 1f);

    /**
     *
     * @brief
     * 現在のGUIステートを取得する
     * @return
     *  state : 現在のステート
     */
    public State GetState()
    {
        return currentState;
    }

    /**
     *
     * @brief
     * 現在移動中*中かを返します
     * @return
     * bool 
     */
    protected bool IsMoving()
    {
        return (currentState == State.Opening || currentState == State.Closing) ? true : false;
    }


    // 初期化
    void Awake()
    {
        Initialize();
    }

    // バックキー用のダミーボタンを生成
    void Start()
    {
        // The dummy button gets this GameObject as CallBackClass and is parented under it, so it
        // is destroyed along with the panel.
        dummyBackKeyButton = new GameObject("ButtonBack");
        EX2D_Button dummyButtonScript = dummyBackKeyButton.AddComponent<EX2D_Button>();
        dummyButtonScript.CallBackClass = this.gameObject;
        dummyBackKeyButton.transform.parent = this.gameObject.transform;
    }

    void Update()
    {
        // OnUpdateMain runs even while the controller is disabled, for example while a close
        // animation plays. Touch input, the back key and OnUpdateSub do not.
        OnUpdateMain();

        if (!ControllerEnabled) return;

        CheckTouch();

        OnUpdateSub();
    }

    protected void CheckTouch()
    {
        // Stationary means no event this frame. Each branch below may overwrite it and later
        // checks win, so a mouse press and release in the same frame yields Ended.
        TouchPhase TouchState = TouchPhase.Stationary;

        // Touch用処理
        if (Input.touchCount > 0)
        {
            aInputPosition = Input.GetTouch(0).position;
            TouchState = Input.GetTouch(0).phase;
        }
        else        // マウス用処理
        {
            if (Input.GetMouseButtonDown(0))
            {
                TouchState = TouchPhase.Began;
                mPrevInputPosition = Input.mousePosition;
            }
            // Any mouse movement counts as Moved, with or without a held button, because only the
            // last recorded position is compared.
            if (mPrevInputPosition != Input.mousePosition)
            {
                TouchState = TouchPhase.Moved;
            }
            if (Input.GetMouseButtonUp(0))
            {
                TouchState = TouchPhase.Ended;
            }
            aInputPosition = Input.mousePosition;
        }

        if (TouchState == TouchPhase.Began)
        {
            mBeginInputPosition = aInputPosition;
            mBeginInputButton = string.Empty;
            // RayをCameraから飛ばして
            Ray ray = GUICamera.ScreenPointToRay(aInputPosition);
            // 衝突した場合
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 1000f, GUILayerMask))
            {
                // 何かにぶつかったら
                EX2D_Button button = hit.collider.gameObject.GetComponent<EX2D_Button>();
                if (button != null)
                {
                    mBeginInputButton = button.name;
                    mPressedButton = button;

                    // Scaling multiplies the current scale, so a button placed at scale 2 becomes
                    // 2.1 and is divided back to 2 on release.
                    Vector3 current = mPressedButton.gameObject.transform.localScale;
                    mPressedButton.gameObject.transform.localScale =
                        new Vector3(
                        current.x * mPressedScale.x,
                        current.y * mPressedScale.y,
                        current.z * mPressedScale.z);

                    // The begin-touch callback runs only for buttons whose CallBackClass has the
                    // same GameObject name as this controller. Buttons of other panels under the
                    // same ray are enlarged but not notified.
                    if (mPressedButton.CallBackClass != null && mPressedButton.CallBackClass.name == gameObject.name)
                    {
                        mPressedButton.OnTouchBeganCallBack();
                    }
                }

            }
            OnTouchBegan();
        }
        else if (TouchState == TouchPhase.Moved)
        {
            mPrevInputPosition = aInputPosition;
            OnTouchMoved();
        }
        else if (TouchState == TouchPhase.Ended || TouchState == TouchPhase.Canceled)
        {
            // A derived OnTouchEnded that returns false suppresses the button callback, but the
            // pressed scale is still restored below.
            bool state = OnTouchEnded();
            // ボタンが押された
            if (state == true && TouchState == TouchPhase.Ended)
            {
                // ボタン情報を調べてコール
                // RayをCameraから飛ばして
                Ray ray = GUICamera.ScreenPointToRay(aInputPosition);
                // 衝突した場合
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000f, GUILayerMask))
                {
                    // 何かにぶつかったら
                    EX2D_Button button = hit.collider.gameObject.GetComponent<EX2D_Button>();

                    // Buttons are matched by name, so lifting over a different button with the
                    // same name also counts as a click.
                    if (button != null && button.name == mBeginInputButton)
                    {
                        // ボタンのコールバック処理
                        if (
                        button.CallBackClass != null && !IsMoving() && button.enabled && button.CallBackClass.name == gameObject.name)
                        {
                            button.InvokeCallBack();
                        }
                    }
                }
            }
            // Restoring the scale on both Ended and Canceled keeps the button from growing by 5
            // percent with every interrupted press.
            if (mPressedButton)
            {
                // The press scale is undone, so the button keeps its placed scale.
                Vector3 pressed = mPressedButton.gameObject.transform.localScale;
                mPressedButton.gameObject.transform.localScale = new Vector3(pressed.x / mPressedScale.x, pressed.y / mPressedScale.y, pressed.z / mPressedScale.z);
            }
            mPressedButton = null;
        }
        // androidの場合バックキーが押されたようなにおいするんのんよ
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnEscape();
        }
    }

    private void CheckTransition()
    {
        switch (currentState)
        {
            case State.Opening:


                break;
            case State.Closing:

                break;
            default:
                break;
        }
    }

    //
    //  イベントハンドル関係
    /////////////////////
    // Open Window
    // AnimationNameにオープンアニメーション名を入力すると自動で再生されます
    // none だと いきなり表示させます
    public virtual void Open(string animationName)
    {
        gameObject.SetActive(true);
        AssignLocalizedStrings();

        // The match is case-sensitive. "None" skips the animation and opens at once; any other
        // name goes to PlayOpenAnimation and waits for OnOpened.
        if (animationName.Equals("None"))
        {
            currentState = State.Opened;
            ControllerEnabled = true;
            OnOpened();
            return;
        }

        PlayOpenAnimation(animationName);
    }

    // Payload version
    public virtual void Open(string animationName, UnityEngine.Object payload)
    {
        payloadObject = payload;
        Open(animationName);
    }

    // Close Window
    // AnimationNameにオープンアニメーション名を入力すると自動で再生されます
    // none だと いきなり表示させます
    public virtual void Close(string animationName)
    {
        // The payload is destroyed as a Unity object even when the close is animated, before the
        // animation starts.
        if (payloadObject != null)
        {
            GameObject.Destroy(payloadObject);
            payloadObject = null;
        }

        if (animationName.Equals("None"))
        {
            currentState = State.Closed;
            ControllerEnabled = false;
            OnClosed();
            gameObject.SetActive(false);
            return;
        }

        // Input is cut immediately on an animated close, so no button fires while the close
        // animation plays. OnClosed later deactivates the GameObject.
        ControllerEnabled = false;
        PlayCloseAnimation(animationName);
    }


    //
    // 以下、各派生クラスで実装すべき関数一覧　※外部から呼んではいけません
    //

    /////////////////////////////////////
    /// オープンした時に呼び出される///
    protected virtual void AssignLocalizedStrings()
    {
    }
    /////////////////////////////////////////
    /// 各オープンアニメーションを再生する///
    protected virtual void PlayOpenAnimation(string animationName)
    {
        // The base only marks the state. An override that plays a real animation must keep this
        // call and call OnOpened when it ends, or the panel stays in Opening with clicks and the
        // back key blocked.
        currentState = State.Opening;
    }

    /////////////////////////////////////////
    /// 各クローズアニメーションを再生する///
    protected virtual void PlayCloseAnimation(string animationName)
    {
        // Likewise, the panel stays in Closing and active until OnClosed is called.
        currentState = State.Closing;
    }

    /////////////////////////////////////////
    /// オープンアニメーションが終了したら呼び出される///
    public virtual void OnOpened()
    {
        currentState = State.Opened;
        ControllerEnabled = true;
    }

    /////////////////////////////////////////
    /// クローズアニメーションが終了したら呼び出される///
    public virtual void OnClosed()
    {
        currentState = State.Closed;
        ControllerEnabled = false;
        gameObject.SetActive(false);
    }

    /////////////////////////////////////////
    /// ボタンが押された場合に呼び出される///
    public virtual void OnButtonPressed(EX2D_Button iButton) { }

    /////////////////////////////////////////
    /// 毎Frame更新
    protected virtual void OnUpdateMain() { }

    /////////////////////////////////////////
    /// 毎Frame更新
    protected virtual void OnUpdateSub() { }

    /////////////////////////////////////////
    /// タッチを開始したら呼び出される
    protected virtual bool OnTouchBegan() { return true; }

    /////////////////////////////////////////
    /// タッチが移動したら呼び出される
    protected virtual bool OnTouchMoved() { return true; }

    /////////////////////////////////////////
    /// タッチが終了したら呼び出される
    protected virtual bool OnTouchEnded() { return true; }

    /////////////////////////////////////////
    /// 任意のボタンが押された際に呼び出されます、　ほぼOnButtonPressed と同じようなもん
    public virtual void OnButtonTouched(EX2D_Button iButton) { }

    //////////////////////////////////////////////
    /// 初期化メソッド
    public virtual void Initialize() { }

    //////////////////////////////////////////////
    /// 端末のバックキーが押された時に処理される
    public virtual void OnEscape()
    {
        // The back key acts only on a fully opened, enabled panel that has opted in with
        // BackKeyEnabled.
        if (
            ControllerEnabled &&
            BackKeyEnabled &&
            !IsMoving() &&
            currentState == State.Opened
            )
        {
            // The dummy button goes straight to OnButtonPressed, bypassing InvokeCallBack, its
            // ButtonEnable flag and its click sound.
            OnButtonPressed(dummyBackKeyButton.GetComponent<EX2D_Button>());
        }

        return;
    }

    //////////////////////////////////////////////
    /// GUIのカメラを取得する
    public Camera GetCamera()
    {
        return GUICamera;
    }
}
