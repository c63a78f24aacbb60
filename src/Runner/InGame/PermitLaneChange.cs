/*
 * On Player contact, writes m_flag into that Player's permitLaneChange; other objects are left
 * alone and get false.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{

    public class PermitLaneChange : StageGimmick
    {
        [SerializeField]
        bool m_flag;

        public override bool InvokeImpl(Component obj, RaycastHit hit)
        {
			if (obj is BlockedStages.Player)
			{
				(obj as BlockedStages.Player).permitLaneChange = m_flag;
				return true;
			}
			return false;
        }
    }

}
