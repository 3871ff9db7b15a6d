// Part of a stand-in for the Unity engine: the frame loop, time, screen and levels, with the host's side of them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// What the host hands in and reads back: the levels, each frame's input, and what the frame drew and played
	internal static class Engine
	{
		internal const float FRAME_TIME = 1f / 60f;

		internal static Dictionary<int, Action> m_levels = new Dictionary<int, Action>();
		internal static List<GameObject> m_objects = new List<GameObject>();
		internal static List<Object> m_toDestroy = new List<Object>();
		internal static bool m_makingPrefabs;
		internal static int m_levelToLoad = -1;
		static double m_time;
		static double m_fixedTime;

		// Input for the next frame: touches, keys and mouse buttons pressed down, a GUI click (from the top-left)
		internal static List<Touch> m_touches = new List<Touch>();
		internal static HashSet<KeyCode> m_keys = new HashSet<KeyCode>();
		internal static HashSet<int> m_mouseButtons = new HashSet<int>();
		internal static Vector2? m_click;

		// What the last frame drew, and the sounds and levels since the host last cleared them
		internal static List<Drawn> m_drawn = new List<Drawn>();
		internal static List<string> m_sounds = new List<string>();
		internal static List<int> m_loaded = new List<int>();

		static Dictionary<(Type, string), MethodInfo> m_methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Join(GameObject gameObject)
		{
			if (!m_makingPrefabs)
			{
				m_objects.Add(gameObject);
			}
		}

		// Destroys every object of the running level, then builds the next
		internal static void Load(int level)
		{
			m_levelToLoad = -1;
			m_toDestroy.Clear();
			m_drawn.Clear();

			foreach (GameObject gameObject in m_objects.ToArray())
			{
				if (gameObject.transform.parent == null)
				{
					Remove(gameObject);
				}
			}

			Physics2D.Clear();
			Application.loadedLevel = level;
			m_loaded.Add(level);
			m_levels[level]();
		}

		// One frame of FRAME_TIME real time: the fixed steps, Update, OnGUI, then destroys and a level load
		internal static void Frame()
		{
			m_drawn.Clear();
			Broadcast(null);

			m_time += FRAME_TIME * Time.timeScale;
			Time.time = (float)m_time;

			while (Time.fixedDeltaTime > 0 && m_fixedTime + Time.fixedDeltaTime <= m_time)
			{
				m_fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}

			Broadcast("Update");
			Broadcast("OnGUI");

			m_touches.Clear();
			m_keys.Clear();
			m_mouseButtons.Clear();
			m_click = null;

			Object[] toDestroy = m_toDestroy.ToArray();
			m_toDestroy.Clear();

			foreach (Object obj in toDestroy)
			{
				if (obj is GameObject)
				{
					Remove((GameObject)obj);
				}
				else if (!obj.m_destroyed)
				{
					Component component = (Component)obj;
					component.m_destroyed = true;
					component.gameObject.m_components.Remove(component);
					Send(component, "OnDestroy", null);
				}
			}

			if (m_levelToLoad >= 0)
			{
				Load(m_levelToLoad);
			}
		}

		static void Remove(GameObject gameObject)
		{
			if (gameObject.m_destroyed)
			{
				return;
			}

			foreach (Transform child in gameObject.transform.m_children.ToArray())
			{
				Remove(child.gameObject);
			}

			if (gameObject.transform.parent != null)
			{
				gameObject.transform.parent.m_children.Remove(gameObject.transform);
			}

			gameObject.m_destroyed = true;
			m_objects.Remove(gameObject);

			foreach (Component component in gameObject.m_components)
			{
				component.m_destroyed = true;
				Send(component, "OnDestroy", null);
			}
		}

		// Sends a message to every behaviour of the running level's active objects (null: only Start those not started)
		static void Broadcast(string message)
		{
			foreach (GameObject gameObject in m_objects.ToArray())
			{
				if (gameObject.activeInHierarchy && !gameObject.m_destroyed)
				{
					Send(gameObject, message, null);
				}
			}
		}

		internal static void Send(GameObject gameObject, string message, object argument)
		{
			foreach (Component component in gameObject.m_components.ToArray())
			{
				if (!component.m_destroyed)
				{
					Send(component, message, argument);
				}
			}
		}

		// Start runs once before a behaviour's first other message
		static void Send(Component component, string message, object argument)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;

			if ((object)behaviour == null)
			{
				return;
			}

			if (!behaviour.m_started && message != "OnDestroy")
			{
				behaviour.m_started = true;
				Invoke(behaviour, "Start", null);
			}

			if (message != null)
			{
				Invoke(behaviour, message, argument);
			}
		}

		static void Invoke(MonoBehaviour behaviour, string message, object argument)
		{
			MethodInfo method;
			(Type, string) key = (behaviour.GetType(), message);

			if (!m_methods.TryGetValue(key, out method))
			{
				method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m_methods[key] = method;
			}

			if (method == null)
			{
				return;
			}

			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	// One thing that OnGUI drew: a "label" with its text, or a "texture", "button" or "toggle" with its texture's name
	internal struct Drawn
	{
		internal string m_kind;
		internal string m_what;
		internal Rect m_rect;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame
		public static void LoadLevel(int index)
		{
			Engine.m_levelToLoad = index;
		}
	}
}
