/*
 * Sends a Jump message carrying m_power once per touching component, overriding Invoke itself
 * rather than InvokeImpl.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;
using System.Collections.Generic;

namespace Runner.InGame
{
    public class SuperJump : StageGimmick
    {
        [SerializeField]
        float m_power;
        /// <summary>
        /// Never cleared, so a component jumps at most once over this gimmick's lifetime.
        /// </summary>
        Dictionary<System.Object, bool> m_invoked = new Dictionary<System.Object, bool>();

        public override void Invoke(Component obj, RaycastHit hit)
        {
            //此時刻を見逃したら諦める
            if (!m_invoked.ContainsKey(obj))
            {
                obj.SendMessage("Jump", m_power, SendMessageOptions.DontRequireReceiver);
                m_invoked[obj] = true;
            }
        }
    }

}
