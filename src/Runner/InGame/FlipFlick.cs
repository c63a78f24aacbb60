/*
 * Calls FlickInput's Flip for any touching object and always reports the hit as handled.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class FlipFlick : StageGimmick
    {
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			FlickInput.GetInstance().Flip();
			return true;
		}
    }
}
