/*
 * On Player contact, sends m_message by name to m_target; SendMessage's default options require a
 * receiver for that method.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame
{
    public class EventInvoker : StageGimmick
    {
        [SerializeField]
        GameObject m_target;

        [SerializeField]
        string m_message;

		public override bool InvokeImpl(Component obj, RaycastHit hit)
		{
			if(obj is Player)
			{
				m_target.SendMessage(m_message, null);
				return true;
			}
			return false;
		}
    }
}
