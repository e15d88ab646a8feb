/// <summary>
/// Easing curves that map a 0–1 progress fraction to an eased fraction, chosen by TweenType, with
/// unlisted types falling back to linear.
/// </summary>
public static class TweenMethods {
	public delegate float TweenDelegate(float valueToTween);

	public static TweenDelegate GetMethod(TweenType tweenType) {
		switch (tweenType) {
			case TweenType.Linear:
				return LinearTween;

			case TweenType.SmoothStart:
				return SmoothStart;

			case TweenType.SmoothStop:
				return SmoothStop;

			case TweenType.SmoothStep:
				return SmoothStep;

			default:
				return LinearTween;
		}
	}

	public static float LinearTween(float t) {
		return t;
	}

	public static float SmoothStart(float t) {
		return t * t;
	}

	public static float SmoothStop(float t) {
		return 1 - (1 - t) * (1 - t);
	}

	public static float SmoothStep(float t) {
		// Quintic 6t^5 - 15t^4 + 10t^3 is flat at both ends and maps 0.5 to 0.5.
		return t * t * t * (t * (6f * t - 15f) + 10f);
	}
}
