// Part of a stand-in for the Unity engine: the immediate-mode GUI (origin top-left), textures, sound and animation.
// What OnGUI draws is kept for the host to show; a button or toggle answers the frame's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color backgroundColor { get; set; }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("label", text, position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Draw("texture", image.name, position);
		}

		// True in the pass where a click is released inside the rect
		public static bool Button(Rect position, Texture image)
		{
			Draw("button", image.name, position);

			return Engine.m_click.HasValue && position.Contains(Engine.m_click.Value);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Draw("toggle", (value ? style.onNormal : style.normal).background.name, position);

			return Engine.m_click.HasValue && position.Contains(Engine.m_click.Value) ? !value : value;
		}

		static void Draw(string kind, string what, Rect position)
		{
			Engine.m_drawn.Add(new Drawn { m_kind = kind, m_what = what, m_rect = position });
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public float fixedWidth;
		public float fixedHeight;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onFocused = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();

		internal GUIStyle()
		{
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;

		internal GUIStyleState()
		{
		}
	}

	public class Texture : Object
	{
		internal Texture()
		{
		}
	}

	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}
	}

	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		// Records the clip played, for the host to show
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Engine.m_sounds.Add(clip.name);
		}
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

		public float speed = 1f;

		public void SetBool(string name, bool value)
		{
			m_bools[name] = value;
		}

		internal override Component Clone()
		{
			Animator clone = (Animator)base.Clone();
			clone.m_bools = new Dictionary<string, bool>(m_bools);

			return clone;
		}
	}
}
