// Stand-in for Unity's built-in components (Transform, colliders and Physics, Rigidbody, Animator,
// Renderer, Camera, ParticleSystem), Input, Gizmos, Sprite and the attributes the scripts carry.
// Not Unity; only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		[SerializeField] private Vector3 localPositionValue;
		[SerializeField] private Quaternion localRotationValue = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get => localPositionValue;
			set => localPositionValue = value;
		}

		public Vector3 position
		{
			// World position ignores the parent's scale in this stub; Unity scales the local
			// position by it.
			get => parentTransform is null ? localPositionValue : parentTransform.position + parentTransform.rotation * localPositionValue;
			set => localPositionValue = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotationValue : parentTransform.rotation * localRotationValue;
			set => localRotationValue = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles
		{
			set => localRotationValue = Quaternion.Euler(value);
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>
		/// Setting the parent keeps the world pose, and the activity follows the new parent.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Reparent(value);
				position = worldPosition;
				rotation = worldRotation;
				Engine.Refresh(gameObject);
			}
		}

		internal void Reparent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Collider : Component
	{
	}

	/// <summary>
	/// Axis-aligned: the transform's rotation and scale are not applied.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal Vector3 Min => transform.position + center - size * 0.5f;
		internal Vector3 Max => transform.position + center + size * 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// Only BoxColliders on active objects are tested in this stub; Unity tests every collider
		/// type.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Boxes(layerMask).Where(box =>
			{
				Vector3 min = box.Min, max = box.Max;
				var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (closest - position).sqrMagnitude <= radius * radius;
			}).ToArray<Collider>();
		}

		/// <summary>
		/// The nearest box that the segment enters; a box around the start is not hit, as in Unity.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 direction = end - start;
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Boxes(layerMask))
			{
				float enter = float.MinValue, exit = float.MaxValue;
				Vector3 boxMin = box.Min, boxMax = box.Max;
				for (int axis = 0; axis < 3; axis++)
				{
					float from = start[axis], along = direction[axis], min = boxMin[axis], max = boxMax[axis];
					if (Math.Abs(along) < 1e-8f)
					{
						if (from < min || from > max) exit = float.MinValue;
						continue;
					}
					float t1 = (min - from) / along, t2 = (max - from) / along;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter >= 0f && enter <= exit && enter <= 1f) nearest = Math.Min(nearest, enter);
			}
			hitInfo = new RaycastHit { point = start + direction * Math.Min(nearest, 1f) };
			return nearest <= 1f;
		}

		private static IEnumerable<BoxCollider> Boxes(int layerMask)
		{
			return Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<BoxCollider>());
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// This Rigidbody simulates nothing, with no gravity, velocity or collisions, and
		/// MovePosition moves at once; Unity's applies the move in the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => transform.position = position;
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		/// <summary>
		/// Here ids come from string.GetHashCode, which in .NET can differ between runs, unlike
		/// Unity's fixed hash; within one run they stay consistent.
		/// </summary>
		public static int StringToHash(string name) => name.GetHashCode();
		/// <summary>
		/// Parameters are only stored; no state machine runs and no animation events fire, unlike
		/// Unity.
		/// </summary>
		public void SetFloat(int id, float value) => parameters[id] = value;
		public void SetBool(int id, bool value) => parameters[id] = value;
		public void SetTrigger(int id) => parameters[id] = true;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material ownMaterial;

		/// <summary>
		/// The renderer's own material, made on first use.
		/// </summary>
		public Material material => ownMaterial ??= new Material();
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	/// <summary>
	/// Plays from the start and stays alive until it is stopped.
	/// </summary>
	public class ParticleSystem : Component
	{
		[SerializeField] private bool playing = true;

		public bool IsAlive(bool withChildren) => playing || withChildren && Children().Any(p => p.IsAlive(true));

		public void Stop(bool withChildren)
		{
			playing = false;
			if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(true);
		}

		private IEnumerable<ParticleSystem> Children() => transform.children.Select(c => c.GetComponent<ParticleSystem>()).Where(p => p != null);
	}

	public class Sprite : Object
	{
	}

	public enum KeyCode
	{
		F1 = 282,
		F2 = 283
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	/// <summary>
	/// Draws nothing: there is no editor view.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public enum RuntimeInitializeLoadType
	{
		AfterSceneLoad,
		BeforeSceneLoad
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public sealed class SpaceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName;
	}

	public sealed class SelectionBaseAttribute : Attribute
	{
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		/// <summary>
		/// Nothing in this stub engine calls a method marked with it, unlike Unity, which runs it
		/// at startup.
		/// </summary>
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) => LoadType = loadType;
		public RuntimeInitializeLoadType LoadType { get; }
	}
}
