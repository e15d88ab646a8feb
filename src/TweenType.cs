/// <summary>
/// The easing curves of TweenMethods.GetMethod.
/// </summary>
public enum TweenType
{
	Linear,
	SmoothStart,
	SmoothStop,
	SmoothStep
}
