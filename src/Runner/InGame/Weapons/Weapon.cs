/*
 * Base component for DynamicWall, FreeRocket and LaneRocket; it declares no members.
 */
using UnityEngine;
using Runner.InGame.BlockedStages;

namespace Runner.InGame.Weapons
{
    public class Weapon : MonoBehaviour
    {
    }
}
