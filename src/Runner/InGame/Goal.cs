/*
 * On Player contact, emits the Goal event with false as its parameter; other objects get false.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class Goal : StageGimmick
    {
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is BlockedStages.Player)
			{
				GameEventManager.Emit(GameEvent.Goal, false);
				return true;
			}
			return false;
		}
    }
}
