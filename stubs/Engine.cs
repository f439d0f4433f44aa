// Stand-in for the Unity engine: objects, scripts and their life cycle, frames, game time, scenes
// and input, with only the members that the game's scripts and the host program call. Nothing is
// drawn and there is no physics; the host program builds the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Copies a GameObject's name, tag and active state into a new object of the current scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Finds an active object of the current scene by name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the public method of that name on each script of the object, as a UI button does.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value, BindingFlags.Public))
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Calls the method after that much game time, unless its scene has been unloaded by then.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(this, methodName, Engine.now + time));
		}
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.held.Contains(key);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.scene; } }

		public static void LoadLevel(int index)
		{
			SceneManagement.SceneManager.LoadScene(index);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening " + url);
		}
	}

	/// <summary>
	/// The host's side of the engine: it registers the scene builder, holds keys, delivers messages
	/// and runs the frames.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static double now;
		internal static int scene = -1, pending = -1;
		const BindingFlags AnyAccess = BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Builds the scene of the given build index into the emptied object list.
		/// </summary>
		public static Action<int> Builder;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void Hold(KeyCode key)
		{
			held.Add(key);
		}

		/// <summary>
		/// Calls an engine message such as OnTriggerEnter on each script of the object, private or public.
		/// </summary>
		public static void Message(GameObject target, string methodName, object value)
		{
			Send(target, methodName, value, AnyAccess);
		}

		/// <summary>
		/// Runs one frame: due invokes, Awake then Start of newly active scripts, Update, then a pending
		/// scene load. Returns whether a scene was loaded.
		/// </summary>
		public static bool Frame(float step)
		{
			now += step * Time.timeScale;
			foreach (var due in invokes.Where(i => i.Item3 <= now + 1e-6).ToList())
			{
				invokes.Remove(due);
				if (due.Item1.gameObject.activeInHierarchy)
				{
					Call(due.Item1, due.Item2, null, AnyAccess);
				}
			}
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts(s => !s.started)).Count > 0)
			{
				foreach (MonoBehaviour s in fresh)
				{
					Call(s, "Awake", null, AnyAccess);
				}
				foreach (MonoBehaviour s in fresh)
				{
					s.started = true;
					Call(s, "Start", null, AnyAccess);
				}
			}
			foreach (MonoBehaviour s in Scripts(s => s.started))
			{
				if (s.gameObject.activeInHierarchy)
				{
					Call(s, "Update", null, AnyAccess);
				}
			}
			held.Clear();
			if (pending < 0)
			{
				return false;
			}
			objects.Clear();
			invokes.Clear();
			scene = pending;
			pending = -1;
			Builder(scene);
			return true;
		}

		static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(which).ToList();
		}

		internal static bool Send(GameObject target, string methodName, object value, BindingFlags access)
		{
			bool received = false;
			foreach (Component c in target.GetComponents<Component>())
			{
				received |= Call(c, methodName, value, access);
			}
			return received;
		}

		/// <summary>
		/// Calls a script's method by name; an exception is printed and play goes on, as in the engine.
		/// </summary>
		static bool Call(Component script, string methodName, object value, BindingFlags access)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | access);
			if (method == null)
			{
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args = new[] { value == null ? parameters[0].DefaultValue : type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture) };
			}
			try
			{
				method.Invoke(script, args);
			}
			catch (Exception e)
			{
				Exception error = e.InnerException ?? e;
				Console.WriteLine(error.GetType().Name + ": " + error.Message);
			}
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>
		/// The load takes effect at the end of the current frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pending = sceneBuildIndex;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Engine.scene };
		}
	}
}
