/*
 * At Awake, destroys a chosen component when isLowerDevice is true.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class PerformanceSwitcher : MonoBehaviour
    {
        [SerializeField]
        private Component m_targetComponent;

        private static iPhoneGeneration[] s_lowerGens = new iPhoneGeneration[] { 
            iPhoneGeneration.iPhone,
            iPhoneGeneration.iPhone3G,
            iPhoneGeneration.iPhone3GS,
            iPhoneGeneration.iPodTouch1Gen,
            iPhoneGeneration.iPodTouch2Gen,
            iPhoneGeneration.iPodTouch3Gen,
            iPhoneGeneration.iPad1Gen,
            iPhoneGeneration.iPhone4,
            iPhoneGeneration.iPodTouch4Gen
        };

        public static bool isLowerDevice
        {
            get
            {
                // Always returns false, so Awake never destroys the target component.
                return false;
            }
        }

        void Awake()
        {
            if(isLowerDevice)
            {
                // Destroy removes only that component, not its GameObject, and does so at the end
                // of the frame.
                Destroy(m_targetComponent);
            }
        }
    }
}
