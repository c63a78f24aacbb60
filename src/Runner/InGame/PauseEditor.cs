/*
 * On Awake, stops the first Player found in the scene, so one must exist.
 */
using UnityEngine;

namespace Runner.InGame
{
    public class PauseEditor : MonoBehaviour 
    {
        void Awake()
        {
            Player player = GameObject.FindObjectOfType(typeof(Player)) as Player;

            player.Stop();
        }
    }
}
