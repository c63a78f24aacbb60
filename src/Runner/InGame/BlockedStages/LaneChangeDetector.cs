/*
 * Finds lanes beside a LaneRunner with physics queries on the Segment layer, taking each hit's
 * LaneBase from the hit collider's grandparent transform. The side properties sweep a thin
 * vertical capsule, reaching from 25 units below to 1 unit above the runner and optionally 3 units
 * ahead. The sweep goes 1.5 units left or right in the runner's rotation and returns the highest
 * hit on a lane other than the runner's current one. RetrieveLane instead casts a ray between two
 * points and picks the nearest qualifying lane.
 */
namespace Runner.InGame.BlockedStages
{
	using UnityEngine;
	using System.Collections.Generic;

	public class LaneChangeDetector
	{
		LaneRunner m_runner;

		public LaneChangeDetector(LaneRunner runner)
		{
			m_runner = runner;
		}
		/// <summary>
		/// Bitmask with only the Segment layer's bit set.
		/// </summary>
		static int segmentLayer
		{
			get {return 1 << LayerMask.NameToLayer("Segment");}
		}
		#region getters
		public LaneRetrievingContext leftLane
		{
			get {return RetrieveOtherLane(Vector3.down * 25.0f + m_runner.transform.position, Vector3.up + m_runner.transform.position, m_runner.rotation * Vector3.left * 1.5f);}
		}

		public LaneRetrievingContext leftForwardLane
		{
			get
			{
				Vector3 shift = m_runner.rotation * Vector3.forward * 3.0f;
				return RetrieveOtherLane(Vector3.down * 25.0f + m_runner.transform.position + shift, Vector3.up + m_runner.transform.position + shift, m_runner.rotation * Vector3.left * 1.5f);
			}
		}


		public LaneRetrievingContext rightLane
		{
			get {return RetrieveOtherLane(Vector3.down * 25.0f + m_runner.transform.position, Vector3.up + m_runner.transform.position, m_runner.rotation * Vector3.right * 1.5f);}
		}

		public LaneRetrievingContext rightForwardLane
		{
			get
			{
				Vector3 shift = m_runner.rotation * Vector3.forward * 3.0f;
				return RetrieveOtherLane(Vector3.down * 25.0f + m_runner.transform.position + shift, Vector3.up + m_runner.transform.position + shift, m_runner.rotation * Vector3.right * 1.5f);
			}
		}
		#endregion
		#region retrieveors
		public static LaneRetrievingContext RetrieveLane(LaneBase lastLane, Vector3 from, Vector3 to)
		{
			List<LaneRetrievingContext> containsContexts = new List<LaneRetrievingContext>();

			Vector3 vec = to - from;
			foreach (RaycastHit hit in Physics.RaycastAll(from, vec.normalized, vec.magnitude, segmentLayer))
			{
				LaneBase lane = hit.collider.transform.parent.parent.GetComponent<LaneBase>();
				Test.Assert(lane != null);

				// Skips the previous lane, missing lanes, and hits whose lane position is 1 or
				// more, meaning at or past the lane's end.
				if (lane != lastLane && lane && lane.GetPosition(from, hit) < 1.0f)
				{
					containsContexts.Add(new LaneRetrievingContext(from, hit));
				}
			}

			if (containsContexts.Count == 0)
			{
				return null;
			}

			// Picks the nearest hit by squared distance from the origin to the lane point at each
			// hit's position.
			containsContexts.Sort((x, y) => (x.worldPosition - from).sqrMagnitude.CompareTo((y.worldPosition - from).sqrMagnitude));

			return containsContexts[0];
		}

		LaneRetrievingContext RetrieveOtherLane(Vector3 fromDown, Vector3 fromUp, Vector3 vec)
		{
			var hits = new List<RaycastHit>(Physics.CapsuleCastAll(fromDown, fromUp, 0.1f, vec, vec.magnitude, segmentLayer));
			hits.Sort((x, y) =>
			{
				// Sorts by hit height, highest first, so the top lane wins when stacked lanes are
				// swept.
				return y.point.y.CompareTo(x.point.y);
			});

			foreach (RaycastHit hit in hits)
			{
				LaneBase lane = hit.collider.transform.parent.parent.GetComponent<LaneBase>();
				Test.Assert(lane != null);
				if (lane != m_runner.lane && lane != null)
				{
					// Position on the found lane is measured from the capsule's top point.
					return new LaneRetrievingContext(fromUp, hit);
				}
			}
			return null;
		}

		LaneRetrievingContext RetrieveOtherLane(Vector3 vec)
		{
			foreach (RaycastHit hit in Physics.RaycastAll(m_runner.transform.position, vec, vec.magnitude, segmentLayer))
			{
				LaneBase lane = hit.collider.transform.parent.parent.GetComponent<LaneBase>();
				Test.Assert(lane != null);
				if (lane != m_runner.lane && lane != null)
				{
					return new LaneRetrievingContext(m_runner.transform.position, hit);
				}
			}
			return null;
		}
		#endregion
	}
}
