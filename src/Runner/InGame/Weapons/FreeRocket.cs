/*
 * Rocket that arcs from one transform toward another and is destroyed on landing unless
 * UseForCounter was called. Attack then flies it back to the start transform, where PostAttack
 * sends Damage and destroys it.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Runner.InGame.Weapons
{
    public class FreeRocket : Weapon
    {
        Transform m_target;

		[SerializeField]
		TrailRenderer m_trail1;

		[SerializeField]
		TrailRenderer m_trail2;

		bool m_useForCounter;

        void Awake()
		{
			foreach(var rb in GetComponentsInChildren<Rigidbody>())
			{
				// Random torque axis with non-negative parts summing to 1: p 0.4 leaves q 0.6, and
				// a second roll of 0.5 makes r 0.3 and q 0.3.
				var p = UnityEngine.Random.Range(0f, 1f);
				var q = 1 - p;

				var r = q * UnityEngine.Random.Range(0f, 1f);
				q -= r;

				rb.AddTorque(new Vector3(p, q, r) * 1000);
			}
		}

        public void Init(Transform posFrom, Transform posTo, float duration)
        {
            m_target = posFrom;
            var from = posFrom.position;
            StartCoroutine(MoveTo(
                () => from,
                () =>
                {
                    // The destination is re-read each frame, pushed 5.5 along z and kept on the
                    // start's x.
                    var v = posTo.position;
                    v.z += 5.5f;
                    v.x = from.x;
                    return v;
                },
                duration,
                3.8f,
                () => { if(!m_useForCounter)Finish(); }
            ));
        }

		IEnumerator MoveTo(Func<Vector3> posFrom, Func<Vector3> posTo, float duration, float up)
		{
			return MoveTo(posFrom, posTo, duration, up, null);
		}

        IEnumerator MoveTo(Func<Vector3> posFrom, Func<Vector3> posTo, float duration, float up, Action callback)
        {
            var start = Time.time;
			var lastUpVec = Vector3.zero;
            // Arc height is sin(pi x) times up, peaking at x 0.5; with m_useForCounter set, the
            // last height is held instead of following the arc.
            Action<float> fun = (x) =>
            {
				var upVec = (m_useForCounter ? lastUpVec : Mathf.Sin(Mathf.PI * x) * Vector3.up * up);
				transform.position = Vector3.Lerp(posFrom(), posTo(), x) + upVec;
				if(!m_useForCounter)
					lastUpVec = upVec;
            };
			fun(0);
            while (Time.time - start < duration)
            {
                fun(Mathf.Clamp((Time.time - start) / duration, 0, 1));
                yield return 0;
            }
            fun(1);
			if(callback != null) callback();
        }

        void Finish()
        {
            Destroy(gameObject);
        }

		public void UseForCounter()
		{
			foreach(var c in GetComponentsInChildren<Collider>())
				c.enabled = false;
			m_useForCounter = true;
		}

		void Attack(float power)
		{
			AudioSystem.GetInstance().PlaySE("KICK");
            var origin = transform.position;
			// Stopping the flight also drops Init's callback, so Finish does not run.
			StopAllCoroutines();
			StartCoroutine(MoveTo(
				() => origin,
				() => m_target.position,
				0.3f,
				0,
				() => PostAttack(power)
			));
			// Power above 0.9 shows trail two and above 0.5 trail one, so 0.7 shows only trail
			// one.
			if(power > 0.9f)
					m_trail2.enabled = true;
				else if(power > 0.5f)
					m_trail1.enabled = true;
		}

		void PostAttack(float power)
		{
			m_target.SendMessage("Damage", power);
			Destroy(gameObject);
		}
    }
}
