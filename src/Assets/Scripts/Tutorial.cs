/*
 * Shows a chain of in-level tutorial prompts. Each trigger tagged "Tutorial" advances an index
 * into m_tutorialText and m_endTypes, which are read as parallel lists. The end type sets which
 * static input flag is raised and which player action ends the prompt. While a prompt is active,
 * Update slows global time toward MINIMUM_TIMESCALE, and afterwards it raises time back to normal.
 * Death and destruction reset time at once. Ending the last entry stores 0 under "tutorial" so
 * later runs skip it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Tutorial : MonoBehaviour
{

    bool m_tutorialIsActive = false;
    /// <summary>
    /// Starts at -1 so the first trigger makes it 0.
    /// </summary>
    int m_tutorialNumber = -1;

    static public bool m_disableTapping = false;
    static public bool m_tutorialIsEnabled;
    static public bool m_disableAllInput = false;

    static public bool m_disableJumping = false;
    static public bool m_disableDucking = false;

    public List<string> m_tutorialText, m_tutorialTextPC, m_endTypes;

    public float MINIMUM_TIMESCALE;

    public GUIStyle m_coloredFont;

    void Start()
    {
        // Statics keep their values across scene loads, so they are cleared when each level
        // starts.
        m_disableTapping = false;
        m_disableAllInput = false;
        m_disableDucking = false;
        m_disableJumping = false;

        m_tutorialIsEnabled = PlayerPrefs.GetInt("tutorial", 1) == 1;
    }

    void OnGUI()
    {
        if (m_tutorialIsActive)
        {
            m_coloredFont.fontSize = (int)(40 * AnoraMovement.scaleFont);
            m_coloredFont.fixedHeight = (int)(200 * AnoraMovement.scaleFont);
            m_coloredFont.fixedWidth = (int)(350 * AnoraMovement.scaleFont);

            GUI.Label(AnoraMovement.ResizeGUI(new Rect(500f, 230f, 0f, 0f)), m_tutorialText[m_tutorialNumber], m_coloredFont);
        }
    }

    void Update()
    {
        if (AnoraMovement.m_isDead)
        {
            EndTutorial();

            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;

            return;
        }

        if (m_tutorialIsActive)
        {
            // The two steps keep fixedDeltaTime at 0.02 × timeScale, so physics steps per real
            // second stay the same. For example, after ten steps from 1, timeScale is 0.485 and
            // fixedDeltaTime is 0.0097. The loop stops once timeScale is at or below the minimum,
            // so it can go one step under it.
            if (Time.timeScale > MINIMUM_TIMESCALE)
            {
                Time.timeScale -= 0.0515f;
                Time.fixedDeltaTime -= 0.00103f;
            }

            // A "Duck" prompt ends when AnoraMovement's duck timer is below DUCK_DURATION.
            if ((m_endTypes[m_tutorialNumber] == "Jump" && AnoraMovement.m_justJumped) || (m_endTypes[m_tutorialNumber] == "Flip" && AnoraMovement.m_justFlipped) || (m_endTypes[m_tutorialNumber] == "Duck" && AnoraMovement.m_duckTimer < AnoraMovement.DUCK_DURATION))
            {
                EndTutorial();
            }
            else if (m_endTypes[m_tutorialNumber] == "Tap")
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch t = Input.GetTouch(i);

                    if (t.phase.Equals(TouchPhase.Began))
                    {
                        EndTutorial();
                    }
                }
            }
        }
        else if (!AnoraMovement.m_isPaused && Time.timeScale < 1f)
        {
            Time.timeScale += 0.0515f;
            Time.fixedDeltaTime += 0.00103f;
        }
    }

    void EndTutorial()
    {
        // The last index in m_endTypes marks the tutorial as finished for later runs.
        // m_disableAllInput is left as it is.
        if (m_tutorialNumber >= m_endTypes.Count - 1)
        {
            PlayerPrefs.SetInt("tutorial", 0);
        }

        m_tutorialIsActive = false;
        m_disableTapping = false;
        m_disableJumping = false;
        m_disableDucking = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (! m_tutorialIsEnabled)
        {
            return;
        }

        if (AnoraMovement.m_isDead == true)
        {
            return;
        }

        if (other.tag == "Tutorial")
        {
            // The index also advances while a prompt is active, which switches the text and end
            // type but keeps the flags of the earlier prompt. Every trigger needs a matching entry
            // in m_endTypes.
            m_tutorialNumber++;

            if (!m_tutorialIsActive)
            {
                m_tutorialIsActive = true;

                if (m_endTypes[m_tutorialNumber] == "Tap")
                {
                    m_disableTapping = true;
                }
                else if (m_endTypes[m_tutorialNumber] == "Jump" || m_endTypes[m_tutorialNumber] == "Flip")
                {
                    m_disableDucking = true;
                    m_disableAllInput = false;
                }
                else
                {
                    // Any end type other than Tap, Jump or Flip blocks jumping.
                    m_disableJumping = true;
                    m_disableAllInput = false;
                }
            }

            // Destroying the trigger makes it fire only once.
            Destroy(other.gameObject);
        }
        else if (other.tag == "DisableInput")
        {
            if (m_tutorialIsEnabled == true)
            {
                m_disableAllInput = true;
            }

            Destroy(other.gameObject);
        }
    }

    void OnDestroy()
    {
        m_tutorialIsActive = false;
        // Time scale is global and outlives this object, so it is reset here.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
    }
}
