/*
 * Builds a fixed pool from a template component: the template itself plus num minus one clones
 * under the same parent with the same local transform, all deactivated. The non-generic Create
 * lets callers have T inferred, and current together with UseNext cycles through the pool by a
 * wrapping counter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Runner.UI
{
public class MultipleWidgets {
	public static MultipleWidgets<T> Create<T>(T template, int num) where T : Component {
		return new MultipleWidgets<T>(template, num);
	}
}

public class MultipleWidgets<T> where T : Component { 
	List<T> m_widgets = new List<T>();
	int m_counter;
	int m_num;

	public MultipleWidgets(T template, int num) {
		m_num = num;
		m_widgets.Add(template);
		// With num 1 the loop adds nothing and the pool holds only the template.
		for (var i = 0; i < num - 1; ++i) {
			var dup = GameObject.Instantiate(template) as T;
			dup.transform.parent = template.transform.parent;
			dup.transform.localPosition = template.transform.localPosition;
			dup.transform.localRotation = template.transform.localRotation;
			dup.transform.localScale = template.transform.localScale;
			m_widgets.Add(dup);
		}

		foreach (var w in m_widgets) {
			NGUITools.SetActive(w.gameObject, false);
		}
	}

	public T current {
		get {
			return m_widgets[m_counter % m_num];
		}
	}

	public T this[int index] {
		get {
			return m_widgets[index];
		}
	}

	public int Length {
		get { return m_num; }
	}

	public void UseNext() {
		++m_counter;
	}
}
} // namespace
