// Stand-in for the web view plug-in: a browser is a host program, so this records and prints
// what the game asks of it (Init, LoadURL, SetVisibility, SetMargins, EvaluateJS).
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> m_callback;
	public string Url;
	public bool Visible;
	public int[] Margins = new int[4];

	void Print(string call) { Engine.Print("WebView." + call); }

	public void Init(Action<string> callback) { m_callback = callback; Print("Init()"); }
	public void LoadURL(string url) { Url = url; Print("LoadURL(" + url + ")"); }
	public void SetVisibility(bool visible) { Visible = visible; Print("SetVisibility(" + visible + ")"); }
	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new[] { left, top, right, bottom };
		Print("SetMargins(" + left + ", " + top + ", " + right + ", " + bottom + ")");
	}
	public void EvaluateJS(string js) { Print("EvaluateJS(" + js.Length + " chars)"); }
	/// <summary>What the page would send through window.Unity.call.</summary>
	public void CallFromJS(string message) { if (m_callback != null) m_callback(message); }
}
