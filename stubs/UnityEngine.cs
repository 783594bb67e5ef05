// Stand-in for the Unity engine's scripting types (UnityEngine), which cannot run here: only the
// members that the scripts, the host and the tests call. The frame loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Component
	{
		public GameObject gameObject;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Task { owner = this, routine = routine });
		}

		public void Invoke(string method, float delay)
		{
			InvokeRepeating(method, delay, 0f);
		}

		public void InvokeRepeating(string method, float delay, float repeatRate)
		{
			Engine.Schedule(new Engine.Task { owner = this, method = method, repeat = repeatRate }, delay);
		}

		public void CancelInvoke(string method)
		{
			Engine.tasks.RemoveAll(t => t.owner == this && t.method == method);
		}
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		internal readonly GameObject parent;
		private readonly List<GameObject> children = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();

		/// <summary>
		/// What the host uses to build a scene: the object joins the scene being loaded.
		/// </summary>
		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			parent?.children.Add(this);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (parent == null || parent.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default;
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (GameObject child in children)
			{
				if (found == null && child.activeInHierarchy)
				{
					found = child.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
			{
				Enable();
			}
		}

		/// <summary>
		/// Awake on first activation, then OnEnable, for this object and its active children.
		/// </summary>
		internal void Enable()
		{
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Engine.Send(behaviour, "Awake");
				}
				Engine.Send(behaviour, "OnEnable");
			}
			foreach (GameObject child in children)
			{
				if (child.activeSelf)
				{
					child.Enable();
				}
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color gray
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>
		/// From min to max, max excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}
	}

	/// <summary>
	/// Kept in memory; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		/// <summary>
		/// True during the frame after the key was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keyDown == key;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Where log lines go: the console, or a test's list.
		/// </summary>
		public static Action<string> output = Console.WriteLine;

		public static void Log(object message)
		{
			output(message.ToString());
		}

		public static void LogError(object message)
		{
			output("Error: " + message);
		}
	}

	public class Animation : Component
	{
		public void Play()
		{
			Debug.Log(gameObject.name + " animation plays");
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A blank placeholder for a sound, with its name.
	/// </summary>
	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Logs the clip's name, standing in for the speaker.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("Sound: " + clip.name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		private float fill = 1f;
		public Color color;

		/// <summary>
		/// Clamped to 0..1.
		/// </summary>
		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}

	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public Image image
		{
			get { return GetComponent<Image>(); }
		}

		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action listener)
			{
				listeners.Add(listener);
			}

			public void Invoke()
			{
				listeners.ForEach(listener => listener());
			}
		}
	}
}
