/*
 * Base for stage gimmicks: Invoke calls InvokeImpl until one call returns true, then ignores later
 * hits. The base InvokeImpl never succeeds.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class StageGimmick : MonoBehaviour
    {
        bool invoked = false;

        public virtual void Invoke(Component obj, RaycastHit hit)
        {
            if (!invoked && InvokeImpl(obj, hit))
            {
                invoked = true;
            }
        }

        public virtual bool InvokeImpl(Component obj, RaycastHit hit)
        {
			return false;
        }
    }
}
