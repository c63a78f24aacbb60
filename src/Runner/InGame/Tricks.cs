/*
 * Empty component; it declares no members and adds no behavior.
 */
using UnityEngine;

namespace Runner.InGame
{

    public class Tricks : MonoBehaviour
    {
    }

}
