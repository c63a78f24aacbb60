/*
 * Each frame, moves this object to the BlockedStages player's position when that player exists.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class PlayerFollower : MonoBehaviour 
    {
    	void Update ()
        {
            if (BlockedStages.Player.self)
            {
                transform.position = BlockedStages.Player.self.transform.position;
            }
    	}
    }
}
