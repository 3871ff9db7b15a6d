// The example host: does the engine's part for the game's scripts. It loads level 0, then reads commands from
// standard input, one a line, and after each prints what a player would see.
// Usage: dotnet run --project example [PREFS-FILE] < commands.txt   (PlayerPrefs are kept in PREFS-FILE)
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

static class Program
{
	const string USAGE = "commands: wait S | tap X Y | swipe up|down [PIXELS] | key NAME | mouse 0|1 | put TAG NAME X Y W H [trigger]";

	static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.path = args.Length > 0 ? args[0] : "anora-prefs.txt";
		Levels.Register();
		Engine.Load(0);
		Show("start");

		string line;

		while ((line = Console.ReadLine()) != null)
		{
			// Words, or "quoted words" for tags such as "Energy Orb"
			string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();

			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}

			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(USAGE);

				continue;
			}

			Show(line);
		}

		// As Unity saves the PlayerPrefs when the game quits
		PlayerPrefs.Save();
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				Player.Wait(Number(words[1]));
				break;
			case "tap":
				Player.Tap(Number(words[1]), Number(words[2]));
				break;
			case "swipe":
				Player.Swipe(words[1] == "up", words.Length > 2 ? Number(words[2]) : 100f);
				break;
			case "key":
				Player.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "mouse":
				Player.Mouse(int.Parse(words[1]));
				break;
			case "put":
				Player.Put(words[1], words[2], Number(words[3]), Number(words[4]), Number(words[5]), Number(words[6]), words.Length > 7 && words[7] == "trigger");
				break;
			default:
				throw new FormatException();
		}

		// One more frame, to show what the command did
		Engine.Frame();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The level, what the last frame drew, the sounds and loads since the command before, and each body
	static void Show(string command)
	{
		Console.WriteLine("> " + command);
		Console.WriteLine("level " + Application.loadedLevel + "  loaded: " + string.Join(", ", Engine.m_loaded) + "  sounds: " + string.Join(", ", Engine.m_sounds));

		foreach (Drawn drawn in Engine.m_drawn)
		{
			string what = drawn.m_kind == "label" ? "\"" + drawn.m_what + "\"" : drawn.m_what;
			Console.WriteLine($"  {drawn.m_kind} {what} at {drawn.m_rect.x:0.#}, {drawn.m_rect.y:0.#} ({drawn.m_rect.width:0.#} x {drawn.m_rect.height:0.#})");
		}

		foreach (GameObject gameObject in Engine.m_objects.Where(o => o.rigidbody2D != null))
		{
			Animator animator = gameObject.GetComponent<Animator>();
			string bools = animator == null ? "" : string.Join(" ", animator.m_bools.Where(b => b.Value).Select(b => b.Key));
			Vector2 position = gameObject.rigidbody2D.position;
			Console.WriteLine($"  {gameObject.name} x {position.x:0.00} y {position.y:0.00} {bools}");
		}

		Engine.m_sounds.Clear();
		Engine.m_loaded.Clear();
	}
}
