// Part of a stand-in for the Unity engine: input, as the host sets it for one frame.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape,
		UpArrow,
		W,
		DownArrow,
		S
	}

	// Position in pixels from the bottom-left of the screen
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.m_touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return Engine.m_touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.m_keys.Contains(key);
		}

		// A first touch beginning is also a left button press, as Unity simulates the mouse with touches by default
		public static bool GetMouseButtonDown(int button)
		{
			return Engine.m_mouseButtons.Contains(button) || (button == 0 && touchCount > 0 && GetTouch(0).phase == TouchPhase.Began);
		}
	}
}
