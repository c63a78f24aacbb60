/*
 * At Start, places StreetLight prefabs along the lane, alternating 2.3 units right and left of the
 * path and skipping negative areas.
 */
using UnityEngine;

namespace Runner.InGame.BlockedStages
{
	[AddComponentMenu("Runner/RLaneDecoration")]
	public class LaneDecoration : MonoBehaviour
	{
		LaneBase lane
		{
			get {return GetComponent<LaneBase>();}
		}

		void Start()
		{
			// Places two lights per full 8 units; for example, length 50 gives 12 lights at t =
			// i/11, and a length under 8 gives none.
			int count = (int)(lane.GetTotalLength() / 8.0f) * 2;
			for (int i = 0; i < count; ++i)
			{
				float t = (float)i / (count - 1);
				if (lane.IsNegative(t))
				{
					continue;
				}

				GameObject prefab = UnityEngine.Resources.Load("Prefabs/StreetLight", typeof(GameObject)) as GameObject;
				GameObject go = Instantiate(prefab) as GameObject;

				Quaternion q = lane.GetRotationAtTime(t);

				go.transform.parent = transform;
				go.transform.position = lane.GetPointAtTime(t);
				go.transform.position += q * Vector3.right * ((i % 2) == 0 ? 1 : -1)* 2.3f;
				go.transform.rotation = lane.GetRotationAtTime(t);
			}
		}
	}
}
