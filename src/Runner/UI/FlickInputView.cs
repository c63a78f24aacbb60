/*
 * Shows a queue of flick directions as a strip of arrow sprites taken from a pool of ten. SetInput
 * fills every slot transform at once with the matching direction's color and rotation, and Show
 * also plays an entry tween. Each Next call moves the queue one step: the front sprite fades out,
 * the others ease toward the slot before them, and a recolored sprite fades in at the rear.
 * Direction indices wrap, so a short list repeats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Runner.InGame;

namespace Runner.UI
{
public class FlickInputView : MonoBehaviour {
	[SerializeField]
	UISprite m_sprite;

	[SerializeField]
	Transform[] m_transforms;

	MultipleWidgets<UISprite> m_widgets;
	/// <summary>
	/// The list given to SetInput; every read is taken modulo its length.
	/// </summary>
	FlickInput.Type[] m_directions;

	/// <summary>
	/// Steps taken since SetInput; it offsets both the pooled sprite used for each slot and the
	/// direction read for it.
	/// </summary>
	int m_index;

	public void Show(FlickInput.Type[] commands) {
		SetInput(commands);
		View.PlayTween(10, transform);
	}

	public void Dismiss() {
		View.PlayTween(11, transform);
	}

	/// <summary>
	/// Angle in degrees about z for an arrow sprite, with Left as no rotation; for example Up gives
	/// -90. Unknown types fall back to 0.
	/// </summary>
	public static float ToAngle(FlickInput.Type type) {
		switch (type) {
			case FlickInput.Type.Up: return -90.0f;
			case FlickInput.Type.Right: return 180.0f;
			case FlickInput.Type.Left: return 0.0f;
			case FlickInput.Type.Down: return 90.0f;
		}
		return 0.0f;
	}

	Color ToColor(FlickInput.Type type) {
		switch (type) {
			case FlickInput.Type.Up: return Color.magenta;
			case FlickInput.Type.Right: return Color.red;
			case FlickInput.Type.Left: return Color.yellow;
			case FlickInput.Type.Down: return Color.green;
		}
		return Color.white;
	}

	void Awake() {
		// Relocate walks this pool by m_index modulo ten, so with more than ten slots two slots
		// would share one sprite.
		m_widgets = MultipleWidgets.Create(m_sprite, 10);
	}

	IEnumerator DebugInputs() {
		for (;;) {
			yield return new WaitForSeconds(0.1f);
			Next();
		}
	}

	public void Next() {
		Relocate();
		++m_index;
	}

	FlickInput.Type GetDirectionForIndex(int index) {
		// Index counts from the current step; for example 4 directions, m_index 3 and index 2 read
		// directions[1].
		return m_directions[(index + m_index) % m_directions.Length];
	}

	/// <summary>
	/// Runs before Next increments m_index. Slot 0's sprite fades out over 0.1 s, each middle
	/// sprite eases to the previous slot, and the rear sprite gets the color and rotation of the
	/// direction m_index plus the last index ahead, is snapped into place and faded in over 0.3 s.
	/// </summary>
	void Relocate() {
		for (var i = 0; i < m_transforms.Length; ++i) {
			var w = m_widgets[(m_index + i) % m_widgets.Length];
			NGUITools.SetActive(w.gameObject, true);
			if (i > 0) {
				if (i == m_transforms.Length - 1) {
					w.color = ToColor(GetDirectionForIndex(i));
					TweenAlpha.Begin(w.gameObject, 0.3f, 1.0f);
					SetTransform(m_transforms[i - 1], w, true, i);
					w.transform.localRotation = Quaternion.AngleAxis(ToAngle(GetDirectionForIndex(i)), Vector3.forward);
				} else {
					SetTransform(m_transforms[i - 1], w, false, i);
				}
			} else {
				TweenAlpha.Begin(w.gameObject, 0.1f, 0.0f);
			}
		}
	}

	public void SetInput(FlickInput.Type[] directions) {
		m_directions = directions;
		m_index = 0;
		for (var i = 0; i < m_widgets.Length; ++i) {
			// Makes every pooled sprite transparent and unit-scaled, so sprites left over from an
			// earlier sequence vanish.
			m_widgets[i].color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			m_widgets[i].transform.localScale = Vector3.one;
		}

		for (var i = 0; i < m_transforms.Length; ++i) {
			var w = m_widgets[(m_index + i) % m_widgets.Length];
			SetTransform(m_transforms[i], w, true, 0);
			w.color = ToColor(GetDirectionForIndex(i));
			w.transform.localRotation = Quaternion.AngleAxis(ToAngle(GetDirectionForIndex(i)), Vector3.forward);
			NGUITools.SetActive(w.gameObject, true);
		}
	}

	/// <summary>
	/// Either snaps the sprite to the slot's position and scale or eases it there over 0.3 s.
	/// </summary>
	void SetTransform(Transform t, UISprite sprite, bool immediate, float speed) {
		if (immediate) {
			sprite.transform.localPosition = t.localPosition;
			sprite.transform.localScale = t.localScale;
		} else {
			var tp = TweenPosition.Begin(sprite.gameObject, 0.3f, t.localPosition);
			tp.method = UITweener.Method.EaseOut;
			var ts = TweenScale.Begin(sprite.gameObject, 0.3f, t.localScale);
			ts.method = UITweener.Method.EaseOut;
		}
	}

	IEnumerator<FlickInput.Type> GenerateDirection() {
		for (;;) yield return (FlickInput.Type)UnityEngine.Random.Range((int)FlickInput.Type.Right, (int)FlickInput.Type.Down + 1);
	}
}
} // namespace
