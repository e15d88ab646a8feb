/*
 * Static entry point that runs delays and tweens as coroutines on one shared TweenAgent component,
 * which the Agent property creates the first time it is read. Each tween call returns a
 * TweenHandler holding the coroutine so the caller can stop it, and the agent's routine marks that
 * handler finished.
 */
using System;

using UnityEngine;

public static class Tween {
	private static TweenAgent agent;
	public static TweenAgent Agent {
		get {
			if (agent != null) {
				return agent;
			}

			// The agent is created lazily on a new GameObject, so no scene setup is needed, and
			// later reads reuse the cached component.
			GameObject holder = new GameObject("TweenAgent");
			agent = holder.AddComponent<TweenAgent>();
			return agent;
		}
	}

	public static void DelayedMethod(float secondsToDelay, Action method) {
		// Agent is evaluated before the argument, so the agent field is already set when its
		// routine is built.
		Agent.StartCoroutine(agent.DelayedMethodRoutine(secondsToDelay, method));
	}

	/// <summary>
	/// An int argument selects this frame-count overload, while a float such as 2f selects the
	/// seconds one.
	/// </summary>
	public static void DelayedMethod(int framesToDelay, Action method) {
		Agent.StartCoroutine(agent.DelayedMethodRoutine(framesToDelay, method));
	}

	public static TweenHandler TweenFloat01(float time, TweenType tweenType, Action<float> applyMethod = null, bool unscaled = false) {
		return TweenFloat01(0, time, tweenType, applyMethod, unscaled);
	}

	public static TweenHandler TweenFloat01(float startValue, float time, TweenType tweenType, Action<float> applyMethod, bool unscaled = false) {
		TweenHandler handler = new TweenHandler();

		// Without an apply method no coroutine starts, and the handler comes back still marked as
		// playing.
		if (applyMethod != null) {
			handler.CoroutineHandler = Agent.StartCoroutine(agent.Tween01Routine(handler, startValue, time, tweenType, applyMethod, unscaled));
		}
		return handler;
	}

	public static TweenHandler TweenFloat(float refValue, float targetValue, float time, TweenType tweenType, Action<float> applyMethod) {
		TweenHandler handler = new TweenHandler();

		if (applyMethod != null) {
			handler.CoroutineHandler = Agent.StartCoroutine(agent.TweenFloatRoutine(handler, refValue, targetValue, time, tweenType, applyMethod));
		}
		return handler;
	}

	public static TweenHandler TweenVector3(Vector3 refValue, Vector3 targetValue, float time, TweenType tweenType, Action<Vector3> applyMethod) {
		TweenHandler handler = new TweenHandler();

		if (applyMethod != null) {
			handler.CoroutineHandler = Agent.StartCoroutine(agent.TweenVector3Routine(handler, refValue, targetValue, time, tweenType, applyMethod));
		}
		return handler;
	}
}
