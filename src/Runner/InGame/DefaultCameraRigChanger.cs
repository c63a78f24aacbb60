/*
 * On Player contact, passes the serialized rig index (default -1) to GameCamera's
 * SetDefaultCameraRig; other objects are ignored.
 */
using Runner.InGame.BlockedStages;
using UnityEngine;

namespace Runner.InGame
{
    public class DefaultCameraRigChanger : StageGimmick
    {
        [SerializeField]
        int m_index = -1;

		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if(obj is Player)
			{
				GameCamera.GetInstance().SetDefaultCameraRig(m_index);
				return true;
			}
			return false;
		}
    }
}
