using System;

using UnityEngine;

public class TweenHandler {
	public Coroutine  CoroutineHandler;
	public bool       IsPlaying;
	public Action     OnTweenCompleted;

	/// <summary>
	/// Holds per-tween state shared with the agent's routine, and Stop clears IsPlaying and halts
	/// the coroutine.
	/// </summary>
	public TweenHandler() {
		IsPlaying = true;
	}

	public void Stop() {
		IsPlaying = false;
		Tween.Agent.StopCoroutine(CoroutineHandler);
	}
}
