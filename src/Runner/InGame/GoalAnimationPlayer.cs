using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    /// <summary>
    /// Starts the player's goal animation once.
    /// </summary>
    public class GoalAnimationPlayer : StageGimmick
    {
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is Player)
			{
				var runner = obj as Player;
				runner.Goal();
				return true;
			}
			return false;
		}
    }
}
