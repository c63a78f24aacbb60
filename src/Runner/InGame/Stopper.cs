/*
 * On Player contact, calls that Player's Stop and reports true; other objects get false.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class Stopper : StageGimmick
    {
		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if (obj is Player)
			{
				(obj as Player).Stop();
				return true;
			}
			return false;
		}
    }
}
