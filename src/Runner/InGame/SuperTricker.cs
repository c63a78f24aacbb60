using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class SuperTricker : StageGimmick
    {
        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
			if(obj is Player)
			{
				var runner = obj as Player;
				runner.StartTrickInput();
				return true;
			}
			return false;
        }
    }
}
