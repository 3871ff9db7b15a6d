// Each test plays the example host's levels with its own PlayerPrefs file, gives input as the host does, and reads
// what the scripts set, drew, played or saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the engine's static state, so parallel runs are turned off for the assembly.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Each test gets its own prefs file, so records and counts saved by one test never reach
	/// another.
	/// </summary>
	readonly string m_prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	protected GameTest()
	{
		// Setting the path drops the cached values, so the new file is read at first use.
		PlayerPrefs.path = m_prefs;
		// Tutorials and pause change these statics, and statics outlast a test, so each test
		// starts them afresh.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		Levels.Register();
	}

	public void Dispose()
	{
		File.Delete(m_prefs);
	}

	// Builds a level and runs its first frame
	protected static void Load(int level)
	{
		Engine.Load(level);
		// Sounds from loading are cleared, so a test sees only those of its own run.
		Engine.m_sounds.Clear();
		Engine.Frame();
	}

	protected static GameObject Anora { get { return GameObject.Find("Anora"); } }

	protected static Rigidbody2D Body { get { return Anora.rigidbody2D; } }

	protected static IEnumerable<string> Labels
	{
		get { return Engine.m_drawn.Where(d => d.m_kind == "label").Select(d => d.m_what); }
	}

	protected static bool Drew(string what)
	{
		return Engine.m_drawn.Any(d => d.m_what == what);
	}

	protected static bool Animated(GameObject gameObject, string name)
	{
		bool value;

		return gameObject.GetComponent<Animator>().m_bools.TryGetValue(name, out value) && value;
	}

	// Frames until the condition holds (at most a minute of them)
	protected static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 3600 && !condition(); i++)
		{
			Engine.Frame();
		}

		// Checked again so that a wait that runs out fails the test.
		Assert.True(condition());
	}

	// A trigger with that tag where Anora is now, met in the next fixed step
	protected static GameObject Meet(string tag)
	{
		return Player.Put(tag, tag, Body.position.x, Body.position.y, 0.5f, 0.5f, true);
	}

	// Runs until she dies on a log where she is
	protected static void Die()
	{
		DieAt(Body.position.x, "RockLog");
	}

	// Runs until she dies on a log with that name put at x, and on till the scoreboard shows
	protected static void DieAt(float x, string name)
	{
		// At y 2.8 the log stands on the ground she runs on.
		Player.Put("RockLog", name, x, 2.8f, 0.5f, 1f, true);
		Until(() => AnoraMovement.m_isDead);
		// The scoreboard is up by 0.45 s after her death.
		Player.Wait(0.5f);
	}
}
