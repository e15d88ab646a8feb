// Stand-in for the Unity engine's object model and message loop: Object, GameObject, Component,
// Behaviour, MonoBehaviour, coroutines and scenes. Not Unity; only what the game's scripts call,
// plus Engine, the few calls that only the host makes (step a frame, register a scene, set a
// serialized field, press a key, clear everything).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rewired;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, null);
		}

		/// <summary>
		/// Clones the whole hierarchy; references inside it point at the clone's own parts.
		/// Awake and OnEnable run once every field is copied.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Copy(original as GameObject ?? ((Component)(Object)original).gameObject, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component component) Engine.CopyFields(component, pair.Value, map);
			}
			copy.transform.Reparent(parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Refresh(copy);
			return (T)map[original];
		}

		/// <summary>
		/// Destroys a GameObject with its children; the scripts destroy nothing else.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Destruction happens at once here; Unity waits until the end of the current frame.
			if (obj is GameObject gameObject && !gameObject.destroyed) Engine.DestroyTree(gameObject);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// A child marks its root as kept here; Unity accepts only root objects and warns
			// otherwise.
			Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		public int layer;
		internal bool persistent;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			Engine.objects.Add(this);
			if (withTransform) Attach(new Transform());
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Refresh(this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal void Attach(Component component)
		{
			component.owner = this;
			if (component is Transform replacement && transform != null)
			{
				// A RectTransform takes the place of the Transform, under the same parent.
				replacement.Reparent(transform.parent);
				transform.Reparent(null);
				components.Remove(transform);
			}
			if (component is Transform) transform = (Transform)component;
			components.Add(component);
		}

		internal GameObject CopyShell() => new GameObject(name, false) { activeSelf = activeSelf, layer = layer };
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public T GetComponent<T>() => owner.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool enabledSelf = true;

		public bool enabled
		{
			get => enabledSelf;
			set
			{
				enabledSelf = value;
				Engine.Refresh(owner);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));

		public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal double wakeAt;
		internal int frame;

		/// <summary>
		/// Runs to the next yield: null waits a frame, WaitForSeconds its time.
		/// </summary>
		internal void Advance()
		{
			frame = Engine.frame;
			bool more = false;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.LogException(e);
			}
			// Any yielded value other than WaitForSeconds waits a single frame here, a nested
			// coroutine included, which Unity would wait on until it finishes.
			if (!more) Engine.coroutines.Remove(this);
			else wakeAt = routine.Current is WaitForSeconds wait ? Engine.now + wait.seconds : 0;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double now;
		internal static int frame;
		internal static string sceneName;
		private static bool loading;
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// One frame: Start where due, FixedUpdate, Update, the coroutines, LateUpdate.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			now += deltaTime;
			Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
			List<MonoBehaviour> live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.isOn).ToList();
			foreach (MonoBehaviour behaviour in live)
			{
				if (behaviour.isOn && !behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			// FixedUpdate runs once per step with the frame's deltaTime, unlike Unity's fixed
			// timestep, which can run it zero or several times in a frame.
			Broadcast(live, "FixedUpdate");
			Broadcast(live, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.frame != frame && now + 1e-6 >= coroutine.wakeAt && coroutines.Contains(coroutine)) coroutine.Advance();
			}
			Broadcast(live, "LateUpdate");
			Input.keysDown.Clear();
			ReInput.players.EndFrame();
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		/// <summary>
		/// Sets a field as Unity's serializer does, private ones and those of base classes included.
		/// </summary>
		public static void SetField(object target, string name, object value)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, Declared);
				if (field == null) continue;
				field.SetValue(target, value);
				return;
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

		/// <summary>
		/// Destroys every object, kept ones and prefabs too, and forgets scenes and input.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (!gameObject.destroyed && gameObject.transform.parent is null) DestroyTree(gameObject);
			}
			coroutines.Clear();
			scenes.Clear();
			ReInput.players.Clear();
		}

		/// <summary>
		/// The scene is replaced at once here; Unity's LoadScene finishes in the next frame, so
		/// code after the call still sees the old scene in Unity.
		/// </summary>
		internal static void Load(string name)
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (!gameObject.destroyed && !gameObject.persistent && gameObject.transform.parent is null) DestroyTree(gameObject);
			}
			sceneName = name;
			loading = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.transform.parent is null) Refresh(gameObject);
			}
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable where a component's activity changed.
		/// </summary>
		internal static void Refresh(GameObject gameObject)
		{
			if (loading || gameObject.destroyed) return;
			bool active = gameObject.activeInHierarchy;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				if (active && !behaviour.awoken)
				{
					behaviour.awoken = true;
					Send(behaviour, "Awake");
				}
				bool on = active && behaviour.enabled && !behaviour.destroyed;
				if (on == behaviour.isOn) continue;
				behaviour.isOn = on;
				Send(behaviour, on ? "OnEnable" : "OnDisable");
			}
			if (!active) coroutines.RemoveAll(c => c.owner.owner == gameObject);
			foreach (Transform child in gameObject.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void DestroyTree(GameObject gameObject)
		{
			foreach (Transform child in gameObject.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component component in gameObject.components)
			{
				// Only OnDisable is sent; this stub sends no OnDestroy, unlike Unity.
				if (component is MonoBehaviour behaviour && behaviour.isOn)
				{
					behaviour.isOn = false;
					Send(behaviour, "OnDisable");
				}
				component.destroyed = true;
			}
			gameObject.destroyed = true;
			gameObject.transform.Reparent(null);
			objects.Remove(gameObject);
			coroutines.RemoveAll(c => c.owner.owner == gameObject);
		}

		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = source.CopyShell();
			map[source] = copy;
			foreach (Component component in source.components)
			{
				var clone = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map).transform.Reparent(copy.transform);
			return copy;
		}

		/// <summary>
		/// Copies what Unity serializes: public and [SerializeField] fields, delegates left out.
		/// </summary>
		internal static void CopyFields(Component source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(Declared))
				{
					if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)) || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					object value = field.GetValue(source);
					field.SetValue(copy, value is Object reference && map.TryGetValue(reference, out Object mapped) ? mapped : value);
				}
			}
		}

		internal static MethodInfo Find(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, Declared, null, Type.EmptyTypes, null);
				if (method != null) return method;
			}
			return null;
		}

		private static void Broadcast(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour behaviour in live)
			{
				if (behaviour.isOn) Send(behaviour, message);
			}
		}

		private static void Send(MonoBehaviour behaviour, string message)
		{
			(Type, string) key = (behaviour.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method)) messages[key] = method = Find(key.Item1, message);
			try
			{
				method?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
		}

		// As in Unity, an exception in a message is logged and the frame goes on.
		internal static void LogException(Exception e) => Console.WriteLine($"{e.GetType().Name}: {e.Message}");
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };

		/// <summary>
		/// Destroys what DontDestroyOnLoad did not keep and lays out the scene the host registered.
		/// </summary>
		public static void LoadScene(string sceneName) => Engine.Load(sceneName);
	}
}
