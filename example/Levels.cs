// The example host's levels: what each scene of the game holds, built from blank placeholders.
// 0 and 1 splash screens, 2 the start menu, 3 the game, 4 the credits.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Levels
{
	public const int WORLD_LAYER = 8;

	// A segment reaches the next one wherever LevelGeneration puts it (at most 20.48 further on)
	const float SEGMENT_WIDTH = 20.48f;
	const float SEGMENT_HEIGHT = 5.12f;

	static Dictionary<string, GameObject> m_prefabs;

	// Hands the engine a builder for each level, and makes the prefabs once, outside any level
	public static void Register()
	{
		LayerMask.m_names[WORLD_LAYER] = "World";
		Engine.m_levels[0] = () => SplashScreen(1);
		Engine.m_levels[1] = () => SplashScreen(2);
		Engine.m_levels[2] = StartMenuScreen;
		Engine.m_levels[3] = Game;
		Engine.m_levels[4] = CreditsScreen;

		if (m_prefabs != null)
		{
			return;
		}

		m_prefabs = new Dictionary<string, GameObject>();
		Engine.m_makingPrefabs = true;

		foreach (FieldInfo field in typeof(LevelGeneration).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			m_prefabs[field.Name] = Segment(field.Name, 0f, 0f);
		}

		m_prefabs["m_recordFlag"] = new GameObject("m_recordFlag");
		Engine.m_makingPrefabs = false;
	}

	static void SplashScreen(int nextLevel)
	{
		MainCamera(0f, 0f);
		Splash splash = Fill(new GameObject("Splash").AddComponent<Splash>());
		splash.timeToDisplayImage = 2f;
		splash.nextLevelToLoad = nextLevel;
	}

	static void StartMenuScreen()
	{
		Background(MainCamera(0f, 0f), false);
		Fill(new GameObject("Start Menu").AddComponent<StartMenu>());
	}

	static void CreditsScreen()
	{
		MainCamera(0f, 0f);
		new GameObject("Credits").AddComponent<Credits>();
	}

	static void Game()
	{
		GameObject anora = new GameObject("Anora");
		anora.transform.position = new Vector3(0f, 2.83f, 0f);
		anora.AddComponent<Rigidbody2D>();
		CircleCollider2D collider = anora.AddComponent<CircleCollider2D>();
		collider.radius = 0.18f;
		collider.center = new Vector2(0.02f, -0.07f);
		anora.AddComponent<Animator>();

		GameObject snow = new GameObject("Snow Particles");
		snow.transform.SetParent(anora.transform);

		AnoraMovement movement = anora.AddComponent<AnoraMovement>();
		movement.m_snowParticles = snow;
		Fill(movement);

		Tutorial tutorial = Fill(anora.AddComponent<Tutorial>());
		tutorial.m_tutorialText = new List<string> { "Tap to jump", "Tap again in the air to flip", "Swipe down to duck", "Tap to go on" };
		tutorial.m_tutorialTextPC = new List<string> { "Press Up to jump", "Press Up again in the air to flip", "Press Down to duck", "Click to go on" };
		tutorial.m_endTypes = new List<string> { "Jump", "Flip", "Duck", "Tap" };
		tutorial.MINIMUM_TIMESCALE = 0.3f;

		Fill(anora.AddComponent<LevelGeneration>());

		GameObject camera = MainCamera(2f, 2.83f);
		camera.AddComponent<CameraMovement>().target = anora.transform;
		camera.AddComponent<ParallaxCamera>();
		Background(camera, true);

		// Where LevelGeneration's first segment follows on: the last of them at (20.48, -5.12)
		float[] heights = { 0f, 0f, -2.56f, -5.12f };

		for (int i = 0; i < 4; i++)
		{
			Segment("WorldStart" + i, 10.24f * (i - 1), heights[i]);
		}
	}

	static GameObject MainCamera(float x, float y)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(x, y, -10f);
		camera.AddComponent<Camera>();

		return camera;
	}

	// Three layers that the spawner copies one width (spawnLocation) ahead as they move left by their factor
	static void Background(GameObject camera, bool cameraMoves)
	{
		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(camera.transform.position.x, 0f, 10f);

		ParallaxBackground parallaxBackground = background.AddComponent<ParallaxBackground>();
		parallaxBackground.m_cameraMoves = cameraMoves;
		background.AddComponent<FollowX>().mainCamera = camera.transform;

		ParallaxSpawner spawner = background.AddComponent<ParallaxSpawner>();
		spawner.parallaxBackground = parallaxBackground;
		spawner.CameraX = camera.GetComponent<Camera>();
		spawner.spawnLocation = 20.48f;

		float[] factors = { -0.02f, -0.05f, -0.1f };
		ParallaxLayer[] layers = new ParallaxLayer[3];

		for (int i = 0; i < 3; i++)
		{
			GameObject layer = new GameObject("Layer" + i);
			layer.transform.SetParent(background.transform);
			layer.transform.localPosition = new Vector3(1f, 0f, 0f);
			layers[i] = layer.AddComponent<ParallaxLayer>();
			layers[i].parallaxFactor = factors[i];
		}

		spawner.Parallax0 = layers[0];
		spawner.Parallax1 = layers[1];
		spawner.Parallax2 = layers[2];
	}

	// A blank segment: a "World" box, and the "Level Spawner" trigger past the end of the segment before it
	static GameObject Segment(string name, float x, float y)
	{
		GameObject segment = Box("World", name, x, y, SEGMENT_WIDTH, SEGMENT_HEIGHT, false);
		Box("Level Spawner", "Level Spawner", x + 6f, y + SEGMENT_HEIGHT / 2f, 0.5f, 10f, true).transform.SetParent(segment.transform);

		return segment;
	}

	// A box collider with a tag and name; a "World" one goes on layer World
	public static GameObject Box(string tag, string name, float x, float y, float width, float height, bool trigger)
	{
		GameObject box = new GameObject(name);
		box.tag = tag;
		box.layer = tag == "World" ? WORLD_LAYER : 0;
		box.transform.position = new Vector3(x, y, 0f);

		BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		collider.isTrigger = trigger;

		return box;
	}

	// Fills each public field left empty: textures, clips and styles as blank placeholders named after the field,
	// texture lists (the badges) with five, prefabs by the field's name
	static T Fill<T>(T behaviour) where T : MonoBehaviour
	{
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;

			if (field.GetValue(behaviour) != null)
			{
				continue;
			}

			if (type == typeof(List<Texture>))
			{
				List<Texture> textures = new List<Texture>();

				for (int i = 0; i < 5; i++)
				{
					textures.Add(new Texture { name = field.Name + i });
				}

				field.SetValue(behaviour, textures);
			}
			else if (type == typeof(GameObject))
			{
				field.SetValue(behaviour, m_prefabs[field.Name]);
			}
			else if (type == typeof(GUIStyle) || type == typeof(AudioClip) || typeof(Texture).IsAssignableFrom(type))
			{
				object placeholder = Activator.CreateInstance(type, true);
				UnityEngine.Object asset = placeholder as UnityEngine.Object;

				if (asset != null)
				{
					asset.name = field.Name;
				}

				field.SetValue(behaviour, placeholder);
			}
		}

		return behaviour;
	}
}
