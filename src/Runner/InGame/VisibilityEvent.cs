/*
 * Forwards the visibility callbacks Unity sends to this object's renderer on to m_handler, such as
 * a Coin elsewhere; an unset handler sends nothing, and a missing method is ignored.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class VisibilityEvent : MonoBehaviour
    {
        [SerializeField]
        GameObject m_handler;

        void OnBecameInvisible()
        {
            if(m_handler)
            {
                m_handler.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
            }
        }

        void OnBecameVisible()
        {
            if(m_handler)
            {
                m_handler.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

}
