/*
 * Base for panels that open and close by toggling their GameObject active; each enable or disable
 * clears the button lock and calls the OnEnter or OnExit hook. OnButtonPush runs an action only
 * while unlocked and then locks until the panel is enabled again.
 */
using UnityEngine;

public class UIController : MonoBehaviour 
{
	private bool m_ButtonLock = false;

	/// <summary>
	/// Static, so the first controller to resolve Root caches it for every controller.
	/// </summary>
	private static UIRoot m_RootUI = null;

	public virtual void Open() 
	{
		NGUITools.SetActive(this.gameObject, true);
	}

	public virtual void Close() 
	{
		NGUITools.SetActive(this.gameObject, false);
	}

	protected virtual void OnEnter() { }

	protected virtual void OnExit() { }

	void OnEnable()
	{
		m_ButtonLock = false;
		OnEnter();
	}

	void OnDisable()
	{
		m_ButtonLock = false;
		OnExit();
	}

	protected void OnButtonPush(System.Action action)
	{
		if(this.enabled == false)
			return;

		if(ButtonLock == true)
			return;

		action();
		ButtonLock = true;
	}

	// アクセッサ
	protected bool ButtonLock { get { return m_ButtonLock; } set { m_ButtonLock = value; } }

	public UIRoot Root { get {
		if(m_RootUI == null)
		{
			// UI_Rootを探す
			string post_name = " Portrait";
			if( App.GameControl.LandscapeMode == true)
			{
				post_name = " Landscape";
			}

			GameObject root = GameObject.Find( "Common/UI Root (2D)" + post_name );
			if(root == null) return null;
			m_RootUI = root.GetComponent<UIRoot>(); 
		}

		return m_RootUI;
	}}
}
