/*
 * Binds a GoalViewModel to a view whose show and dismiss steps do nothing.
 */
using UnityEngine;
using Runner.UI.ViewModels;

namespace Runner.UI
{
public class GoalView : View<GoalViewModel> {
	protected override void ShowImpl(GoalViewModel model) {
	}

	protected override void DismissImpl() {
	}
}
} // namespace
