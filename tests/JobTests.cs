// One test for each job in the game, in the order the game meets them.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the example host's levels through the Player helpers and checks, job by job, what the
/// game's scripts leave behind: the level loaded, the labels and textures drawn in the last frame,
/// the sounds played, the Animator bools, the bodies' motion and the saved PlayerPrefs. Taps use
/// pixels from the top-left of a 1920 by 1080 screen, so (960, 540) is its centre. Engine.Frame and
/// Player.Wait advance whole frames of 1/60 s of real time. A level asked for in a frame is built
/// only at that frame's end.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void SplashScreensPassOnAfterTheirTimeOrATap()
	{
		Load(0);
		Assert.True(Drew("imageToDisplay"));
		// Wait(1.9) runs round(1.9 × 60) = 114 frames, short of the 2 s that Levels gives each
		// splash; the 12 frames after it pass that time.
		Player.Wait(1.9f);
		Assert.Equal(0, Application.loadedLevel);
		Player.Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Player.Tap(960, 540);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ATapOnTheMenuStartsTheGameButNotInItsCorners()
	{
		Load(2);
		// Neither tap may start the game.
		Player.Tap(100, 100);
		Player.Tap(1260, 850);
		Assert.Equal(2, Application.loadedLevel);
		Player.Tap(960, 540);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void TheToggleTurnsTheTutorialOffForTheGame()
	{
		Load(2);
		Player.Tap(1765, 985);
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial", 1));
		// The static flag is set back to true before the game loads, yet the test still expects no
		// tutorial text and normal time.
		Tutorial.m_tutorialIsEnabled = true;
		Load(3);
		Meet("Tutorial");
		Player.Wait(0.5f);
		Assert.DoesNotContain("Tap to jump", Labels);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheCreditsButtonShowsTheCreditsAndATapReturns()
	{
		Load(2);
		Player.Tap(1583, 1000);
		Assert.Equal(4, Application.loadedLevel);
		Player.Tap(960, 540);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TheBadgesButtonShowsTheBadgesUntilTheNextTap()
	{
		Load(2);
		Player.Tap(1425, 1000);
		Assert.True(Drew("m_badgesBackground"));
		Player.Tap(960, 540);
		// The tap's click closes the badges; the frame after it is the first to draw without them.
		Engine.Frame();
		Assert.False(Drew("m_badgesBackground"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AnoraRunsOnTheGroundTurnsToItAndTheCameraFollows()
	{
		Load(3);
		// Tilted by 30°, she must turn back to level ground within the 3 s that follow.
		Body.rotation = 30f;
		Player.Wait(3f);
		Assert.InRange(Body.velocity.magnitude, 2f, 3.001f);
		Assert.InRange(Body.position.y, 2.8f, 2.85f);
		Assert.Equal(0f, Body.rotation, 2);
		// The camera is built at x 2 while she starts at x 0, so it keeps that 2-unit lead.
		Assert.Equal(Body.position.x + 2f, Camera.main.transform.position.x, 3);
		Assert.Contains(Mathf.Floor(Body.position.x) + "m", Labels);
	}

	[Fact]
	public void ASwipeUpOrTapJumpsASecondFlipsAThirdDoesNothing()
	{
		Load(3);
		Player.Wait(0.5f);
		Player.Swipe(true, 100f);
		Assert.True(AnoraMovement.m_justJumped);
		Assert.True(Animated(Anora, "m_justJumped"));
		// The Tap's first frame has a touch that begins, which Input also reports as a left mouse
		// press.
		Player.Tap(960, 540);
		Assert.True(Animated(Anora, "m_justFlipped"));
		float rising = Body.velocity.y;
		Player.Tap(960, 540);
		Assert.True(Body.velocity.y < rising);
		Until(() => !AnoraMovement.m_justJumped);
		Assert.Contains("m_landingSound", Engine.m_sounds);
		Assert.True(Animated(Anora, "m_justLanded"));
		// Her first child is the "Snow Particles" object that Levels parents to her.
		Assert.True(Anora.transform.GetChild(0).gameObject.activeInHierarchy);
		Player.Wait(0.2f);
		Player.Tap(960, 540);
		Assert.True(AnoraMovement.m_justJumped);
		Assert.False(AnoraMovement.m_justFlipped);
	}

	[Fact]
	public void ASwipeDownDucksForASecondButNotShortOrInAJump()
	{
		Load(3);
		Player.Wait(0.5f);
		CircleCollider2D collider = Anora.GetComponent<CircleCollider2D>();
		Player.Swipe(false, 100f);
		Assert.True(Animated(Anora, "m_justDucked"));
		// Ducking halves the 0.18 radius that Levels gives her collider.
		Assert.Equal(0.09f, collider.radius);
		Player.Wait(1.1f);
		Assert.Equal(0.18f, collider.radius);
		// A 50-pixel swipe and the 100-pixel one after it both leave her not ducking.
		Player.Swipe(false, 50f);
		Assert.False(Animated(Anora, "m_justDucked"));
		Player.Swipe(false, 100f);
		Assert.False(Animated(Anora, "m_justDucked"));
	}

	[Fact]
	public void KeysAndMouseButtonsJumpFlipAndDuck()
	{
		Load(3);
		Player.Wait(0.5f);
		Player.Key(KeyCode.W);
		Assert.True(AnoraMovement.m_justJumped);
		Player.Mouse(0);
		Assert.True(AnoraMovement.m_justFlipped);
		Player.Key(KeyCode.S);
		// S in the air, just after the flip, must not duck.
		Assert.False(Animated(Anora, "m_justDucked"));
		Player.Wait(1.5f);
		Player.Key(KeyCode.UpArrow);
		Assert.True(AnoraMovement.m_justJumped);
		Player.Wait(1.5f);
		Player.Key(KeyCode.DownArrow);
		Assert.True(Animated(Anora, "m_justDucked"));
		Player.Wait(1.1f);
		Player.Mouse(1);
		Assert.True(Animated(Anora, "m_justDucked"));
	}

	[Fact]
	public void AGarlandCarriesHerOverAPitUntilSheDucks()
	{
		Load(3);
		// The garland spans x 9 to 17. Past x 10.24 only WorldStart2 lies beneath, its top at y 0
		// rather than 2.56, so without the garland she would fall there.
		GameObject garland = Player.Put("Garland", "garland", 13f, 2.95f, 8f, 0.1f, true);
		Until(() => Body.position.x > 12f);
		Assert.False(garland.collider2D.isTrigger);
		Assert.InRange(Body.position.y, 2.7f, 2.85f);
		Player.Swipe(false, 100f);
		Player.Wait(0.5f);
		Assert.True(garland.collider2D.isTrigger);
		Assert.True(Body.position.y < 2f);
	}

	[Fact]
	public void AnOrbIsCountedPlaysItsSoundAndGoes()
	{
		Load(3);
		GameObject orb = Player.Put("Energy Orb", "orb", 3f, 2.8f, 0.3f, 0.3f, true);
		Player.Wait(1.5f);
		// Running at about 2 to 3 units a second from x 0, she reaches the orb at x 3 within the
		// 1.5 s.
		Assert.True(orb == null);
		Assert.Contains("m_pickupSound", Engine.m_sounds);
		Assert.Contains("1", Labels);
	}

	[Theory]
	[InlineData("RockLog", true, "m_isDead")]
	[InlineData("Pit Trigger", true, null)]
	[InlineData("Rock", false, "m_isDeadSplat")]
	[InlineData("Yak", false, "m_isDeadSplat")]
	public void ObstaclesKillHerAndTheScoreboardFollows(string tag, bool trigger, string animation)
	{
		Load(3);
		GameObject obstacle = Player.Put(tag, "obstacle", 3f, 2.8f, 0.5f, 1f, trigger);
		Until(() => AnoraMovement.m_isDead);
		Assert.True(animation == null || Animated(Anora, animation));
		Assert.DoesNotContain("Distance:", Labels);
		// The scoreboard is not drawn in the frame she dies, but it is drawn 27 frames later.
		Player.Wait(0.45f);
		Assert.Contains("Distance:", Labels);

		if (tag == "Yak")
		{
			Assert.Contains("m_yakSound", Engine.m_sounds);
			Assert.Equal(0f, obstacle.GetComponent<Animator>().speed);
		}
	}

	[Fact]
	public void YaksJumpedAreCountedBirdsFlyOffTowersSound()
	{
		Load(3);
		// Put parents the yak to the "World" box found below it and gives it YakMovement.
		Player.Put("Yak", "yak", 2f, 3.2f, 0.5f, 1f, true);
		GameObject bird = Player.Put("Bird", "bird", 3f, 2.8f, 0.3f, 0.3f, true);
		Player.Put("Tower", "tower", 4f, 2.8f, 0.3f, 0.3f, true);
		Player.Wait(2f);
		Assert.True(bird.rigidbody2D.velocity.x >= 2f);
		Assert.True(Animated(bird, "m_isFlying"));
		Assert.Contains("m_towerSound", Engine.m_sounds);
		Die();
		// The yak she passed is saved as one yak jumped once she has died.
		Assert.Equal(1, PlayerPrefs.GetInt("yaks"));
	}

	[Fact]
	public void TheScoreboardShowsTheRunSavesRecordsAndLeadsOn()
	{
		Load(3);
		Player.Put("Energy Orb", "orb", 3f, 2.8f, 0.3f, 0.3f, true);
		DieAt(7f, "log");
		float distance = PlayerPrefs.GetFloat("distance");
		// One orb gives a score of distance × 1.1. Seven labels are expected in this order.
		string[] expected = { "Distance:", Mathf.Floor(distance) + "m", "New Record!", "Orbs Collected:", "1", "Score:", Mathf.Floor(distance * 1.1f).ToString() };
		Assert.Equal(expected, Labels);
		Assert.Equal(1, PlayerPrefs.GetInt("orbs"));
		Assert.Equal(distance * 1.1f, PlayerPrefs.GetFloat("score"), 3);
		// The two taps at y 787 hit the scoreboard's restart and menu buttons.
		Player.Tap(960, 787);
		Assert.Equal(3, Application.loadedLevel);
		// One frame after the restart, the new level has run its first frame before she dies
		// again.
		Engine.Frame();
		Die();
		Player.Tap(587, 787);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CumulativeCountsRaiseBadgesShownOnTheScoreboard()
	{
		Load(3);
		// The log is named "64_rock_hos". After this first death the count saved under "rocks
		// achievement" is still 0.
		DieAt(3f, "64_rock_hos");
		Assert.Equal(0, PlayerPrefs.GetInt("rocks achievement"));
		Player.Tap(1332, 787);
		Engine.Frame();
		Assert.True(Drew("m_badgesBackground"));
		Assert.True(Drew("m_rockAchievement0"));
		Assert.False(Drew("m_yakAchievement0"));
		Load(3);
		DieAt(3f, "64_rock_hos");
		// A second death on the same log raises the saved count to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("rocks"));
	}

	[Fact]
	public void TheHudCountsDownToTheRecordWhoseFlagIsPlacedNear()
	{
		// The record is set before the level loads, and by x 1 the HUD already counts down to
		// "11m".
		PlayerPrefs.SetFloat("distance", 12f);
		Load(3);
		Player.Wait(0.1f);
		Assert.Contains("11m", Labels);
		Assert.DoesNotContain(Engine.m_objects, o => o.name == "m_recordFlag");
		Until(() => Body.position.x > 2.1f);
		GameObject flag = Engine.m_objects.Single(o => o.name == "m_recordFlag");
		Assert.Equal(12f, flag.transform.position.x, 1);
		Until(() => Body.position.x > 12.1f);
		Assert.Contains("New Record!", Labels);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeRestartOrExit()
	{
		Load(3);
		Player.Wait(0.5f);
		Player.Key(KeyCode.Escape);
		float x = Body.position.x;
		// With timeScale at 0, Engine's game time stops, so no fixed step runs and her body cannot
		// move even as real frames pass.
		Player.Wait(1f);
		Assert.Equal(x, Body.position.x);
		Assert.True(Drew("m_pauseScreen"));
		Player.Tap(960, 787);
		// Straight after the resume tap time is still stopped; it runs again one frame later.
		Assert.Equal(0f, Time.timeScale);
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Player.Tap(75, 75);
		Assert.Equal(0f, Time.timeScale);
		// While paused, the restart and menu buttons sit at the same places as on the scoreboard.
		Player.Tap(1332, 787);
		Assert.Equal(3, Application.loadedLevel);
		Player.Key(KeyCode.Escape);
		Player.Tap(587, 787);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void DifficultyGrowsWithTheDistanceUpToItsCap()
	{
		Load(3);
		Player.Wait(2f);
		// Difficulty is 0.3 plus 0.0004 a unit run. It reaches its 0.7 cap at x 1000, so x 1500
		// must read exactly 0.7.
		Assert.Equal(0.3f + Body.position.x * 0.0004f, LevelGeneration.m_difficulty, 4);
		Body.position = new Vector2(1500f, 2.83f);
		Engine.Frame();
		Assert.Equal(0.7f, LevelGeneration.m_difficulty);
	}

	[Fact]
	public void ASpawnerPlacesTheNextSegmentAndTheOldestGoes()
	{
		Load(3);
		GameObject oldest = GameObject.Find("WorldStart0");
		Until(() => GameObject.Find("HOSTutorial1") != null);
		Vector3 position = GameObject.Find("HOSTutorial1").transform.position;
		// The new segment sits one half-width (10.24) past WorldStart3 at (20.48, -5.12) and 2.56
		// lower.
		Assert.Equal(30.72f, position.x, 3);
		Assert.Equal(-7.68f, position.y, 3);
		Engine.Frame();
		// The oldest segment is destroyed one frame after the new one appears.
		Assert.True(oldest == null);
	}

	[Fact]
	public void ATutorialTriggerShowsItsTextSlowsTimeAndWaitsForItsAction()
	{
		Load(3);
		Player.Wait(0.3f);
		Meet("Tutorial");
		Player.Wait(0.5f);
		Assert.Contains("Tap to jump", Labels);
		// Time slows toward the 0.3 minimum that Levels gives the tutorial.
		Assert.True(Time.timeScale <= 0.35f);
		// Only the action the text asks for, a jump, ends the step; a duck is ignored.
		Player.Swipe(false, 100f);
		Assert.False(Animated(Anora, "m_justDucked"));
		Player.Tap(960, 540);
		Assert.True(AnoraMovement.m_justJumped);
		Assert.DoesNotContain("Tap to jump", Labels);
		Player.Wait(0.5f);
		Assert.Equal(1f, Time.timeScale, 3);
	}

	[Fact]
	public void AYakWalksToAndFroOnItsPlatformUntilFrozen()
	{
		Load(3);
		Player.Put("World", "platform", 3f, 6f, 2f, 0.5f, false);
		// The platform spans x 2 to 4. Put's downward cast finds it before the ground, so the yak
		// walks on it.
		GameObject yak = Player.Put("Yak", "yak", 3f, 6.5f, 0.4f, 0.4f, false);
		float facing = yak.transform.localScale.x;
		float least = 3f, most = 3f;
		bool turned = false;

		// For 1200 frames (20 s) the test records the yak's leftmost and rightmost x and whether
		// its facing ever flipped.
		for (int i = 0; i < 1200; i++)
		{
			Engine.Frame();
			least = System.Math.Min(least, yak.transform.position.x);
			most = System.Math.Max(most, yak.transform.position.x);
			turned |= yak.transform.localScale.x != facing;
		}

		Assert.True(turned);
		Assert.InRange(least, 1.9f, 2.5f);
		Assert.InRange(most, 3.5f, 4.1f);
		// With its velocity zeroed and its Animator stopped, the yak stays frozen in place.
		yak.rigidbody2D.velocity = Vector2.zero;
		yak.GetComponent<Animator>().speed = 0f;
		Vector3 position = yak.transform.position;
		Player.Wait(1f);
		Assert.Equal(position.x, yak.transform.position.x);
	}

	[Fact]
	public void TheBackgroundFollowsLayersMoveByTheirFactorAndAreRespawned()
	{
		Load(3);
		Player.Wait(2f);
		ParallaxBackground background = GameObject.Find("Background").GetComponent<ParallaxBackground>();
		float cameraX = Camera.main.transform.position.x;
		Assert.Equal(cameraX, background.transform.position.x, 1);
		// The layer starts at local x 1 and the camera at x 2, so after the camera has moved d
		// units the layer sits at 1 − 0.02d.
		Assert.Equal(1f - 0.02f * (cameraX - 2f), background.parallaxLayers0[0].transform.localPosition.x, 3);

		// The menu's background has a fixed camera.
		Load(2);
		background = GameObject.Find("Background").GetComponent<ParallaxBackground>();
		ParallaxLayer first = background.parallaxLayers2[0];
		Player.Wait(4f);
		// Within 4 s the first slowest layer is destroyed, and a newer copy sits to the right of
		// the one left.
		Assert.True(first == null);
		Assert.Equal(2, background.parallaxLayers2.Count);
		Assert.True(background.parallaxLayers2[1].transform.localPosition.x > background.parallaxLayers2[0].transform.localPosition.x);
	}
}
