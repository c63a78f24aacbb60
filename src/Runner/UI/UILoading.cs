/*
 * Shows a how-to panel loaded by id and fades it out on request: Show replaces any earlier
 * instance and sets all panels opaque, while FadeOut waits 3 s, fades, and closes 2.4 s after
 * that.
 */
using UnityEngine;

namespace Runner.UI
{
    public class UILoading : UIController
	{
		UIPanel[] m_panels;
		GameObject m_obj;

		public void Show(int id)
		{
			if(m_obj) Destroy(m_obj);

	        m_obj = Instantiate(Resources.Load("Prefabs/UI/Panel Innner HowTo Portrait " + id)) as GameObject;
			m_obj.transform.parent = transform;
			m_obj.transform.localPosition = Vector3.zero;
			m_obj.transform.localScale = Vector3.one;
			NGUITools.SetActive(m_obj.gameObject, true);
			this.Open();
			// FadeOut's fade uses this list, so Show must run first.
			m_panels = GetComponentsInChildren<UIPanel>();
			foreach(var panel in m_panels) panel.alpha = 1;
		}

		public void FadeOut()
		{
			Invoke("_FadeOut", 3);
		}

		void _FadeOut()
		{
			Invoke("Close", 2.4f);
			StartCoroutine(Tween.ValueTo(1f, 0, 1, (x) => {
				foreach(var panel in m_panels) panel.alpha = x;
			}));
		}
    }

}
