/*
 * Reports a Player's contact as handled with no other effect; other objects get false.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class StumblerWall : StageGimmick
    {
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is Player)
			{
				return true;
			}
			return false;
		}
    }
}
