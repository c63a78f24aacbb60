/*
 * On Player contact, launches the DynamicWall that GetComponentUpwards returns; each further
 * contact re-places that wall and queues another Finish.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class DynamicWallInvoker : StageGimmick
    {
        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
            var runner = obj as Player;
            if (runner != null)
            {
                this.GetComponentUpwards<DynamicWall>().Invoke();
                return true;
            }
            return false;
        }
    }

}
