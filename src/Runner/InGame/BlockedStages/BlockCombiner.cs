/*
 * Declares BlockCombiner, a class with no members.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
    public class BlockCombiner
    {
    }
}
