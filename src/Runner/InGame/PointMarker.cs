/*
 * Empty component with no behavior that only tags an object.
 */
using UnityEngine;

namespace Runner.InGame
{
	public class PointMarker : MonoBehaviour 
	{

	}
}
