/*
 * Lays out copies of a prefab along a simulated path starting at this object. GetPoints steps a
 * straight or jumping trajectory using the nearest parent Segment, Plot replaces all children with
 * prefabs spaced by path length, and the gizmo draws the path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Runner.InGame
{
	public class PrefabPlotter : MonoBehaviour 
	{
		[SerializeField]
		private GameObject m_prefab;

		[SerializeField]
		private bool m_jump;

		[SerializeField]
		private float m_length;

		[SerializeField]
		private int m_minRane;

		[SerializeField]
		private int m_maxRane;

		[SerializeField]
		private float m_interval = 1f;

		protected Segment segment
		{
			get
			{
				// Searches this object and its ancestors, returning null when none has a Segment.
				for(var t = transform; t != null; t = t.parent) 
				{
					if(t.GetComponent<Segment>())
					{
						return t.GetComponent<Segment>();
					}
				}

				return null;
			}
		}

		public void Plot()
		{
			List<Transform> destroys = new List<Transform>();
			
			// Children are collected first because destroying them while enumerating the transform
			// would change the enumeration.
			foreach (Transform t in transform) 
			{
				destroys.Add(t);
			}
			
			foreach (Transform t in destroys) 
			{
				DestroyImmediate(t.gameObject);	
			}

			Segment seg = segment;
			float len = 0f;
			Vector3 current = transform.position;

			foreach(var p in GetPoints())
			{
				len += (p - current).magnitude;

				// With an interval of 1 and steps of 0.3, a prefab is placed on the fourth step
				// (1.2), and the count then restarts.
				if(len > m_interval)
				{
					GameObject o = Instantiate(m_prefab) as GameObject;
					o.transform.parent = transform;
					o.transform.localRotation = Quaternion.identity;
					o.transform.localScale = Vector3.one;
					// Adding 1 to the integer Range makes m_maxRane an included lane.
					o.transform.position = p + seg.rightVector * UnityEngine.Random.Range(m_minRane, m_maxRane + 1);

					len = 0f;
				}

				current = p;
			}
		}

		public IEnumerable<Vector3> GetPoints()
		{
			yield return transform.position;
			
			// Without a segment, only the start point is returned.
			if(!segment)
			{
				yield break;
			}

			Segment seg = segment;

			float len = 0f;
			Vector3 current = transform.position;
			Vector3 move = seg.forwardVector;

			if(m_jump)
			{
				move += seg.upVector * RunningObject.jumpPower;
			}

			// Stops once the travelled length reaches m_length; when jumping, gravity bends the
			// upward velocity at each fixed step.
			while(len < m_length)
			{
				float delta = 0.008333334f;

				if(m_jump)
				{
					move += -seg.upVector * RunningObject.gravity * delta;
				}

				Vector3 next = current + move * delta;

				yield return next;

				len += (current - next).magnitude;
				current = next;
			}
		}

		void OnDrawGizmosSelected()
		{
			bool started = false;
			Vector3 last = Vector3.zero;

			foreach (var p in GetPoints()) 
			{
				if(started)
				{
					Gizmos.DrawLine(p, last);
				}

				last = p;
				started = true;
			}
		}
	}
}
