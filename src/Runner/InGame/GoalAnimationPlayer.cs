/*
 * On Player contact, calls that Player's Goal method and reports true; any other object returns
 * false.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class GoalAnimationPlayer : StageGimmick
    {
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is BlockedStages.Player)
			{
				var runner = obj as BlockedStages.Player;
				runner.Goal();
				return true;
			}
			return false;
		}
    }
}
