// The rules that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// The thirteen segments expected right after the eight tutorial segments, so the fixed opening
	/// is 21 placements long, which is why later checks start at index 21.
	/// </summary>
	static readonly string[] RAMP_UP = { "HOS1024Slope1_1", "HOSTransAtoP1024", "HOSPuzE2_1", "HOSTransAtoP1024", "HOS1024Slope5_1", "HOS1024Slope2_2", "HOSSlopeAToB", "HOSSlopeB4_1", "HOSSlopeB2_1", "HOSTransBToP", "HOSPuzM2_1", "HOSTransBToP", "HOSSlopeBToA" };

	// A segment's half width, its drop from where the segment before ends, and where it ends below its own position
	static float[] Shape(string name)
	{
		// These three are exact-name matches; each ends 2.56 below its own position, and that
		// offset is added to the next segment's drop.
		if (name == "HOSTutorial7" || name == "HOS1024Slope3_1" || name == "HOS1024Slope4_1")
			return new[] { 5.12f, 0f, -2.56f };
		if (name.StartsWith("HOSPuz"))
			return new[] { 10.24f, -5.12f, 0f };
		if (name == "HOSTransAtoP")
			return new[] { 2.56f, -1.28f, 0f };
		if (name == "HOSTransBToP" || name == "HOSSlopeAToB" || name == "HOSSlopeBToA" || name == "HOSSlopeB1_1" || name == "HOSSlopeB5_1")
			return new[] { 5.12f, -5.12f, 0f };

		return new[] { 5.12f, -2.56f, 0f };
	}

	// Slopes (S), the A-to-P transitions (A) round an easy puzzle (E), the slope down to B (X), B slopes (B),
	// the B-to-P transitions (T) round a medium puzzle (M), and the slope back to A (Y)
	static string Token(string name)
	{
		string[] prefixes = { "HOS1024Slope", "HOSTransAtoP", "HOSPuzE", "HOSSlopeAToB", "HOSSlopeBToA", "HOSSlopeB", "HOSTransBToP", "HOSPuzM" };

		// FindIndex takes the first prefix that matches, so the A-to-B and B-to-A slopes must stay
		// ahead of "HOSSlopeB" or they would count as B slopes. A name matching no prefix gives -1
		// and the indexer throws, so Token is only called on names past the opening 21.
		return "SAEXYBTM"[System.Array.FindIndex(prefixes, p => name.StartsWith(p))].ToString();
	}

	/// <summary>
	/// Each case runs the whole generation at one difficulty and names the token that difficulty
	/// must never produce.
	/// </summary>
	[Theory]
	[InlineData(0f, "X")]
	[InlineData(1f, "A")]
	public void LevelGenerationFollowsTheChainsAtTheirOffsetsWithNoRepeatInAChain(float difficulty, string neverChosen)
	{
		Load(3);
		LevelGeneration.m_difficulty = difficulty;
		GameObject last = GameObject.Find("WorldStart3");
		// The start piece is treated as a segment of half width 5.12 that ends level with its
		// position.
		float[] lastShape = { 5.12f, 0f, 0f };
		List<string> names = new List<string>();
		string chains = "";

		// The loop stops only once 150 segments exist and the token string ends on a chain
		// boundary, so the whole-string pattern below can match.
		while (names.Count < 150 || !Regex.IsMatch(chains, "(AEA|X|Y|TMT)$"))
		{
			GameObject[] before = Engine.m_objects.ToArray();
			// Touching the first child collider of the newest segment must spawn exactly one new
			// World object; Single fails on none or several.
			Engine.Send(Anora, "OnTriggerEnter2D", last.transform.GetChild(0).collider2D);
			GameObject placed = Engine.m_objects.Except(before).Single(o => o.tag == "World");
			float[] shape = Shape(placed.name);
			// Adjacent half widths add up: a segment at x 0 followed by a default one puts the new
			// one at 10.24, checked to three decimals.
			Assert.Equal(last.transform.position.x + lastShape[0] + shape[0], placed.transform.position.x, 3);
			// After HOSTutorial7, which ends 2.56 low, a default segment dropping 2.56 sits 5.12
			// below it.
			Assert.Equal(last.transform.position.y + lastShape[2] + shape[1], placed.transform.position.y, 3);
			names.Add(placed.name);
			chains += names.Count > 21 ? Token(placed.name) : "";
			last = placed;
			lastShape = shape;
		}

		Assert.Equal(Enumerable.Range(1, 8).Select(i => "HOSTutorial" + i).Concat(RAMP_UP), names.Take(21));
		// Every chain is two to four slopes, then either an easy puzzle framed by A transitions or
		// a drop to B with B runs and medium puzzles before climbing back; the run may stop
		// partway through a B section.
		Assert.Matches("^(S{2,4}(AEA|X(B{2,4}TMT)*B{2,4}Y))*(S{2,4}X(B{2,4}TMT)*)?$", chains);
		Assert.DoesNotContain(neverChosen, chains);

		// A chain of slopes is each slope at most once
		for (int start = 21, end; start < names.Count; start = end)
		{
			string token = Token(names[start]);
			for (end = start + 1; end < names.Count && Token(names[end]) == token; end++);
			Assert.Equal(end - start, names.Skip(start).Take(end - start).Distinct().Count());
		}
	}

	[Fact]
	public void SpeedIsHeldBetweenTheLimitsAndStickToGroundKeepsHerDown()
	{
		Load(3);
		Player.Wait(0.5f);
		// A speed of 8 must be cut to just under 5 within a tenth of a second.
		Body.velocity = new Vector2(8f, 0f);
		Player.Wait(0.1f);
		Assert.InRange(Body.velocity.magnitude, 4.9f, 5f);
		// Lifted 0.05 off the ground, she must be pulled back to ground height within 0.05
		// seconds.
		Body.position += new Vector2(0f, 0.05f);
		Player.Wait(0.05f);
		Assert.InRange(Body.position.y, 2.8f, 2.83f);
		Body.velocity = new Vector2(1f, 0f);
		Player.Wait(0.1f);
		Assert.InRange(Body.velocity.magnitude, 2f, 2.5f);
		// A backward push ends moving forward at the lower speed bound.
		Body.velocity = new Vector2(-1f, 0f);
		Player.Wait(0.1f);
		Assert.InRange(Body.velocity.x, 2f, 2.5f);
		Player.Tap(960, 540);
		Assert.True(AnoraMovement.m_justJumped);
	}

	[Fact]
	public void EachBadgeRisesAtItsThreshold()
	{
		// Each counter is set so this one run carries it over; cliffs starts with its badge
		// already at 2.
		PlayerPrefs.SetInt("rocks", 2);
		PlayerPrefs.SetInt("rocks achievement", 0);
		PlayerPrefs.SetInt("yaks", 4);
		PlayerPrefs.SetInt("yaks achievement", 0);
		PlayerPrefs.SetInt("orbsCumulative", 99);
		PlayerPrefs.SetInt("orbs achievement", 0);
		PlayerPrefs.SetFloat("distanceCumulative", 999f);
		PlayerPrefs.SetInt("cliffs", 9);
		PlayerPrefs.SetInt("cliffs achievement", 2);
		Load(3);
		Player.Put("Yak", "yak", 2f, 3.2f, 0.5f, 1f, true);
		Player.Put("Energy Orb", "orb", 3f, 2.8f, 0.3f, 0.3f, true);
		DieAt(4f, "64_rock_hos");
		Assert.Equal(1, PlayerPrefs.GetInt("rocks achievement"));
		Assert.Equal(1, PlayerPrefs.GetInt("yaks achievement"));
		Assert.Equal(1, PlayerPrefs.GetInt("orbs achievement"));
		Assert.Equal(2, PlayerPrefs.GetInt("distance achievement"));
		Load(3);
		Meet("Pit Trigger");
		Until(() => AnoraMovement.m_isDead);
		Assert.Equal(3, PlayerPrefs.GetInt("cliffs achievement"));
		// A second death by the pit leaves the rock badge where it was.
		Assert.Equal(1, PlayerPrefs.GetInt("rocks achievement"));
	}

	[Fact]
	public void ARecordIsKeptUnlessBeatenAndOnlyABeatenOneIsShown()
	{
		PlayerPrefs.SetFloat("distance", 100f);
		PlayerPrefs.SetInt("orbs", 1);
		PlayerPrefs.SetFloat("score", 1000f);
		Load(3);
		Player.Put("Energy Orb", "orb", 2f, 2.8f, 0.3f, 0.3f, true);
		Player.Put("Energy Orb", "orb", 3f, 2.8f, 0.3f, 0.3f, true);
		DieAt(4f, "log");
		float distance = PlayerPrefs.GetFloat("distanceCumulative");
		// Only the orb count beats its old record, so "New Record!" follows the orbs line and the
		// score shown is the floored distance times 1.2.
		string[] expected = { "Distance:", Mathf.Floor(distance) + "m", "Orbs Collected:", "2", "New Record!", "Score:", Mathf.Floor(distance * 1.2f).ToString() };
		Assert.Equal(expected, Labels);
		// Unbeaten distance and score records stay as they were.
		Assert.Equal(100f, PlayerPrefs.GetFloat("distance"));
		Assert.Equal(2, PlayerPrefs.GetInt("orbs"));
		Assert.Equal(1000f, PlayerPrefs.GetFloat("score"));
	}

	[Fact]
	public void EachTutorialHoldsBackTheOtherInputsUntilItsActionAndTheLastTurnsItOff()
	{
		Load(3);
		Player.Wait(0.3f);
		Meet("Tutorial");
		Player.Wait(0.3f);
		Player.Tap(960, 540);
		Meet("Tutorial");
		Player.Wait(0.1f);
		Assert.Contains("Tap again in the air to flip", Labels);
		// While the flip tutorial waits, a swipe must not make her duck.
		Player.Swipe(false, 100f);
		Assert.False(Animated(Anora, "m_justDucked"));
		Player.Tap(960, 540);
		Assert.True(AnoraMovement.m_justFlipped);
		Player.Wait(2f);
		Meet("Tutorial");
		Player.Wait(0.3f);
		Player.Tap(960, 540);
		Assert.False(AnoraMovement.m_justJumped);
		Player.Swipe(false, 100f);
		Assert.DoesNotContain("Swipe down to duck", Labels);
		Player.Wait(1.5f);
		Meet("Tutorial");
		Player.Wait(0.3f);
		// With a default of 1, an unset key counts as the tutorial still being on.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial", 1));
		Player.Tap(960, 540);
		Assert.False(AnoraMovement.m_justJumped);
		Assert.DoesNotContain("Tap to go on", Labels);
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial", 1));
	}

	[Fact]
	public void DisableInputBlocksTapsAndADeathEndsTheTutorialAndRestoresTime()
	{
		Load(3);
		Player.Wait(0.3f);
		Meet("DisableInput");
		Player.Wait(0.1f);
		Player.Tap(960, 540);
		Assert.False(AnoraMovement.m_justJumped);
		Meet("Tutorial");
		Player.Wait(0.5f);
		// An open tutorial slows time, and the death must restore both the time scale and the
		// fixed step.
		Assert.True(Time.timeScale < 1f);
		Die();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.DoesNotContain("Tap to jump", Labels);
	}

	[Fact]
	public void ResizeGuiScalesRectsAndTapsToTheScreen()
	{
		// At half width and two thirds height, x scales by 0.5 and y by 0.667, so 1800, 10, 100,
		// 60 become 900, 6.667, 50, 40.
		Screen.width = 960;
		Screen.height = 720;

		try
		{
			Rect rect = AnoraMovement.ResizeGUI(new Rect(1800f, 10f, 100f, 60f));
			Assert.Equal(new[] { 900f, 6.667f, 50f, 40f }, new[] { rect.x, rect.y, rect.width, rect.height }.Select(f => (float)System.Math.Round(f, 3)));
			Assert.Equal(720f / 1080f, AnoraMovement.scaleFont);
			Load(2);
			Player.Tap(791f, 666f);
			Assert.Equal(4, Application.loadedLevel);
		}
		finally
		{
			// The default size is restored and the scale recomputed so later tests see unscaled
			// rects.
			Screen.width = 1920;
			Screen.height = 1080;
			AnoraMovement.ResizeGUI(new Rect());
		}
	}
}
