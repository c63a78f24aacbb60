/*
 * Reacts to runner messages: OnStartSliding sets the Animator's Sliding flag for one second, and a
 * jump starting or finishing clears it at once.
 */
using UnityEngine;
using System.Collections;

namespace Runner.InGame
{
    public class Sliding : MonoBehaviour
    {
        [SerializeField]
        Transform m_sliding;
        [SerializeField]
        Animator m_anim;

        void OnStartSliding()
        {
            // A new slide ends the earlier one's timer, so it lasts its full second.
            StopAllCoroutines();
            StartCoroutine(_Sliding());
        }

        void OnJump()
        {
            StopAllCoroutines();
            Stop();
        }

        void OnFinishJump()
        {
            StopAllCoroutines();
            Stop();
        }

        void Stop()
        {
            m_anim.SetBool("Sliding", false);
        }

        /// <summary>
        /// If another message stops this coroutine during the wait, the Stop call here never runs.
        /// </summary>
        IEnumerator _Sliding()
        {
            m_anim.SetBool("Sliding", true);

            yield return new WaitForSeconds(1f);

            Stop();
        }
    }
}
