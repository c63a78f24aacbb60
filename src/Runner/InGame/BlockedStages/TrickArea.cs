/*
 * On wake, spawns the trick-area prefab as a child of this object. It places the prefab on this
 * object's lane at the parameter a distance of 2 before the lane's end, clamped so it stays on the
 * lane.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	[AddComponentMenu("Runner/RTrickArea")]
	public class TrickArea : MonoBehaviour
	{
		GameObject m_obj;
		
		LaneBase lane
		{
			get { return GetComponent<LaneBase>(); }
		}
		
		void Awake()
		{
			var obj = Instantiate(Resources.Load("Prefabs/TrickArea", typeof(GameObject))) as GameObject;
			obj.transform.parent = transform;
			
			var n = Mathf.Clamp(lane.DistanceToTime(2), 0, 1);
			obj.transform.position = lane.GetPointAtTime(1.0f - n);
			obj.transform.rotation = lane.GetRotationAtTime(1.0f - n);
			m_obj = obj;
		}
	}
}
