/*
 * Runs the player character of a side-scrolling runner on Unity's 2D physics. Update reads swipes,
 * taps and keys and turns them into a jump, one mid-air flip or a timed duck. FixedUpdate advances
 * the timers, clears animator flags once they expire, clamps speed and calls StickToGround to hold
 * the body on "World" ground. Collision and trigger callbacks handle landing, riding garlands,
 * pickups and death, and a death saves records and cumulative badge counters to PlayerPrefs, which
 * Start reads back in. OnGUI draws the HUD and pause menu in a 1920x1080 layout scaled by
 * ResizeGUI, then the scoreboard once the death countdown runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnoraMovement : MonoBehaviour
{
	
	
	// ========================
	// CONSTANTS
	// ========================
	private const float RADIANS_TO_DEGREES = 180.0f/Mathf.PI;
	
	// HORIZONTAL MOTION
	private const float MAX_MOVE_SPEED = 3.0f;
	/// <summary>
	/// FixedUpdate scales any velocity above MAX_MOVE_SPEED plus this, 5 units/s, back down to 5,
	/// while ground contact only accelerates up to 3.
	/// </summary>
	private const float SPEED_HARD_CAP_ADDITION = 2.0f;
	/// <summary>
	/// FixedUpdate and OnCollisionStay2D rescale the velocity up to this magnitude and keep its
	/// direction.
	/// </summary>
	private const float MIN_MOVE_SPEED = 2.0f;
	/// <summary>
	/// Speed gained per second of ground contact; each physics step adds
	/// ACCELERATION*fixedDeltaTime, e.g. 0.08 at a 0.02 s step.
	/// </summary>
	private const float ACCELERATION = 4.0f;
	/// <summary>
	/// Downward speed set when the player ducks through a garland they are riding.
	/// </summary>
	private const float FALL_FROM_GARLAND_SPEED = 1.5f;
	
	// JUMPING
	private const float JUMP_SPEED = 4.5f;
	
	// FLIPPING
	private const float FLIP_SPEED = 2.5f;
	
	// Substitute for a landing frame
	private const float JUMP_LENIENCY_TIME = 0.2f;
	/// <summary>
	/// AutoRotate scales this by 0.1, so airborne levelling turns at 30 degrees per second.
	/// </summary>
	private const float ROTATION_SPEED_DEGREES = 300f;
	/// <summary>
	/// Used twice: as the forward speed given to a stalled player, and as the boost added to x on
	/// landing from a jump.
	/// </summary>
	private const float LANDING_ACCELERATION = 2f;
	
	// ANIMATIONS
	private const float FLIP_DURATION = 0.741f;
	/// <summary>
	/// Starting value of m_timeUntilRespawn; once that countdown drops below zero, OnGUI shows the
	/// scoreboard instead of the HUD.
	/// </summary>
	private const float DEATH_ANIMATION_DURATION = 0.4f;
	/// <summary>
	/// The animator's m_justLanded flag is cleared once m_timeSinceLanded passes this.
	/// </summary>
	private const float LANDED_ANIMATION_DURATION = 0.6f;
	
	// CONTROLS
	private const float SWIPE_MIN_DISTANCE = 75f;
	
	// COLLIDER ADJUSTMENTS
	private const float COLLIDER_DEFAULT_RADIUS = 0.18f;
	/// <summary>
	/// Paired with COLLIDER_DUCKED_CENTER so the circle shrinks but keeps the same bottom edge.
	/// </summary>
	private const float COLLIDER_DUCKED_RADIUS = 0.09f;
	
	
	// ========================
	// FIELDS
	// ========================
	public GUIStyle m_font;
	public GUIStyle m_coloredFont;
	/// <summary>
	/// A duck lasts this long; m_duckTimer above it means not ducking, and jump and duck input are
	/// ignored until then.
	/// </summary>
	public const float DUCK_DURATION = 1f;

	/// <summary>
	/// True from a jump until a landing contact; it blocks StickToGround and the stall boost so the
	/// body can leave the ground.
	/// </summary>
	public static bool m_justJumped = false;
	/// <summary>
	/// Set by JumpOrFlip and cleared at the start of every FixedUpdate; OnCollisionEnter2D skips
	/// the landing branch while it is set.
	/// </summary>
	bool m_justJumpedThisFixedUpdate = false;
	
	/// <summary>
	/// Allows one flip per jump; landing clears it.
	/// </summary>
	public static bool m_justFlipped = false;
	/// <summary>
	/// Set when a contact ends and cleared on every stay contact; AutoRotate acts only while it is
	/// true.
	/// </summary>
	private bool m_isFlying = false;
	
	/// <summary>
	/// Static, so Start must reset it when the scene is loaded again.
	/// </summary>
	public static bool m_isDead = false;
	
	// SCORE
	private int m_orbsCollected = 0;
	public Texture m_scoreOrb;
	
	
	// DUCK TIMING
	public static float m_duckTimer = DUCK_DURATION*2;
	
	// PICKUP SOUNDS
	public AudioClip m_pickupSound;
	public AudioClip m_yakSound;
	public AudioClip m_towerSound;
	public AudioClip m_landingSound;
	
	// SCORE
	private Vector2 m_initialPosition;
	
	// COLLIDER
	private CircleCollider2D m_collider;
	
	// GARLAND
	private GameObject m_garlandGlidingAlong;
	/// <summary>
	/// Set when contact with a garland ends, so the next "World" contact plays landing effects even
	/// without a jump.
	/// </summary>
	private bool m_justLeftGarland = false;

	// ANIMATION
	private Animator anim; //References the animator component.
	/// <summary>
	/// Shown after landing on "World" ground and hidden on a jump or death.
	/// </summary>
	public GameObject m_snowParticles;
	
	// ANIMATION TIMING VARIABLES
	private float m_timeSinceLeftGround = 100f;
	/// <summary>
	/// Counts down in Update while dead; a negative value switches OnGUI to the scoreboard.
	/// </summary>
	private float m_timeUntilRespawn = DEATH_ANIMATION_DURATION;
	/// <summary>
	/// Starts above FLIP_DURATION so the flip animation flag stays off until the first flip.
	/// </summary>
	private float m_flipTimer = FLIP_DURATION + 1f;
	/// <summary>
	/// Starts at the limit, so the landed flag is cleared on the first FixedUpdate.
	/// </summary>
	private float m_timeSinceLanded = LANDED_ANIMATION_DURATION;
	
	// ========================
	// RECORD FLAG
	// ========================
	private float m_recordDistance = 0;
	/// <summary>
	/// Distance of the finished run, set in SetUpScoreboard and shown on the scoreboard.
	/// </summary>
	private float m_distanceTraveled = 0;
	/// <summary>
	/// Ratio of screen height to the 1080-pixel reference; every ResizeGUI call recomputes it.
	/// </summary>
	public static float scaleFont = Screen.height / 1080f;

	public GameObject m_recordFlag;
	/// <summary>
	/// Keeps the record flag to a single placement per run.
	/// </summary>
	private bool m_placedRecordFlag = false;
	public Texture m_recordFlagTexture;
	
	// ========================
	// SCOREBOARD
	// ========================
	bool m_orbRecord;
	/// <summary>
	/// These record flags are set only in SetUpScoreboard and each adds a "New Record!" label on
	/// the scoreboard.
	/// </summary>
	bool m_distanceRecord;
	bool m_scoreRecord;
	
	/// <summary>
	/// Distance times the orb multiplier, computed in SetUpScoreboard.
	/// </summary>
	float m_currentScore;
	
	int m_recordOrbsNumber;
	float m_recordScoreNumber;
	
	public Texture m_scoreBoard;
	
	// ========================
	// BADGES
	// ========================
	public Texture m_badgesButton;
	public Texture m_badgesBackground;
	public Texture m_blurredBackground;
	/// <summary>
	/// Chooses the badges panel or the score panel; the badge button toggles it.
	/// </summary>
	bool m_displayBadges = false;
	
	// SAVING CUMULATIVE RUNS
	int m_rocksHit = 0;
	/// <summary>
	/// Cumulative counters across runs, loaded in Start and saved in SetUpScoreboard.
	/// </summary>
	int m_yaksJumped = 0;
	int m_cliffsFallen = 0;
	int m_orbsCollectedCumulative = 0;
	float m_distanceCumulative = 0;
	
	// STORING BADGE ACHIEVEMENTS
	public List<Texture> m_yakAchievement;
	/// <summary>
	/// Indexed by the matching *AchievementNumber field; the counter milestones have five steps, so
	/// index 4 is the highest reached.
	/// </summary>
	public List<Texture> m_rockAchievement;
	public List<Texture> m_cliffAchievement;
	public List<Texture> m_distanceAchievement;
	public List<Texture> m_orbAchievement;
	
	/// <summary>
	/// -1 means no badge yet; each milestone passed moves the index up by one.
	/// </summary>
	int m_yakAchievementNumber = -1;
	int m_rockAchievementNumber = -1;
	int m_cliffAchievementNumber = -1;
	int m_distanceAchievementNumber = -1;
	int m_orbAchievementNumber = -1;
	
	/// <summary>
	/// Static; OnGUI sets it and Update skips input while it is true.
	/// </summary>
	public static bool m_isPaused = false;
	public Texture m_pauseButton;
	/// <summary>
	/// Set when resume is pressed; the unpause itself happens on a later OnGUI pass.
	/// </summary>
	bool m_liftedFingerFromPauseButton = false;
	public Texture m_pauseScreen;
	public Texture m_resumeButton;
	public Texture m_restartButton;
	public Texture m_exitButton;
	
	/// <summary>
	/// Time scale saved at pause and restored on resume.
	/// </summary>
	float m_unpausedTimescale = 1f;
	
	// ========================
	// CONTROLS
	// ========================
	private int m_swipeIndex = -1;
	private Vector2 m_swipeStartPos = Vector2.zero;
	/// <summary>
	/// Whether tapping was disabled by the tutorial when the tracked touch began; a tap ending that
	/// touch is then ignored.
	/// </summary>
	bool m_ignoreThisTapBecauseTutorial = false;
	
	// ========================
	// CONSTANTS
	// ========================
	private Vector2 COLLIDER_DEFAULT_CENTER = new Vector2(0.02f, -0.07f);
	/// <summary>
	/// Bottom edge check: default -0.07-0.18 = -0.25 and ducked -0.16-0.09 = -0.25, so ducking
	/// lowers only the top of the circle.
	/// </summary>
	private Vector2 COLLIDER_DUCKED_CENTER = new Vector2(0.02f, -0.16f);
	
	// Use this for initialization
	void Start ()
	{
		// Score
		m_initialPosition = rigidbody2D.position;
		
		// Collider
		m_collider = GetComponent<CircleCollider2D>();
		
		// Static fields keep their values across scene loads, so restarting would otherwise begin
		// dead or mid-jump.
		m_isDead = false;
		m_justJumped = false;
		m_justFlipped = false;
		
		m_isPaused = false;
		
		// Above DUCK_DURATION, so the run starts not ducking and input is allowed.
		m_duckTimer = 2f;
		
		// ANIMATIONSSS
		anim = GetComponent<Animator>();
		// Clear the death states that could remain in the animator from a previous run.
		anim.SetBool("m_isDead", false);
		anim.SetBool("m_isDeadSplat", false);
		
		// GetFloat and GetInt return 0 for missing keys, so a first run has record 0, which also
		// keeps Update from placing a record flag.
		m_recordDistance = PlayerPrefs.GetFloat("distance");
        m_rocksHit = PlayerPrefs.GetInt("rocks");
		m_cliffsFallen = PlayerPrefs.GetInt("cliffs");
		m_yaksJumped = PlayerPrefs.GetInt("yaks");
		m_orbsCollectedCumulative = PlayerPrefs.GetInt("orbsCumulative");
		m_distanceCumulative = PlayerPrefs.GetFloat("distanceCumulative");
		
		// Default -1 marks a badge never earned.
		m_distanceAchievementNumber = PlayerPrefs.GetInt("distance achievement", -1);
		m_rockAchievementNumber = PlayerPrefs.GetInt("rocks achievement", -1);
		m_cliffAchievementNumber = PlayerPrefs.GetInt("cliffs achievement", -1);
		m_yakAchievementNumber = PlayerPrefs.GetInt("yaks achievement", -1);
		m_orbAchievementNumber = PlayerPrefs.GetInt("orbs achievement", -1);
	}
	
	void OnGUI()
	{
		// Transparent background so buttons show only their textures, without the default box.
		GUI.backgroundColor = Color.clear;
		
		if (m_timeUntilRespawn < 0)
		{
			RenderScoreboard();
		
			return;
		}

		// Font size follows screen height: on a 720-pixel screen 80*0.667 gives 53.
		m_font.fontSize = (int)(80f * scaleFont);
		float currentDistance = rigidbody2D.position.x - m_initialPosition.x;
		GUI.Label(ResizeGUI(new Rect(1800f, 10, 100, 60)), Mathf.Floor(currentDistance) + "m", m_font);
		
		m_font.fontSize = (int)(50f * scaleFont);

		// The orb icon moves left 25 reference pixels per digit of the count; 12 orbs puts it at x
		// = 1765.
		GUI.DrawTexture(ResizeGUI(new Rect(1815f - (m_orbsCollected.ToString().Length*25f), 80f, 75f, 75f)), m_scoreOrb);
		GUI.Label(ResizeGUI(new Rect(1800f, 95, 100, 40)), m_orbsCollected.ToString(), m_font);

		// Positive means meters still to go; at zero or below, including every moment when the
		// record is 0, the label reads "New Record!".
		float differenceFromRecord = m_recordDistance - currentDistance;
		string differenceFromRecordText;
		
		if (differenceFromRecord > 0)
		{
			differenceFromRecordText = Mathf.Floor(differenceFromRecord).ToString()+"m";
		}
		else
		{
			differenceFromRecordText = "New Record!";
		}
		
		GUI.Label(ResizeGUI(new Rect(1800f, 155, 100, 40)), differenceFromRecordText, m_font);
		// The flag icon moves left with the label length so it stays just left of the text.
		GUI.DrawTexture(ResizeGUI(new Rect(1793f - (differenceFromRecordText.Length*25f), 145f, 64, 64)), m_recordFlagTexture);


		if (!m_isPaused)
		{
			bool pause = GUI.Button(ResizeGUI(new Rect(0f, 0f, 150, 150)), m_pauseButton);
	
			if (pause || Input.GetKeyDown(KeyCode.Escape))
			{
				m_isPaused = true;
				// Time.timeScale 0 stops FixedUpdate and physics; Update and OnGUI keep running.
				m_unpausedTimescale = Time.timeScale;
				Time.timeScale = 0;
			}
		}
		else
		{
			// While paused, the blurred background and pause screen cover the whole reference area
			// under the buttons.
			GUI.DrawTexture(ResizeGUI(new Rect(0f, 0f, 1920f, 1080f)), m_blurredBackground);
			
			GUI.DrawTexture(ResizeGUI(new Rect(0f, 0f, 1920f, 1080f)), m_pauseScreen);
			
			bool restart = GUI.Button(ResizeGUI(new Rect(1245f, 700f, 175f, 175f)), m_restartButton);
			bool resume = GUI.Button(ResizeGUI(new Rect(835f, 662.5f, 250f, 250f)), m_resumeButton);
			bool menu = GUI.Button(ResizeGUI(new Rect(500f, 700f, 175f, 175f)), m_exitButton);
			
			
			// Restart and menu are checked only on passes where resume was not pressed and no
			// resume is pending.
			if (resume)
			{
				m_liftedFingerFromPauseButton = true;
			}
			else if (m_liftedFingerFromPauseButton)
			{
				// Reached on the first pass after the one where resume returned true, which then
				// restores the saved time scale.
				m_isPaused = false;
				m_liftedFingerFromPauseButton = false;
				Time.timeScale = m_unpausedTimescale;
			}
			else if (restart)
			{
				// Both buttons load scenes by build index: 3 for restart, 2 for the menu.
				Application.LoadLevel(3);
			}
			else if (menu)
			{
				Application.LoadLevel(2);
			}
		}
	}
	
	// Update is called once per frame
	// I use Update so that the jump inputs during the cooldown are remembered
	void Update ()
	{
		// While dead, clear every action animation, count down to the scoreboard and skip input
		// and difficulty updates.
		if (m_isDead)
		{
			// RESET ALL ANIMATIONS
			anim.SetBool("m_justFlipped", false);
			anim.SetBool("m_justDucked", false);
			anim.SetBool("m_justLanded", false);
			anim.SetBool("m_justJumped", false);
			
			m_snowParticles.SetActive(false);
			
			m_timeUntilRespawn -= Time.fixedDeltaTime;
			
			// Stops the body from sliding backward after death; forward motion is left alone.
			if (rigidbody2D.velocity.x < 0)
			{
				rigidbody2D.velocity = Vector2.zero;
			}
			
			return;
		}
		
		// Record and score
		float distance = rigidbody2D.position.x-m_initialPosition.x;
		
		// Once within 10 m of a saved record, a circle of radius 5 is cast down from height 5 at x
		// = m_recordDistance onto the "World" layer; without a hit it is tried again next frame.
		if (!m_placedRecordFlag && m_recordDistance != 0 && distance > m_recordDistance-10f)
		{
			RaycastHit2D recordPoint = Physics2D.CircleCast(new Vector2(m_recordDistance, 5f), 5f, Vector3.down, float.MaxValue, LayerMask.GetMask("World"));
		
			if (recordPoint.collider != null)
			{
				// Placed at the hit point with z of -9.
				Instantiate(m_recordFlag, new Vector3(recordPoint.point.x, recordPoint.point.y, -9.0f), Quaternion.identity);
			
				m_placedRecordFlag = true;
			}
		}
		
		// Change difficulty
		LevelGeneration.m_difficulty = 0.3f + distance*0.0004f;
		
        // Difficulty rises 0.0004 per meter from 0.3: 500 m gives 0.5, and the 0.7 cap is reached
        // at 1000 m.
        if (LevelGeneration.m_difficulty > 0.7f)
		{
			LevelGeneration.m_difficulty = 0.7f;
		}
		
		// Otherwise the tracked swipe is dropped, so a touch begun during a pause or tutorial lock
		// cannot complete a gesture afterwards.
		if (!m_isPaused && !m_isDead && !Tutorial.m_disableAllInput)
		{
			SwipeControls();
			KeyboardControls();
		}
		else
			m_swipeIndex = -1;
		
		AutoRotate();
	}
	
	// FixedUpdate is synchronized with the physics engine
	void FixedUpdate ()
	{
		// Update clocks
		m_timeSinceLeftGround += Time.fixedDeltaTime;
        m_flipTimer += Time.fixedDeltaTime;
		m_duckTimer += Time.fixedDeltaTime;
		
		m_timeSinceLanded += Time.fixedDeltaTime;
		
		// Cleared before this step's physics contacts are reported.
		m_justJumpedThisFixedUpdate = false;
		
		// UPDATE THE ANIMATION
		if (m_flipTimer > FLIP_DURATION)
		{
			// Animator flags are switched off here once their timers pass their durations.
			anim.SetBool("m_justFlipped", false);
		}
		
		if (m_duckTimer > DUCK_DURATION)
		{
			anim.SetBool("m_justDucked", false);
			// Runs on every step outside a duck, restoring the collider that Duck shrank.
			m_collider.center = COLLIDER_DEFAULT_CENTER;
			m_collider.radius = COLLIDER_DEFAULT_RADIUS;
		}
		
		if (m_timeSinceLanded > LANDED_ANIMATION_DURATION)
		{
			anim.SetBool("m_justLanded", false);
		}
		
		// Normalise rotation
		if (rigidbody2D.rotation > 180)
		{
			// Keeps rotation in (-180, 180], the range of the Atan2 angle in OnCollisionStay2D;
			// e.g. 190 becomes -170.
			rigidbody2D.rotation -= 360f;
		}
		else if (rigidbody2D.rotation <= -180)
		{
			rigidbody2D.rotation += 360f;
		}

		if (m_isDead)
		{
			// A dead body gets no speed clamps and no ground snapping.
			return;
		}
		
		// The player must get -something- from a jump
        if (m_justJumped == false && (rigidbody2D.velocity.magnitude <= 0.1f || rigidbody2D.velocity.x <= 0.1f))
        {
            // Outside a jump, a near-stopped body, or one moving back or barely forward, is set to
            // (2, 0); e.g. (0.05, -1) qualifies because x is at most 0.1.
            rigidbody2D.velocity = new Vector2(LANDING_ACCELERATION, 0f);
        }
        else
        {
			// Velocity is already above hard-cap
            if (rigidbody2D.velocity.magnitude > MAX_MOVE_SPEED + SPEED_HARD_CAP_ADDITION)
            {
				// Fit back below/at a max of hard-cap
                float factor = (MAX_MOVE_SPEED + SPEED_HARD_CAP_ADDITION) / rigidbody2D.velocity.magnitude;
                // Scales both axes equally so direction is kept; a speed of 6.25 gives factor 0.8
                // and speed 5.
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * factor, rigidbody2D.velocity.y * factor);
            }
			// Velocity is currently below the minimum, so increment velocity
            else if (rigidbody2D.velocity.magnitude < MIN_MOVE_SPEED)
            {
				// Bring it back up to the minimum
                float factor = MIN_MOVE_SPEED / rigidbody2D.velocity.magnitude;
                // E.g. speed 1.6 gives factor 1.25 and speed 2, same direction.
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * factor, rigidbody2D.velocity.y * factor);
            }
        }
		
		// Runs after the clamps, and StickToGround keeps the clamped speed while changing
		// direction.
		StickToGround();
	}
	
	
	/////////////////////////////
	// SWIPE CONTROLS
	/////////////////////////////
	
	void SwipeControls()
	{
		// Input is locked during a duck. One finger is tracked by fingerId: up past 75 pixels
		// jumps or flips, down past 75 ducks, and lifting before either counts as a tap; e.g.
		// start y 300, moved to 380 gives +80 and a jump.
		if (m_duckTimer > DUCK_DURATION)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				
				switch (touch.phase)
				{
				case TouchPhase.Began:
					// Only the first finger down is tracked; others are ignored until the index
					// goes back to -1.
					if (m_swipeIndex == -1)
					{
						m_swipeIndex = touch.fingerId;
						
						m_swipeStartPos = touch.position;
						
						if (Tutorial.m_disableTapping)
						{
							m_ignoreThisTapBecauseTutorial = true;
						}
						else
						{
							m_ignoreThisTapBecauseTutorial = false;
						}
					}
					
					break;
				case TouchPhase.Moved:
					if (touch.fingerId == m_swipeIndex)
					{
						if (touch.position.y - m_swipeStartPos.y > SWIPE_MIN_DISTANCE)
						{
							JumpOrFlip();
							
							// Resetting the index means the later Ended event for this finger does
							// nothing, so one swipe cannot also count as a tap.
							m_swipeIndex = -1;
						}
						else if (touch.position.y - m_swipeStartPos.y < -SWIPE_MIN_DISTANCE)
						{
							// A down swipe during a jump is used up without ducking.
							if (m_justJumped == false)
							{
								Duck();
							}
							
							m_swipeIndex = -1;
						}
					}
				
					break;
				case TouchPhase.Ended:
					if (touch.fingerId == m_swipeIndex)
					{
						if (!m_ignoreThisTapBecauseTutorial)
						{
							JumpOrFlip();
						}
						
						m_swipeIndex = -1;
					}
					
					break;
				// A cancelled touch is dropped without any action.
				case TouchPhase.Canceled:
					if (touch.fingerId == m_swipeIndex)
					{
						m_swipeIndex = -1;
					}
					
					break;
				}
			}
		}
	}


	/////////////////////////////
	// KEYBOARD CONTROLS
	/////////////////////////////
	
	void KeyboardControls()
	{
		// Jump input needs tapping allowed and no active duck.
		if (!Tutorial.m_disableTapping && m_duckTimer > DUCK_DURATION)
		{
			// A touch also presses the simulated mouse; SwipeControls reads touches
			if ((Input.GetMouseButtonDown(0) && Input.touchCount == 0) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
                // Returning skips the duck check, so one frame cannot both jump and duck.
                JumpOrFlip();
				return;
			}
		}
		
		// Ducking is blocked during a duck, a jump, or after death.
		if (Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
		{
			if (m_duckTimer > DUCK_DURATION && m_justJumped == false && !m_isDead)
			{
				Duck();
			}
		}
	}
	
	// Auto-rotate when flying
	void AutoRotate()
	{
		// Only after more than 0.1 s airborne; each call moves rotation toward 0 by
		// ROTATION_SPEED_DEGREES*0.1*fixedDeltaTime, e.g. 0.6 degrees at 0.02 s, and clamps at 0
		// so it cannot overshoot.
		if (m_isFlying && m_timeSinceLeftGround > 0.1f)
		{
			if (rigidbody2D.rotation < 0)
			{
				rigidbody2D.rotation += ROTATION_SPEED_DEGREES*0.1f*Time.fixedDeltaTime;
				
				if (rigidbody2D.rotation > 0)
				{
					rigidbody2D.rotation = 0;
				}
			}
			else if (rigidbody2D.rotation > 0)
			{
				rigidbody2D.rotation -= ROTATION_SPEED_DEGREES*0.1f*Time.fixedDeltaTime;
				
				if (rigidbody2D.rotation < 0)
				{
					rigidbody2D.rotation = 0;
				}
			}
		}
	}
	
	void JumpOrFlip()
	{
		if (Tutorial.m_disableJumping)
		{
			return;
		}
		
		// Contacts keep zeroing m_timeSinceLeftGround, so a jump is still allowed up to 0.2 s
		// after leaving the ground.
		if (!m_justJumped && m_timeSinceLeftGround < JUMP_LENIENCY_TIME)//m_timeSinceLeftGround get less precise with lag
		{
			// Downward speed is dropped before adding: falling at -3 gives 4.5, rising at 1 gives
			// 5.5.
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Max(rigidbody2D.velocity.y, 0f) + JUMP_SPEED);
			
			m_justJumped = true;
			m_justJumpedThisFixedUpdate = true;
			
			// UPDATE ANIMATION
			m_snowParticles.SetActive(false);
			anim.SetBool("m_justLanded", false);
			anim.SetBool("m_justJumped", true);
		}
		else if (m_justJumped && !m_justFlipped)
		{
			// The flip is a smaller second boost, allowed once per jump.
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Max(rigidbody2D.velocity.y, 0f) + FLIP_SPEED);
			
			m_justFlipped = true;
			m_justJumpedThisFixedUpdate = true;
			
			// UPDATE ANIMATION
			anim.SetBool("m_justJumped", false);
			anim.SetBool("m_justFlipped", true);
			// FixedUpdate clears the flip animation after FLIP_DURATION from here.
			m_flipTimer = 0;
		}
	}
	
	void Duck()
	{
		if (Tutorial.m_disableDucking)
		{
			return;
		}
		
		anim.SetBool("m_justLanded", false);
		
		// Collision with garland
		if (m_garlandGlidingAlong != null && !m_garlandGlidingAlong.collider2D.isTrigger)
		{
			// While riding a solid garland within 0.2 of its ends, ducking drops through it:
			// downward speed, garland turned back into a trigger, and its box moved up 0.36 of the
			// shift applied in OnTriggerEnter2D.
			if (rigidbody2D.collider2D.bounds.min.x > m_garlandGlidingAlong.collider2D.bounds.min.x - 0.2f &&
			    rigidbody2D.collider2D.bounds.max.x < m_garlandGlidingAlong.collider2D.bounds.max.x + 0.2f)
			{
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, -FALL_FROM_GARLAND_SPEED);
				
			    m_garlandGlidingAlong.collider2D.isTrigger = true;
				
				BoxCollider2D garlandCollider = m_garlandGlidingAlong.GetComponent<BoxCollider2D>();
				
				garlandCollider.center = new Vector2(garlandCollider.center.x, garlandCollider.center.y + 0.36f);
			}
		}
		
		// Shrunk collider; FixedUpdate restores it after DUCK_DURATION.
		m_collider.center = COLLIDER_DUCKED_CENTER;
		m_collider.radius = COLLIDER_DUCKED_RADIUS;
		
		anim.SetBool("m_justDucked", true);
		
		// Starting the timer begins the duck and locks input until it passes DUCK_DURATION.
		m_duckTimer = 0;
	}
	
	void StickToGround()
	{
		// When jumping, StickToGround doesn't need to run, as we want the player to go into the air
		if (!m_justJumped)
		{
			// Snaps only when not too steep: downhill under about 34.6 degrees and uphill under
			// 45. E.g. (3, -2): 2.9 < 3, so it snaps; (3, -2.1): 3.045 > 3, so it doesn't.
			if (-rigidbody2D.velocity.y * 1.45f < rigidbody2D.velocity.x && rigidbody2D.velocity.y < rigidbody2D.velocity.x)
			{
				// Sweeps the collider's circle 0.07 along the body's local down, so the probe
				// follows the slope the player is tilted on.
				RaycastHit2D hit = Physics2D.CircleCast(rigidbody2D.collider2D.bounds.center,
				                                         rigidbody2D.collider2D.bounds.extents.y,
				                                         -transform.up, 0.07f, LayerMask.GetMask("World"));
				
				
				// Only on "World" layer
				if (hit.collider != null && hit.collider.tag == "World")
				{
					// Set new proper position
					Vector2 pos = rigidbody2D.position;
					
					// The centroid is where the circle's center sits at contact, so this offset
					// puts the collider right on the ground.
					pos += hit.centroid - (Vector2)rigidbody2D.collider2D.bounds.center;
					
					// Buffer it forward a bit to ensure we stay above, despite the floating point issues
					float buffer = 0.015f;
					
					pos += new Vector2(buffer * transform.up.x, buffer * transform.up.y);

					float prevMagnitude = rigidbody2D.velocity.magnitude;
					
					// Calculate new proper velocity
					Vector2 prevPosition = rigidbody2D.position - rigidbody2D.velocity * Time.fixedDeltaTime; // Note that it's Unchanged position
					
					// The velocity that would have carried the body from its position one step
					// earlier to the snapped position.
					Vector2 projectedVelocity = ((pos - prevPosition) / Time.fixedDeltaTime);
					
					// If the projected velocity is a downward wall, then return.
					if (-projectedVelocity.y * 1.45f > projectedVelocity.x || projectedVelocity.y > projectedVelocity.x)
					{
						// Same steepness test as above; a snap that would turn the motion too
						// steep is dropped entirely.
						return;
					}
					
					// Keeps the old speed and takes only the new direction; old speed 3 and
					// projected 3.2 give factor 0.9375.
					float factor = prevMagnitude / projectedVelocity.magnitude;
					
					rigidbody2D.velocity = new Vector2(projectedVelocity.x * factor, projectedVelocity.y * factor);
					
					rigidbody2D.position = pos;
				}
			}
		}
	}

	
	/////////////////////////////
	// COLLISIONS / DEATH
	/////////////////////////////
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Don't bother
		if (m_isDead)
		{
			return;
		}
		
		// Any new contact ends the flip animation.
		anim.SetBool("m_justFlipped", false);
		
		// If collide with something not on the ground
		if (collision.gameObject.tag != "World" && collision.gameObject.tag != "Garland")
		{
			// Touching anything other than ground or a garland kills; a yak is also frozen: made
			// kinematic, stopped, and its animation halted.
			if (collision.gameObject.tag == "Yak")
			{
                AudioSource.PlayClipAtPoint(m_yakSound, transform.position, 0.5f);
				
				collision.rigidbody.isKinematic = true;
				collision.rigidbody.velocity = new Vector2(0, 0);
				collision.gameObject.GetComponent<Animator>().speed = 0;
			}
			
			m_isDead = true;
			// Restart the countdown that leads to the scoreboard.
			m_timeUntilRespawn = DEATH_ANIMATION_DURATION;
			
			// A contact normal pointing mostly in -x, such as (-0.9, 0.3), gives the splat death
			// and freezes the body; (-0.5, 0.8) gives the normal death.
			if (collision.contacts[0].normal.x < 0 && -collision.contacts[0].normal.x > Mathf.Abs(collision.contacts[0].normal.y))
			{
				anim.SetBool("m_isDeadSplat", true);
				
				rigidbody2D.isKinematic = true;
			}
			else
			{
				anim.SetBool("m_isDead", true);
			}
			
			// Every caller sets m_isDead before calling and returns early if already dead, so
			// scores are saved once per run.
			SetUpScoreboard();
		}
		else
		{
			// Contacts within 0.2 s of the last ground contact are not treated as landings.
			if (m_timeSinceLeftGround < JUMP_LENIENCY_TIME)
			{
				return;
			}
			
			// Try to land on the floor naturally
			if (m_justJumped && !m_justJumpedThisFixedUpdate)
			{
				// Landing from a jump adds a forward boost, clears the jump and flip flags and
				// starts the landed animation; snow and sound follow only on "World" ground.
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x + LANDING_ACCELERATION, rigidbody2D.velocity.y);
				
				m_justJumped = false;
				m_justFlipped = false;
				
				// UPDATE ANIMATION
				anim.SetBool("m_justJumped", false);
				anim.SetBool("m_justLanded", true);
				m_timeSinceLanded = 0;
				m_justLeftGarland = false;
				
				if (collision.gameObject.tag == "World")
				{
					m_snowParticles.SetActive(true);
					
	                // The sound plays at the player offset by CameraMovement's distance constants.
	                AudioSource.PlayClipAtPoint(m_landingSound, transform.position + new Vector3(CameraMovement.X_CAM_DISTANCE, 0, CameraMovement.Z_CAM_DISTANCE), 0.2f);
				}
			}
			else if (m_justLeftGarland && collision.gameObject.tag == "World")
			{
				// Dropping off a garland onto "World" ground gets the landing effects without the
				// speed boost.
				anim.SetBool("m_justLanded", true);
				m_timeSinceLanded = 0;
				
				m_snowParticles.SetActive(true);
				
                AudioSource.PlayClipAtPoint(m_landingSound, transform.position + new Vector3(CameraMovement.X_CAM_DISTANCE, 0, CameraMovement.Z_CAM_DISTANCE), 0.2f);
				
				m_justLeftGarland = false;
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D collision)
	{
		// Don't bother
		if (m_isDead)
		{
			return;
		}
		
		// We've touched a ground, so we're not flying
		m_isFlying = false;
		
		// Remove 	jank
		m_timeSinceLeftGround = 0f;
		
		// If below the max, give momentum to the player that it was originally going.
		// NOTE: I have it kicked up a bit if it's below the minimum so that they still feel that it's an increase in speed
		// Or they'll feel like they're slowing down
		if (rigidbody2D.velocity.magnitude < MAX_MOVE_SPEED && !m_isDead)
		{
			// Below MAX_MOVE_SPEED each step adds ACCELERATION*fixedDeltaTime; at 0.02 s, 2.5
			// becomes 2.58, while 2.95 is above 2.92 and snaps to exactly 3.
			if (rigidbody2D.velocity.magnitude <= MAX_MOVE_SPEED - ACCELERATION * Time.fixedDeltaTime)
			{
				float	factor = (rigidbody2D.velocity.magnitude + ACCELERATION * Time.fixedDeltaTime) / rigidbody2D.velocity.magnitude;
				
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * factor, rigidbody2D.velocity.y * factor);
				
				// Make sure the last part up above for % diff doesn't conflict - put in just in case
				if (rigidbody2D.velocity.magnitude < MIN_MOVE_SPEED)
				{
                    // Ensures the speed reaches MIN_MOVE_SPEED even after the increase.
                    factor = MIN_MOVE_SPEED / rigidbody2D.velocity.magnitude;

                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * factor, rigidbody2D.velocity.y * factor);
                }
			}
			else
			{
                 float	factor = MAX_MOVE_SPEED / rigidbody2D.velocity.magnitude;
				
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * factor, rigidbody2D.velocity.y * factor);
			}
		}
		
		// This is because I've found that it "sticks" better with fixedUpdate.
		// I did test this.
		if (!m_justJumped)
		{
			// Outside a jump the body turns toward its velocity at 210 degrees per second, 4.2 per
			// 0.02 s step, clamping so it never passes the target.
			float desiredAngle = Mathf.Atan2(rigidbody2D.velocity.y, rigidbody2D.velocity.x) * RADIANS_TO_DEGREES;
			
			if (rigidbody2D.rotation < desiredAngle)
			{
				rigidbody2D.rotation += 210f * Time.fixedDeltaTime;

				if (rigidbody2D.rotation > desiredAngle)
				{
					rigidbody2D.rotation = desiredAngle;
				}
			}
			else if (rigidbody2D.rotation > desiredAngle)
			{
				rigidbody2D.rotation -= 210f * Time.fixedDeltaTime;
				
				if (rigidbody2D.rotation < desiredAngle)
				{
					rigidbody2D.rotation = desiredAngle;
				}
			}
		}
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		// Don't bother
		if (m_isDead)
		{
			return;
		}
		
		// Set flag for flying
		m_isFlying = true;
		// Restarts the jump leniency window from the moment contact ends.
		m_timeSinceLeftGround = 0f;
		
		// For landing out of jump without colliding with the ground
		if (collision.gameObject.tag == "Garland")
		{
			m_justLeftGarland = true;
		}
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
		// Don't bother
		if (m_isDead)
		{
			return;
		}

        if (other.tag == "Pit Trigger")
        {
			// Cliff badge milestones are the 1st, 3rd, 5th, 10th and 20th fall.
			m_cliffsFallen++;
			
			if (m_cliffsFallen == 1 || m_cliffsFallen == 3 || m_cliffsFallen == 5 || m_cliffsFallen == 10 || m_cliffsFallen == 20)
			{
				m_cliffAchievementNumber++;
			}
			
			m_isDead = true;
			
			// Falling into a pit skips the animation countdown reset and goes straight to saving
			// scores.
			SetUpScoreboard();
			
			Destroy(other.gameObject);
        }
		else if (other.tag == "Energy Orb")
		{
			m_orbsCollected++;
			m_orbsCollectedCumulative++;
			
			// Orb badge milestones at 50, 100, 250, 500 and 1000 in total; the exact-match tests
			// advance the index once as each is passed.
			if (m_orbsCollectedCumulative == 50 || m_orbsCollectedCumulative == 100 || m_orbsCollectedCumulative == 250 || m_orbsCollectedCumulative == 500 || m_orbsCollectedCumulative == 1000)
			{
				m_orbAchievementNumber++;
			}
			
			AudioSource.PlayClipAtPoint(m_pickupSound, transform.position, 0.7f);
			
			// Delete orb!
			Destroy(other.gameObject);
		}
		else if (other.tag == "Garland")
		{
			// Not ducking: the garland box moves down by 0.36 plus its height and turns solid so
			// the player rides it; e.g. center y 0, height 0.1 gives -0.46. Duck reads the stored
			// object.
			if (m_duckTimer > DUCK_DURATION)
			{
				BoxCollider2D garlandCollider = other.GetComponent<BoxCollider2D>();
				
				garlandCollider.center = new Vector2(garlandCollider.center.x, garlandCollider.center.y -
				                                     0.36f - garlandCollider.size.y);
			
				other.collider2D.isTrigger = false;
				
				m_garlandGlidingAlong = other.gameObject;
			}
		}
		else if (other.tag == "Yak")
		{
			m_yaksJumped++;
			
			// Yak badge milestones at 2, 5, 10, 25 and 50 jumped.
			if (m_yaksJumped == 2 || m_yaksJumped == 5 || m_yaksJumped == 10 || m_yaksJumped == 25 || m_yaksJumped == 50)
			{
				m_yakAchievementNumber++;
			}
			
			// Destroying the Collider2D component, not the object, removes this trigger so the
			// same yak is counted only once.
			Destroy(other);
		}
		else if (other.tag == "Bird")
		{
			// Face right
			if (other.transform.localScale.x > 0)
			{
				// Fly up
				other.rigidbody2D.velocity = new Vector2(Random.Range(2.0f, 4.5f), Random.Range(1.0f, 2.25f));
			}
			else
			{
				// Fly up backward
				other.rigidbody2D.velocity = new Vector2(-Random.Range(0.5f, 2.5f), Random.Range(1.5f, 2.75f));
			}

			// A bird facing right flies up and forward at random speeds, otherwise up and
			// backward, with its flying animation on.
			other.GetComponent<Animator>().SetBool("m_isFlying", true);
			
			Destroy(other);
		}
		else if (other.tag == "Tower")
		{
            AudioSource.PlayClipAtPoint(m_towerSound, transform.position, 0.8f);
			
			Destroy(other);
		}
		else if (other.tag == "RockLog")
		{
			// Only a rock with this exact name counts toward the rock badge; every RockLog trigger
			// kills.
			if (other.name == "64_rock_hos")
			{
				m_rocksHit++;
				
				if (m_rocksHit == 1 || m_rocksHit == 3 || m_rocksHit == 5 || m_rocksHit == 10 || m_rocksHit == 20)
				{
					m_rockAchievementNumber++;
				}
			}
			
			
			// Removes the trigger collider, then the run ends with the normal death animation.
			Destroy(other);
			
			m_isDead = true;
			m_timeUntilRespawn = DEATH_ANIMATION_DURATION;
			
			anim.SetBool("m_isDead", true);
			
			SetUpScoreboard();
			
			return;
		}
	}
	
	// SCOREBOARD CONFIG
	void SetUpScoreboard()
	{
		// RECORD DISTANCE
		m_distanceTraveled = rigidbody2D.position.x-m_initialPosition.x;
		
		// A longer run becomes the new distance record saved below.
		if (m_distanceTraveled > m_recordDistance)
		{
			m_distanceRecord = true;
			
			m_recordDistance = m_distanceTraveled;
		}
		
		m_distanceCumulative += m_distanceTraveled;
		
		// The distance badge is set straight from the total: 1200 m gives 2; under 250 m the
		// loaded value, -1 at first, is kept.
		if (m_distanceCumulative >= 5000)
			m_distanceAchievementNumber = 4;
		else if (m_distanceCumulative >= 2500)
			m_distanceAchievementNumber = 3;
		else if (m_distanceCumulative >= 1000)
			m_distanceAchievementNumber = 2;
		else if (m_distanceCumulative >= 500)
			m_distanceAchievementNumber = 1;
		else if (m_distanceCumulative >= 250)
			m_distanceAchievementNumber = 0;
		
		// RECORD ORBS
		m_recordOrbsNumber = PlayerPrefs.GetInt("orbs");
		
		// A first-ever orb record, with 0 stored, is saved without the "New Record!" label.
		if (m_orbsCollected > m_recordOrbsNumber)
		{
			// Don't make "New Record!" show at 0
			if (m_recordOrbsNumber != 0)
			{
				m_orbRecord = true;
			}
			
			m_recordOrbsNumber = m_orbsCollected;
		}
		
		// RECORD SCORE
		m_recordScoreNumber = PlayerPrefs.GetFloat("score");
		// Orbs multiply distance by 10% each: 200 m with 15 orbs scores 200*2.5 = 500.
		m_currentScore = m_distanceTraveled*(1+m_orbsCollected*0.1f);
		
		if (m_currentScore > m_recordScoreNumber)
		{
			// Don't make "New Record!" show at 0
			if (m_recordScoreNumber != 0)
			{
				m_scoreRecord = true;
			}
			
			m_recordScoreNumber = m_currentScore;
		}
		
		// PUT INTO MEMORY
		PlayerPrefs.SetFloat("distance", m_recordDistance);
		// Records and counters are written on every death, changed or not, and PlayerPrefs.Save
		// then writes them to storage.
		PlayerPrefs.SetInt("orbs", m_recordOrbsNumber);
		PlayerPrefs.SetFloat("score", m_recordScoreNumber);
		
		// PUT CUMULATIVE INTO MEMORY
		PlayerPrefs.SetInt("rocks", m_rocksHit);
		PlayerPrefs.SetInt("cliffs", m_cliffsFallen);
        PlayerPrefs.SetInt("yaks", m_yaksJumped);
		PlayerPrefs.SetInt("orbsCumulative", m_orbsCollectedCumulative);
		PlayerPrefs.SetFloat("distanceCumulative", m_distanceCumulative);

		PlayerPrefs.SetInt("distance achievement", m_distanceAchievementNumber);
		PlayerPrefs.SetInt("rocks achievement", m_rockAchievementNumber);
		PlayerPrefs.SetInt("cliffs achievement", m_cliffAchievementNumber);
		PlayerPrefs.SetInt("yaks achievement", m_yakAchievementNumber);
		PlayerPrefs.SetInt("orbs achievement", m_orbAchievementNumber);
		
		// Save Everything
		PlayerPrefs.Save();
	}
	
	void RenderScoreboard()
	{
		GUI.DrawTexture(ResizeGUI(new Rect(0f, 0f, 1920f, 1080f)), m_blurredBackground);
		
		if (m_displayBadges)
		{
			GUI.DrawTexture(ResizeGUI(new Rect(0f, 0f, 1920f, 1080f)), m_badgesBackground);

			
			// A badge texture is drawn only when its index is not -1.
			if (m_distanceAchievementNumber != -1)
				GUI.DrawTexture(ResizeGUI(new Rect(232f, 400f, 256f, 256f)), m_distanceAchievement[m_distanceAchievementNumber]);
			if (m_yakAchievementNumber != -1)
				GUI.DrawTexture(ResizeGUI(new Rect(532f, 400f, 256f, 256f)), m_yakAchievement[m_yakAchievementNumber]);
			if (m_orbAchievementNumber != -1)
				GUI.DrawTexture(ResizeGUI(new Rect(832f, 400f, 256f, 256f)), m_orbAchievement[m_orbAchievementNumber]);
			
			if (m_cliffAchievementNumber != -1)
				GUI.DrawTexture(ResizeGUI(new Rect(1132f, 400f, 256f, 256f)), m_cliffAchievement[m_cliffAchievementNumber]);
			if (m_rockAchievementNumber != -1)
				GUI.DrawTexture(ResizeGUI(new Rect(1432f, 400f, 256f, 256f)), m_rockAchievement[m_rockAchievementNumber]);
		}
		else
		{
			GUI.DrawTexture(ResizeGUI(new Rect(0f, 0f, 1920f, 1080f)), m_scoreBoard);
			
			// Scoreboard text scales with screen height like the HUD font.
			m_coloredFont.fontSize = (int)(60f * scaleFont);
			
			GUI.Label(ResizeGUI(new Rect(600f, 298f, 100f, 40f)), "Distance:", m_coloredFont);
			GUI.Label(ResizeGUI(new Rect(1100f, 298f, 100f, 40f)), Mathf.Floor(m_distanceTraveled).ToString() + "m", m_coloredFont);
			
			if (m_distanceRecord)
			{
				GUI.Label(ResizeGUI(new Rect(1325f, 298f, 100f, 40f)), "New Record!", m_coloredFont);
			}
			
			GUI.Label(ResizeGUI(new Rect(600f, 415f, 100f, 40f)), "Orbs Collected:", m_coloredFont);
			GUI.Label(ResizeGUI(new Rect(1100f, 415f, 100f, 40f)), m_orbsCollected.ToString(), m_coloredFont);
			
			if (m_orbRecord)
			{
				GUI.Label(ResizeGUI(new Rect(1325f, 415f, 100f, 40f)), "New Record!", m_coloredFont);
			}
			
			GUI.Label(ResizeGUI(new Rect(600f, 532f, 100f, 40f)), "Score:", m_coloredFont);
			GUI.Label(ResizeGUI(new Rect(1100f, 532f, 100f, 40f)), Mathf.Floor(m_currentScore).ToString(), m_coloredFont);
			
			if (m_scoreRecord)
			{
				GUI.Label(ResizeGUI(new Rect(1325f, 532f, 100f, 40f)), "New Record!", m_coloredFont);
			}
			
		}
		
		// Restart and menu are checked before the badge toggle, and each click of the badge button
		// switches panels.
		bool displayBadges = GUI.Button(ResizeGUI(new Rect(1245f, 700f, 175f, 175f)), m_badgesButton);
		bool restart = GUI.Button(ResizeGUI(new Rect(835f, 662.5f, 250f, 250f)), m_restartButton);
		bool menu = GUI.Button(ResizeGUI(new Rect(500f, 700f, 175f, 175f)), m_exitButton);
				
		if (restart)
		{
			Application.LoadLevel(3);
		}
		else if (menu)
		{
			Application.LoadLevel(2);
		}
		else if (displayBadges)
		{
			m_displayBadges = !m_displayBadges;
		}
	}

	public static Rect ResizeGUI(Rect rect)
	{	
        // Maps a rect in the 1920x1080 layout to the screen, scaling x and y separately; on
        // 1280x720, (1800, 10, 100, 60) becomes (1200, 6.67, 66.7, 40).
        scaleFont = Screen.height / 1080.0f;
		float width = rect.width / 1920 * Screen.width;
		float height = rect.height / 1080 * Screen.height;
		float x = rect.x / 1920f * Screen.width;
		float y = rect.y / 1080f * Screen.height;
		return new Rect(x, y, width, height);
	}
}
