/*
 * Extension helpers that run coroutines on a given MonoBehaviour. One waits until the behaviour's
 * legacy animation stops playing; the other destroys a GameObject after a delay.
 */
using UnityEngine;
using System.Collections;

public static class MonoBehaviourExtensions
{
    /// <summary>
    /// Returns the started coroutine so another coroutine can yield on it, and the helper checks
    /// isPlaying once per frame.
    /// </summary>
    public static Coroutine WaitForAnimation(this MonoBehaviour behaviour)
    {
        return behaviour.StartCoroutine(_WaitForAnimation(behaviour));
    }

    public static IEnumerator _WaitForAnimation(this MonoBehaviour behaviour)
    {
        while (behaviour.animation.isPlaying)
        {
            yield return 0;
        }
    }

    public static void DestroyAfter(this MonoBehaviour behaviour, GameObject obj, float duration)
    {
        behaviour.StartCoroutine(_DestroyAfter(obj, duration));
    }

    /// <summary>
    /// This runs on the calling behaviour, so if that behaviour is destroyed or its object
    /// deactivated before the delay ends, Unity stops the coroutine and obj is left alive.
    /// </summary>
    static IEnumerator _DestroyAfter(GameObject obj, float duration)
    {
        yield return new WaitForSeconds(duration);
        GameObject.Destroy(obj);
    }
}
