/*
 * SetNowPage shows one of two child sprites, looked up once in Awake, and hides the other, marking
 * the current page versus other pages.
 */
using UnityEngine;

class PageIcon : MonoBehaviour
{
	GameObject m_IconNowPage = null;
	GameObject m_IconPage = null;

	void Awake( ) 
	{
		m_IconNowPage = transform.FindChild( "Sprite (icon_nowpage)" ).gameObject;
		m_IconPage = transform.FindChild( "Sprite (icon_page)" ).gameObject;
	}

	public void SetNowPage( bool is_nowpage )
	{
		NGUITools.SetActive( m_IconNowPage, is_nowpage );
		NGUITools.SetActive( m_IconPage, !is_nowpage );
	}
}
