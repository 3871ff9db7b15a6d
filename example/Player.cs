// The example host's player: the input a person gives, frame by frame, as a phone, a keyboard or a mouse gives it.
using System;
using UnityEngine;

public static class Player
{
	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.FRAME_TIME); i++)
		{
			Engine.Frame();
		}
	}

	// A finger down and up at x, y (pixels from the top-left): began in one frame, ended in the next with a GUI click there
	public static void Tap(float x, float y)
	{
		Touch(TouchPhase.Began, x, y);
		Engine.m_click = new Vector2(x, y);
		Touch(TouchPhase.Ended, x, y);
	}

	// A finger moving that far up or down from the screen's centre, then lifted
	public static void Swipe(bool up, float pixels)
	{
		float y = up ? 540f - pixels : 540f + pixels;

		Touch(TouchPhase.Began, 960f, 540f);
		Touch(TouchPhase.Moved, 960f, y);
		Touch(TouchPhase.Ended, 960f, y);
	}

	static void Touch(TouchPhase phase, float x, float y)
	{
		Engine.m_touches.Add(new Touch { fingerId = 0, phase = phase, position = new Vector2(x, Screen.height - y) });
		Engine.Frame();
	}

	public static void Key(KeyCode key)
	{
		Engine.m_keys.Add(key);
		Engine.Frame();
	}

	public static void Mouse(int button)
	{
		Engine.m_mouseButtons.Add(button);
		Engine.Frame();
	}

	// A box standing in for one of the level's own objects. A "Yak" or "Bird" gets a kinematic body and an Animator,
	// as those have, and a yak walks on the "World" box under it
	public static GameObject Put(string tag, string name, float x, float y, float width, float height, bool trigger)
	{
		GameObject box = Levels.Box(tag, name, x, y, width, height, trigger);

		if (tag == "Yak" || tag == "Bird")
		{
			box.AddComponent<Rigidbody2D>().isKinematic = true;
			box.AddComponent<Animator>();
		}

		RaycastHit2D platform = Physics2D.CircleCast(new Vector2(x, y), 0.01f, Vector3.down, float.MaxValue, LayerMask.GetMask("World"));

		if (tag == "Yak" && platform.collider != null)
		{
			box.transform.SetParent(platform.collider.transform);
			box.AddComponent<YakMovement>();
		}

		return box;
	}
}
