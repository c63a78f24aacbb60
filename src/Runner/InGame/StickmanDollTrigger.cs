/*
 * Holds a reference root and a doll prefab; receiving OnDetachControll does nothing.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class StickmanDollTrigger : MonoBehaviour
    {
        [SerializeField]
        Transform m_referenceRoot;

        [SerializeField]
        StickmanDoll m_dollPrefab;

        void OnDetachControll()
        {
        }
    }

}
