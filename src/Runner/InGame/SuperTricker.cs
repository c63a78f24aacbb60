/*
 * On Player contact, calls StartTrickInput on that Player and reports true; other objects return
 * false.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class SuperTricker : StageGimmick
    {
        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
			if(obj is BlockedStages.Player)
			{
				var runner = obj as BlockedStages.Player;
				runner.StartTrickInput();
				return true;
			}
			return false;
        }
    }
}
