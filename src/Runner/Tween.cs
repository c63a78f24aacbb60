/*
 * Coroutine that feeds a callback a value moving linearly between two numbers over a duration,
 * once per frame; the caller must start it.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Runner {
    public class Tween
    {
        public static IEnumerator ValueTo(float fromVal, float toVal, float duration, Action<float> callback)
        {
            var startAt = Time.time;
            // The callback sees fromVal first and toVal last even when duration is zero. Going
            // from 0 to 10 over 2 s, it receives 2.5 at 0.5 s.
            callback(fromVal);
            while ((Time.time - startAt) < duration) {
                var val = (Time.time - startAt) / duration;
                if (fromVal > toVal) {
                    callback(Mathf.Lerp(toVal, fromVal, 1f - val));
                } else {
                    callback(Mathf.Lerp(fromVal, toVal, val));
                }
                yield return 0;
            }
            callback(toVal);
        }
    }
}
