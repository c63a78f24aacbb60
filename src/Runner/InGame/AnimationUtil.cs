/*
 * Coroutine that passes callback the progress current/duration each frame until duration passes,
 * then passes exactly 1 once more.
 */
using UnityEngine;
using System.Collections;

namespace Runner.InGame {

	public static class AnimationUtil {
		public static IEnumerator Animate(float duration, System.Action<float> callback) {
			float current = 0.0f;
			while (current < duration) {
				callback(current / duration);
				current += Time.deltaTime;
				yield return 0;
			}

			callback (1.0f);
		}
	}


}
