/*
 * Stage gimmick whose InvokeImpl reports false for any object and triggers nothing.
 */
using Runner.InGame.BlockedStages;
using UnityEngine;

namespace Runner.InGame
{

    public class DeathArea : StageGimmick
    {
        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
			return false;
        }
    }

}
