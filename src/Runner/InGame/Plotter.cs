/*
 * A runner that waits 3 seconds, then throws a prefab along an arc from its own position every
 * 0.5–1.5 s for as long as it has a current segment.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Runner.InGame
{
    public class Plotter : RunningObject
    {
        [SerializeField]
        GameObject m_prefab;

        void StartRunning()
        {
            m_stop = false;

            StartCoroutine(Plotting());
        }

        IEnumerator Plotting()
        {
            yield return new WaitForSeconds(3f);

            while (currentSegment)
            {
                GameObject go = Instantiate(m_prefab) as GameObject;
                Vector3 target = transform.position + currentSegment.forwardVector * 0.4f;

                go.transform.position = transform.position;
                // The integer Range excludes its max, so the lateral offset is -1, 0 or 1 times
                // the segment's right vector.
                int rate = UnityEngine.Random.Range(-1, 2);
                target += currentSegment.rightVector * rate;

                StartCoroutine(Plot(go, target, 0.5f, currentSegment.upVector));

                yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            }
        }

        IEnumerator Plot(GameObject go, Vector3 pos, float duration, Vector3 upVector)
        {
            // Plot itself does not yield, so this start position is read when it is called.
            Vector3 initial = go.transform.position;

            return AnimationUtil.Animate(duration, x =>
            {
                go.transform.position = Vector3.Lerp(initial, pos, x);
                // The sine lift is zero at both ends and peaks at 2 units along the up vector when
                // x is 0.5.
                go.transform.position += upVector * Mathf.Sin(x * Mathf.PI) * 2f;
            });
        }
    }
}
