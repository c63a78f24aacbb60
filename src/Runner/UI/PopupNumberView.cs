/*
 * Sets a label's color and number text, then plays tween 50 on this component; the one-argument
 * Play uses white.
 */
using UnityEngine;

namespace Runner.UI
{
public class PopupNumberView : MonoBehaviour {
	[SerializeField]
	UILabel m_label;

	public void Play(int number) {
		Play(number, Color.white);
	}

	public void Play(int number, Color c) {
		m_label.color = c;
		m_label.text = number.ToString();
		View.PlayTween(50, this);
	}
}
} // namespace
