/*
 * Covers a lane's curve with a chain of capsule colliders, one for each span between consecutive
 * sample times, and maps a raycast hit on one of them back to a curve time. Bake rebuilds a
 * "colliders" child and records each capsule's start time and time span in dictionaries. It then
 * copies these into serialized lists, because Unity does not serialize dictionaries. In play mode,
 * Awake bakes when the child is missing and otherwise rebuilds the dictionaries from the lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Runner.InGame.BlockedStages
{
	public class CurvedCollider : MonoBehaviour
	{
		[System.Serializable]
		public class KeyValue
		{
			public Collider Key;
			public float Value;

			public KeyValue(Collider key, float value)
			{
				Key = key;
				Value = value;
			}
		}

		[HideInInspector]
		[SerializeField] List<KeyValue> m_timesSource = new List<KeyValue>();
		[HideInInspector]
		[SerializeField] List<KeyValue> m_lengthesSource = new List<KeyValue>();

		Dictionary<Collider, float> m_times = new Dictionary<Collider, float>(30);
		Dictionary<Collider, float> m_lengthes = new Dictionary<Collider, float>(30);

		void Awake()
		{
			BakeIfNeeded();
		}

		void RebuildDic(List<KeyValue> src, Dictionary<Collider, float> dic)
		{
			dic.Clear();
			foreach (var c in src) {
				dic[c.Key] = c.Value;
			}
		}

		void SaveDic(List<KeyValue> src, Dictionary<Collider, float> dic)
		{
			src.Clear();
			foreach (var c in dic) {
				src.Add(new KeyValue(c.Key, c.Value));
			}
		}

		void BakeIfNeeded()
		{
			// Outside play mode nothing is baked or rebuilt here; Bake can still be called
			// directly.
			if (Application.isPlaying == false) {
				return;
			}
			var lane = GetComponent<LaneBase>();
			var segment = lane.transform.Find("colliders");

			if (segment == null) {
				Bake();
			} else {
				RebuildDic(m_timesSource, m_times);
				RebuildDic(m_lengthesSource, m_lengthes);
			}
		}

		public void Bake()
		{
			var curvedLane = GetComponent<LaneBase>();
			curvedLane.RebuildPointIfNeeded();

			var segment = curvedLane.transform.Find("colliders");

			if (segment == null) {
				var go = new GameObject("colliders");
				segment = go.transform;
				segment.parent = curvedLane.transform;
				segment.localPosition = Vector3.zero;
				segment.localRotation = Quaternion.identity;
				segment.localScale = Vector3.one;
			}
			
			var segmentRoot = segment.transform;
			var nodes = new List<Transform>();
			foreach (Transform child in segmentRoot) {
				nodes.Add(child);
			}

			// The children are collected before any is destroyed, so the transform is not changed
			// while it is being enumerated.
			foreach (var child in nodes) {
				DestroyImmediate(child.gameObject);
			}
			
			// A new bake replaces the old colliders, so their entries go too.
			m_times.Clear();
			m_lengthes.Clear();
			var times = curvedLane.GetTimes().ToArray();
			// n sample times give n - 1 capsules; fewer than two times give none.
			for (int i = 1; i < times.Length; i++) {
				var capsule = new GameObject("collider");
				
				capsule.name = string.Format("collider{0:000}", i);
				capsule.transform.parent = segmentRoot;

				capsule.transform.position = curvedLane.GetPointAtTime(times[i-1]);
				// Each capsule starts at its span's start point and is rotated as the curve is at
				// mid-span.
				capsule.transform.rotation = curvedLane.GetRotationAtTime(Mathf.Lerp(times[i-1], times[i], .5f));
				capsule.transform.localScale = new Vector3(1f, 1f, 1f);
				capsule.layer = LayerMask.NameToLayer("Segment");

				var length = (curvedLane.GetPointAtTime(times[i - 1]) - curvedLane.GetPointAtTime(times[i])).magnitude;
				
				var collider = capsule.AddComponent<CapsuleCollider>();
				// With direction 2 the capsule lies along local Z. Its straight part runs from 0
				// to length, and the caps add one radius, 0.101, at each end.
				collider.center = new Vector3(0f, 0f, length/2f);
				collider.direction = 2;
				collider.radius = .101f;
				collider.height = length + 0.202f;
				
				m_times[collider] = times[i-1];
				// This stores the span in curve time, not in distance.
				m_lengthes[collider] = times[i] - times[i-1];
			}

			SaveDic(m_timesSource, m_times);
			SaveDic(m_lengthesSource, m_lengthes);
		}

		public float GetPosition(Vector3 fromPoint, RaycastHit hit)
		{
			var closestPoint = hit.collider.ClosestPointOnBounds(fromPoint);
			var capsule = hit.collider as CapsuleCollider;
			
			var index = m_times[capsule];

			// Fraction of the span (the capsule height less its padding) converts to a time offset
			// within the span; a collider not baked here throws on lookup.
			var localZ = capsule.transform.InverseTransformPoint(closestPoint).z/(capsule.height - 2f * capsule.radius);
			var length = localZ*m_lengthes[capsule];
			
			// For a span from time 0.2 to 0.3 on a capsule 4 long, a local z of 2 gives 0.5 * 0.1,
			// so the result is 0.25.
			index += length;
			
			return index;
		}
	}
}
