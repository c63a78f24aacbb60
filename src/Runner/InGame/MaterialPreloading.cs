/*
 * Holds serialized material references on a component and defines no behavior.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Runner.InGame
{
    public class MaterialPreloading : MonoBehaviour 
    {
        [SerializeField]
        List<Material> m_mats;
    }
}
