/*
 * Marks a scene object as a tappable button and routes its press either to a controller delegate
 * or to a named SendMessage target. Start binds both delegates to the EX2D_GUIController on
 * CallBackClass, but only when MethodToInvoke is the empty string. The controller's touch handling
 * later calls InvokeCallBack on release and the touch callbacks on press. ButtonEnable gates every
 * callback, and the click sound plays first when it is enabled.
 */
using UnityEngine;
using System;

/// 
/// シーンに配置された Button が Scene の EX2DGUIController を手動するかコードで指定する
/// PayLoad で任意のクラスを受け渡しが可能
/// 
public class EX2D_Button : MonoBehaviour
{
    /// 
    /// CallBackMethod を使いたい場合は
    /// ボタンの持ち主のクラスと　CallBack用のメソッド名を入力
    /// MyClass.CallBackMethod( Button Button , UnityEngine.Object PayLoadObject)
    /// MethodToInvoke に関して指定が無い場合は　CallBackClass に指定した物が呼び出される
    /// 

    public bool ButtonEnable = true;
	public GameObject CallBackClass;   // CallBack関係
	public string MethodToInvoke; // CallBack用のメソッド名を入力
	private OnButtonPressedDelegate  MethodDelegate;
	private OnButtonTouchedDelegate	OnTouchedDelegate;
	public UnityEngine.Object PayloadObject;
	public string AliasName;
	public bool UseClickSound;
	public string ClickSoundName;
    public int id;
	
	// メソッドのスタートが呼ばれた時点で解決
	void Start(){
		// A null MethodToInvoke does not bind the delegates here, since only string.Empty passes
		// this comparison.
		if(CallBackClass != null && MethodToInvoke == string.Empty){
			 MethodDelegate = new OnButtonPressedDelegate(  CallBackClass.GetComponent<EX2D_GUIController>().OnButtonPressed );
			 OnTouchedDelegate = new OnButtonTouchedDelegate(  CallBackClass.GetComponent<EX2D_GUIController>().OnButtonTouched );
		}
	}
	
	void Update(){}
	public void InvokeCallBack(){
        if (!ButtonEnable) return;

		if(UseClickSound == true && ClickSoundName != string.Empty){
            App.Sound.PlaySE(ClickSoundName);
		}
		
		// Delegate を使用している場合はこっちを呼び出す
		if(MethodDelegate != null){
			if(MethodToInvoke == string.Empty || MethodToInvoke == null){
				MethodDelegate(this);
				return;
			}
		}
		
		// Delegate が無い場合は　委託先が指定していない場合はこっちが動作する
		if(CallBackClass != null && MethodToInvoke != null && MethodToInvoke != string.Empty)	
        {
			// DontRequireReceiver means that a method name with no receiver on CallBackClass is
			// silently ignored.
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
		}
	}

    public void OnTouchBeganCallBack()
    {
        if (!ButtonEnable) return;
        if (UseClickSound == true)
        {
            App.Sound.PlaySE(ClickSoundName);
        }

        // Delegate を使用している場合はこっちを呼び出す
        if(OnTouchedDelegate != null){
			// Touch callbacks only go through the delegate, so a button set up for SendMessage
			// gets no touch notification.
			OnTouchedDelegate(this);
            return;
            }
		
    }
	
    public void OnTouchMoveCallBack()
    {
        if (!ButtonEnable) return;
        if (UseClickSound == true)
        {
            App.Sound.PlaySE(ClickSoundName);
        }

        // Delegate を使用している場合はこっちを呼び出す
        if (OnTouchedDelegate != null)
        {
            OnTouchedDelegate(this);
            return;
        }

    }
}
