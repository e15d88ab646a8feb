/*
 * Each test builds GameObjects and components by hand on a cleared engine, then moves time forward
 * with Session.Wait and checks the result. The scripts covered are delayed calls and tweens, the
 * easing curves, the camera and follow components, and the particle demo effects. The assertions
 * assume steps of 0.02 s: for example, a delay of three frames has not run by 0.04 s but has run
 * by 0.06 s.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts that the example's scene does not hold, driven by the engine stand-in.
/// </summary>
public class ScriptTests
{
	/// <summary>
	/// No scene is launched here, so only the objects that a test creates exist.
	/// </summary>
	public ScriptTests()
	{
		Engine.Clear();
	}

	private static void Wait(float seconds) => Session.Wait(seconds);

	private static void Near(Vector3 expected, Vector3 actual)
	{
		// Vectors count as equal when the distance between them is under 0.001.
		Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
	}

	[Fact]
	public void DelayedMethodsWaitTheirSecondsOrFrames()
	{
		int seconds = 0, frames = 0;
		Tween.DelayedMethod(0.1f, () => seconds++);
		Tween.DelayedMethod(3, () => frames++);
		// The 0.1 s call fires between 0.06 s and 0.1 s, and the three-frame call between 0.04 s
		// and 0.06 s.
		Wait(0.04f);
		Assert.Equal((0, 0), (seconds, frames));
		Wait(0.02f);
		Assert.Equal((0, 1), (seconds, frames));
		Wait(0.04f);
		Assert.Equal((1, 1), (seconds, frames));
	}

	[Fact]
	public void TweensApplyEasedValuesCompleteAndStop()
	{
		var fractions = new List<float>();
		// This tween starts at fraction 0.5 and adds one value per step, so the first step gives
		// 0.52, while the plain tween below gives 0.02.
		Tween.TweenFloat01(0.5f, 1f, TweenType.Linear, fractions.Add, true);
		float value = 0f;
		Vector3 vector = Vector3.zero;
		bool completed = false;
		TweenHandler floats = Tween.TweenFloat(2f, 4f, 0.1f, TweenType.SmoothStart, v => value = v);
		floats.OnTweenCompleted += () => completed = true;
		TweenHandler vectors = Tween.TweenVector3(Vector3.zero, Vector3.one, 0.1f, TweenType.Linear, v => vector = v);
		TweenHandler stopped = Tween.TweenFloat01(1f, TweenType.Linear, fractions.Add);

		Wait(0.02f);
		Assert.Equal(new[] { 0.52f, 0.02f }, fractions.ToArray());
		// SmoothStart at fraction 0.2 gives 0.2² = 0.04, so the value is 2 + (4 − 2) × 0.04 =
		// 2.08.
		Assert.Equal(2.08f, value, 4);
		stopped.Stop();
		// By 0.12 s the 0.1 s tweens have ended on their exact end values. The list holds seven
		// values: six from the first tween and the single one from the stopped tween.
		Wait(0.1f);
		Assert.Equal(4f, value);
		Assert.True(completed && !floats.IsPlaying && !vectors.IsPlaying);
		Near(Vector3.one, vector);
		Assert.Equal(7, fractions.Count);
		Assert.False(stopped.IsPlaying);
	}

	[Fact]
	public void EasingCurves()
	{
		float At(TweenType type, float t) => TweenMethods.GetMethod(type)(t);
		Assert.Equal(0.5f, At(TweenType.Linear, 0.5f));
		Assert.Equal(0.25f, At(TweenType.SmoothStart, 0.5f));
		Assert.Equal(0.75f, At(TweenType.SmoothStop, 0.5f));
		Assert.Equal(0.103515625f, At(TweenType.SmoothStep, 0.25f), 6);
		Assert.Equal(1f, At(TweenType.SmoothStep, 1f));
		// An unknown tween type falls back to returning t unchanged.
		Assert.Equal(0.3f, At((TweenType)99, 0.3f));
	}

	[Fact]
	public void CameraIsPlacedFromItsPropertiesEveryFrame()
	{
		var gameObject = new GameObject("Camera");
		Camera camera = gameObject.AddComponent<Camera>();
		var properties = new CameraProperties { Fov = 40, AnchorPoint = new Vector3(1f, 2f, 3f), Orientation = new Vector3(0f, 90f, 0f), Distance = 10f, RelativeOffset = new Vector2(2f, 1f) };
		gameObject.AddComponent<CameraController>().Properties = properties;
		// With a yaw of 90 the camera faces +x, so it sits 10 units behind the anchor at x = 1 −
		// 10 = −9. The offset of (2, 1) lifts y to 3 and shifts z by 2 along the camera's right,
		// which is −z, giving z = 1.
		Wait(0.02f);
		Assert.Equal(40f, camera.fieldOfView);
		Near(new Vector3(-9f, 3f, 1f), camera.transform.position);
		Near(Vector3.right, camera.transform.forward);

		// The properties are read again each frame: with a distance of 4, x becomes 1 − 4 = −3
		// after the next step.
		properties.Distance = 4f;
		Wait(0.02f);
		Near(new Vector3(-3f, 3f, 1f), camera.transform.position);
	}

	[Fact]
	public void FollowObjectCopiesItsTargetEveryFrame()
	{
		Transform target = new GameObject("Target").transform;
		var follower = new GameObject("Follower");
		// The private target field is set while the follower is inactive, so the follower is only
		// switched on once it has a target.
		follower.SetActive(false);
		Engine.SetField(follower.AddComponent<FollowObject>(), "target", target);
		follower.SetActive(true);
		target.position = new Vector3(1f, 2f, 3f);
		target.eulerAngles = new Vector3(0f, 90f, 0f);
		Wait(0.02f);
		Near(target.position, follower.transform.position);
		Near(Vector3.right, follower.transform.forward);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LoopedEffectStopsAfterItsDurationThenGoes(bool onlyDeactivate)
	{
		var effect = new GameObject("Effect");
		effect.SetActive(false);
		ParticleSystem particles = effect.AddComponent<ParticleSystem>();
		new GameObject("Sparks").transform.parent = effect.transform;
		CFX_Demo_Translate translate = effect.AddComponent<CFX_Demo_Translate>();
		// The effect loops for 1 s: it is alive at 0.9 s and stopped by 1.1 s, and its translate
		// component is disabled along with it.
		effect.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1f;
		effect.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
		effect.SetActive(true);

		Wait(0.9f);
		Assert.True(particles.IsAlive(true) && translate.enabled);
		Wait(0.2f);
		Assert.False(particles.IsAlive(true) || translate.enabled);
		Wait(0.5f);
		// By 1.6 s the object is either deactivated or destroyed, as OnlyDeactivate selects.
		Assert.True(onlyDeactivate ? effect != null && !effect.activeSelf : effect == null);
	}

	[Fact]
	public void AutoRotateAndRotateCameraTurn()
	{
		var spinner = new GameObject("Spinner").AddComponent<CFX_AutoRotate>();
		spinner.rotation = new Vector3(0f, 90f, 0f);
		Transform center = new GameObject("Center").transform;
		center.position = new Vector3(1f, 0f, 1f);
		var orbit = new GameObject("Orbit").AddComponent<CFX_Demo_RotateCamera>();
		orbit.rotationCenter = center;
		orbit.speed = 90f;
		// The orbit starts 10 units south of its centre at (1, 0, 1). A quarter turn at 90°/s over
		// 1 s brings it to (−9, 0, 1).
		orbit.transform.position = new Vector3(1f, 0f, -9f);

		Wait(1f);
		Near(Vector3.right, spinner.transform.forward);
		Near(new Vector3(-9f, 0f, 1f), orbit.transform.position);
		// The rotating flag is static and shared by every orbit, so it is set back in finally to
		// keep other tests unaffected.
		CFX_Demo_RotateCamera.rotating = false;
		try
		{
			Wait(0.5f);
			Near(new Vector3(-9f, 0f, 1f), orbit.transform.position);
		}
		finally
		{
			CFX_Demo_RotateCamera.rotating = true;
		}
	}

	[Fact]
	public void DemoScriptsSetAHeadingAndMoveAlongIt()
	{
		var heading = new GameObject("Heading").AddComponent<CFX_Demo_RandomDir>();
		// With min equal to max, the random heading is fixed at a yaw of 90, so the object faces
		// +x.
		heading.min = heading.max = new Vector3(0f, 90f, 0f);
		var mover = new GameObject("Mover").AddComponent<CFX_Demo_Translate>();
		mover.speed = 2f;
		var falling = new GameObject("Falling").AddComponent<CFX_Demo_RandomDirectionTranslate>();
		falling.speed = 1f;
		falling.gravity = true;

		Wait(1f);
		Near(Vector3.right, heading.transform.forward);
		// The mover goes 2 units along +z in 1 s. The falling object's y ends up equal to
		// gravity's y, while its z lands between 0.001 and 1 and its x stays at 0.
		Near(new Vector3(0f, 0f, 2f), mover.transform.position);
		Vector3 fell = falling.transform.position;
		Assert.InRange(fell.z, 0.001f, 1f);
		Assert.Equal(0f, fell.x);
		Assert.Equal(Physics.gravity.y, fell.y, 3);
	}
}
