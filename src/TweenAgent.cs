/*
 * Runs the coroutines behind Tween, which are delayed calls and eased interpolations. Each tween
 * routine waits a frame and adds the elapsed time. It turns that time into a clamped 0–1 fraction,
 * passes it through the chosen easing curve and hands the result to the apply callback. It
 * finishes once the eased value reaches 1, then clears IsPlaying and fires OnTweenCompleted.
 */
using System;
using System.Collections;

using UnityEngine;

public class TweenAgent : MonoBehaviour {
	private const float FloatingPointRelativeZero = 0.00001f;

	public IEnumerator DelayedMethodRoutine(float secondsToDelay, Action method) {
		yield return new WaitForSeconds(secondsToDelay);

		method?.Invoke();
	}

	public IEnumerator DelayedMethodRoutine(int framesToDelay, Action method) {
		// A count of zero or less invokes the method as soon as the routine starts.
		for (int i = 0; i < framesToDelay; i++) {
			yield return null;
		}

		method?.Invoke();
	}

	public IEnumerator Tween01Routine(TweenHandler tweenHandler, float startValue, float time, TweenType tweenType, Action<float> applyMethod, bool unscaled = false) {
		// Durations within 0.00001 of zero jump straight to the end value without waiting a frame.
		if (Math.Abs(time) < FloatingPointRelativeZero) {
			applyMethod?.Invoke(1f);
			tweenHandler.IsPlaying = false;
			tweenHandler.OnTweenCompleted?.Invoke();
			yield break;
		}

		TweenMethods.TweenDelegate tweenMethod = TweenMethods.GetMethod(tweenType);

		float value = 0f;
		// startValue is the fraction already elapsed, so startValue 0.5 with time 2 starts one
		// second in.
		float timePassed = startValue * time;
		// Every curve maps 1 to 1, so the loop ends once timePassed reaches time. With time 0.5
		// and 0.2 s frames, it applies 0.4, then 0.8, then 1.
		while (value < 1f) {
			yield return null;
			timePassed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			value = Mathf.Clamp01(timePassed / time);
			value = tweenMethod(value);
			applyMethod?.Invoke(value);
		}

		tweenHandler.IsPlaying = false;
		tweenHandler.OnTweenCompleted?.Invoke();
	}

	public IEnumerator TweenFloatRoutine(TweenHandler tweenHandler, float startValue, float targetValue, float time, TweenType tweenType, Action<float> applyMethod) {
		if (Math.Abs(time) < FloatingPointRelativeZero) {
			applyMethod?.Invoke(targetValue);
			tweenHandler.IsPlaying = false;
			tweenHandler.OnTweenCompleted?.Invoke();
			yield break;
		}

		TweenMethods.TweenDelegate tweenMethod = TweenMethods.GetMethod(tweenType);

		float value = 0f;
		float timePassed = 0f;
		while (value < 1f) {
			yield return null;
			// Unlike Tween01Routine, this uses scaled time only, so it pauses while Time.timeScale
			// is 0.
			timePassed += Time.deltaTime;
			value = Mathf.Clamp01(timePassed / time);
			value = tweenMethod(value);
			applyMethod?.Invoke(Mathf.Lerp(startValue, targetValue, value));
		}

		tweenHandler.IsPlaying = false;
		tweenHandler.OnTweenCompleted?.Invoke();
	}

	public IEnumerator TweenVector3Routine(TweenHandler tweenHandler, Vector3 startValue, Vector3 targetValue, float time, TweenType tweenType, Action<Vector3> applyMethod) {
		if (Math.Abs(time) < FloatingPointRelativeZero) {
			applyMethod?.Invoke(targetValue);
			tweenHandler.IsPlaying = false;
			tweenHandler.OnTweenCompleted?.Invoke();
			yield break;
		}

		TweenMethods.TweenDelegate tweenMethod = TweenMethods.GetMethod(tweenType);

		float value = 0f;
		float timePassed = 0f;
		while (value < 1f) {
			yield return null;
			timePassed += Time.deltaTime;
			value = Mathf.Clamp01(timePassed / time);
			value = tweenMethod(value);
			applyMethod?.Invoke(Vector3.Lerp(startValue, targetValue, value));
		}

		tweenHandler.IsPlaying = false;
		tweenHandler.OnTweenCompleted?.Invoke();
	}
}
