// Stand-in for the Unity engine's player loop and scene loading (UnityEngine.SceneManagement):
// the host registers a builder for each scene, loads one and runs frames, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// A pending Invoke or coroutine, due once a later frame has reached its game time.
		/// </summary>
		internal class Task
		{
			public MonoBehaviour owner;
			public string method;
			public float repeat;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Task> tasks = new List<Task>();
		internal static string activeScene;
		internal static string pendingScene;
		internal static KeyCode? keyDown;
		private static KeyCode? keyPressed;
		private static double time;
		private static int frame;

		public static IEnumerable<GameObject> Objects
		{
			get { return objects; }
		}

		public static void Register(string scene, Action build)
		{
			builders[scene] = build;
		}

		internal static bool HasScene(string scene)
		{
			return scene != null && builders.ContainsKey(scene);
		}

		public static GameObject Find(string name)
		{
			return objects.Find(o => o.name == name);
		}

		public static void PressKey(KeyCode key)
		{
			keyPressed = key;
		}

		/// <summary>
		/// Unloads the scene (OnDestroy, invokes and coroutines stop), builds the named one, then
		/// calls Awake and OnEnable on its active objects and Start once all have run.
		/// </summary>
		public static void Load(string scene)
		{
			foreach (MonoBehaviour behaviour in Behaviours(o => true))
			{
				if (behaviour.awoken)
				{
					Send(behaviour, "OnDestroy");
				}
			}
			tasks.Clear();
			objects = new List<GameObject>();
			activeScene = scene;
			builders[scene]();
			foreach (GameObject root in objects.FindAll(o => o.parent == null && o.activeSelf))
			{
				root.Enable();
			}
			StartNew();
		}

		/// <summary>
		/// One frame of 1/60 s game time times Time.timeScale: Start where due, Update, then the
		/// invokes and coroutines that are due; a scene load asked for during it happens at its end.
		/// </summary>
		public static void Frame()
		{
			frame++;
			time += Time.timeScale / 60.0;
			keyDown = keyPressed;
			keyPressed = null;
			StartNew();
			foreach (MonoBehaviour behaviour in Behaviours(o => o.activeInHierarchy))
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					Send(behaviour, "Update");
				}
			}
			foreach (Task task in tasks.ToArray())
			{
				if (tasks.Contains(task) && task.frame < frame && time >= task.due - 1e-9)
				{
					Run(task);
				}
			}
			keyDown = null;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		internal static void Schedule(Task task, float delay)
		{
			task.due = time + delay;
			task.frame = frame;
			tasks.Add(task);
		}

		/// <summary>
		/// Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds game time.
		/// </summary>
		internal static void Step(Task task)
		{
			tasks.Remove(task);
			if (task.routine.MoveNext())
			{
				Schedule(task, task.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
			}
		}

		private static void Run(Task task)
		{
			if (task.routine != null)
			{
				Step(task);
				return;
			}
			tasks.Remove(task);
			if (task.repeat > 0f)
			{
				Schedule(task, task.repeat);
			}
			Send(task.owner, task.method);
		}

		private static void StartNew()
		{
			foreach (MonoBehaviour behaviour in Behaviours(o => o.activeInHierarchy))
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
		}

		private static List<MonoBehaviour> Behaviours(Predicate<GameObject> which)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			objects.FindAll(which).ForEach(o => found.AddRange(o.GetComponents<MonoBehaviour>()));
			return found;
		}

		/// <summary>
		/// Calls a method by name, private ones too, as the engine calls its messages; an exception
		/// is logged and the frame goes on.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				info?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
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
		/// <summary>
		/// Loads at the end of the current frame, as the engine does.
		/// </summary>
		public static void LoadScene(string scene)
		{
			if (!Engine.HasScene(scene))
			{
				Debug.LogError("Scene '" + scene + "' couldn't be loaded");
				return;
			}
			Engine.pendingScene = scene;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}
