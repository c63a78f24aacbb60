/*
 * Sprays particles around the TransformFollower children. Start collects the followers once, then
 * a coroutine loops forever. While emission is on, it emits m_volume particles per interval. Each
 * particle goes at a random follower, jittered in every axis by up to that follower's x scale, and
 * is sized by that scale times m_size times a random factor from 1 to 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Runner.InGame
{
	public class BoneParticle : MonoBehaviour
	{
		[SerializeField]
		Transform m_root;

		[SerializeField]
		float m_lifetime;

		[SerializeField]
		float m_size;

		[SerializeField]
		Color m_color;

		[SerializeField]
		float m_interval;
		
		[SerializeField]
		int m_volume;
		
		public bool emission { get; set; }
		
		private List<TransformFollower> m_transforms = new List<TransformFollower>();
		
		void Start()
		{
			foreach (var tr in GetComponentsInChildren<TransformFollower>())
			{
				m_transforms.Add(tr);
			}
			StartCoroutine(Emitting());
		}
		
		IEnumerator Emitting()
		{
			while (true)
			{
				if (emission)
				{
					for (var i = 0; i < m_volume; ++i)
					{
						// Integer Random.Range excludes the max, so every follower can be picked.
						// At least one follower must exist whenever emission is on.
						var t = m_transforms[Random.Range(0, m_transforms.Count)];
						var s = t.transform.localScale.x;
						var sr = new Vector3(Random.Range(-s, s), Random.Range(-s, s), Random.Range(-s, s));
						
						particleSystem.Emit(t.transform.position + sr, Vector3.zero, t.transform.localScale.x * m_size * Random.Range(1f, 2f), m_lifetime, m_color);
					}					
				}
				
				yield return new WaitForSeconds(m_interval);
			}
		}
	}
}
