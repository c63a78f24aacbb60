/*
 * Debug overlay drawing IMGUI buttons that show or dismiss the first child View through the
 * ViewManager and replay tweens by group.
 */
namespace Runner.UI
{
	using UnityEngine;
	using System.Collections.Generic;

	public class ViewDebugger : MonoBehaviour
	{
		[SerializeField] bool m_showMenu = true;

		void OnGUI()
		{
			if (!m_showMenu) return;

			if (GUILayout.Button("SimulateShow"))
			{
				var view = GetComponentInChildren<View>();
				ViewManager.GetInstance().Show(view);
			}

			if (GUILayout.Button("SimulateDismiss"))
			{
				var view = GetComponentInChildren<View>();
				ViewManager.GetInstance().Dismiss(view);
			}

			// Rebuilt on each OnGUI pass; the set gives one button per tween group even when
			// several tweens share a group.
			var tweenGroups = new HashSet<int>();
			foreach (var tween in GetComponentsInChildren<UITweener>())
			{
				tweenGroups.Add(tween.tweenGroup);
		 	}

		 	foreach(var t in tweenGroups)
	 		{
	 			if (GUILayout.Button(t.ToString()))
	 			{
	 				GetComponentInChildren<View>().PlayTween(t);
	 			}
		 	}
		}
	}
} // namespace Runner.UI
