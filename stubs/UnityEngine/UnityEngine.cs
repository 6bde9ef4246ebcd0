// Stand-in for the Unity engine (not rebuilt): the scene objects, time, input, physics, sound, storage
// and GUI that the project's scripts call, plainly. Members marked "host's side" are for the program
// that plays the engine's part (example/): the frame time, held keys and axes, a GUI click.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o) => o != null;

		public override string ToString() => name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		/// <summary>Calls the method of that name, public or not, on each enabled script of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (var component in components.ToArray())
			{
				if (component is Behaviour behaviour && behaviour.enabled)
				{
					component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
				}
			}
		}
	}

	/// <summary>Position and rotation relative to the parent; a child moves and turns with its parent. Scale is kept but not applied.</summary>
	public class Transform : Component
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition.x, localPosition.y, localPosition.z);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 up => rotation * Vector3.up;

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);

		public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);

		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Set by the host each frame.</summary>
		public static float unscaledDeltaTime;
		public static float fixedDeltaTime = 0.02f;

		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	public enum KeyCode
	{
		None, A, C, D, E, Q, R, S, W, Z
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) => held.Contains(key);

		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		/// <summary>The host's side: a key held down or let go.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) held.Remove(key);
			else if (held.Add(key)) pressed.Add(key);
		}

		/// <summary>The host's side.</summary>
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		/// <summary>The host's side: a key counts as just pressed for one frame.</summary>
		public static void EndFrame() => pressed.Clear();
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		private Vector3 force;

		public void AddRelativeForce(Vector3 relativeForce) => force += transform.rotation * relativeForce;

		/// <summary>The host's physics step: the forces added since the last step and gravity move the body.</summary>
		public void Step(float dt)
		{
			velocity += (force / mass + Physics.gravity) * dt;
			transform.position += velocity * dt;
			force = default;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public int cullingMask = -1;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>The sound device: it keeps what it played, for the host to show.</summary>
	public class AudioSource : Behaviour
	{
		public static readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Behaviour
	{
		public Material material;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class Collision
	{
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Kept in memory for the life of the program.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void Save()
		{
		}
	}

	public static class Application
	{
		/// <summary>The level last asked for; the host loads it.</summary>
		public static string loadedLevelName;

		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		/// <summary>The host's side: the text of the button the player clicks this frame, and the last button shown.</summary>
		public static string clicked, shown;

		public static bool Button(Rect position, string text)
		{
			shown = text;
			return text == clicked;
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.Events
{
	/// <summary>Only here so that the namespace TrainGame names exists; nothing of it is called.</summary>
	public class UnityEvent
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color;
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}
}
