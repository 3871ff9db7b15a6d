/*
 * Runs the start screen: a tap anywhere outside two corner regions loads scene 3, one button loads
 * scene 4, another shows or hides a full-screen badges image, and a toggle sets whether the
 * tutorial runs. The tutorial choice lives in the static Tutorial.m_tutorialIsEnabled and is
 * stored under the "tutorial" PlayerPrefs key. Start reads that key, and OnGUI writes it back on
 * every pass. Update treats a tap as a press and a release: the scene loads only on a release
 * whose press began while badges were hidden.
 */
using UnityEngine;
using System;

public class StartMenu : MonoBehaviour
{
    public GUIStyle m_font;

    /// <summary>
    /// Set only by a press in the allowed area while badges are hidden, and needed before any
    /// release can load the scene.
    /// </summary>
    bool m_startedTouchOnThisScreen = false;

    public Texture m_creditsButton, m_badgesButton;
    public Texture m_quitButton;

    public Texture2D m_tutorialEnabled, m_tutorialDisabled;

    public Texture m_badgesBackground;
    bool m_showBadges = false;

    void Start()
    {
        // Defaults to enabled (1) when the key has never been written.
        Tutorial.m_tutorialIsEnabled = PlayerPrefs.GetInt("tutorial", 1) == 1;
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);

            if (t.phase.Equals(TouchPhase.Began))
            {
                // Touch coordinates start at the bottom left, so this skips x ≤ 200·scale together
                // with y ≥ 880·scale, the top-left corner. With scaleFont 0.5 that corner is x ≤
                // 100, y ≥ 440.
                if (t.position.x > 200f * AnoraMovement.scaleFont || t.position.y < 880f * AnoraMovement.scaleFont)
                {
                    // This also skips a bottom-right strip that starts 50 pixels left of the
                    // resized rectangle and reaches 250·scale up.
                    if (t.position.x < AnoraMovement.ResizeGUI(new Rect(1300f, 940f, 400f, 200f)).xMin - 50f || t.position.y > 250f * AnoraMovement.scaleFont)
                    {
                        if (!m_showBadges)
                        {
                            m_startedTouchOnThisScreen = true;
                        }
                        else
                        {
                            // While badges are shown, a press only closes them and clears the
                            // flag, so its release does not also start the game.
                            m_showBadges = false;
                            m_startedTouchOnThisScreen = false;
                        }
                    }
                }

                // Any press ends processing for this frame, so later touches in the same frame are
                // ignored.
                return;
            }

            if (m_startedTouchOnThisScreen && !m_showBadges && t.phase.Equals(TouchPhase.Ended))
            {
                if (t.position.x > 200f * AnoraMovement.scaleFont || t.position.y < 880f * AnoraMovement.scaleFont)
                {
                    if (t.position.x < AnoraMovement.ResizeGUI(new Rect(1300f, 940f, 400f, 200f)).xMin - 50f || t.position.y > 250f * AnoraMovement.scaleFont)
                    {
                        Application.LoadLevel(3);
                    }
                }

                return;
            }
        }
    }

    void OnGUI()
    {
        // The style draws the tutorial toggle. Off-state normal and hover show the disabled
        // texture, and every other state shows the enabled one.
        m_font.normal.background = m_tutorialDisabled;
        m_font.hover.background = m_tutorialDisabled;
        m_font.focused.background = m_tutorialEnabled;
        m_font.active.background = m_tutorialEnabled;
        m_font.onNormal.background = m_tutorialEnabled;
        m_font.onHover.background = m_tutorialEnabled;
        m_font.onFocused.background = m_tutorialEnabled;
        m_font.onActive.background = m_tutorialEnabled;
        m_font.fontSize = (int)(55f * AnoraMovement.scaleFont);
        m_font.normal.textColor = Color.black;
        m_font.hover.textColor = Color.black;
        m_font.focused.textColor = Color.black;
        m_font.active.textColor = Color.black;
        m_font.onNormal.textColor = Color.black;
        m_font.onHover.textColor = Color.black;
        m_font.onFocused.textColor = Color.black;
        m_font.onActive.textColor = Color.black;

        Tutorial.m_tutorialIsEnabled = GUI.Toggle(AnoraMovement.ResizeGUI(new Rect(1700f, 920f, 130f, 130f)), Tutorial.m_tutorialIsEnabled, string.Empty, m_font);

        if (Tutorial.m_tutorialIsEnabled)
        {
            PlayerPrefs.SetInt("tutorial", 1);
        }
        else
        {
            PlayerPrefs.SetInt("tutorial", 0);
        }

        // The clear tint hides the button boxes so that only their textures show.
        GUI.backgroundColor = Color.clear;

        bool creditButtonPressed = GUI.Button(AnoraMovement.ResizeGUI(new Rect(1483f, 900f, 200f, 200f)), m_creditsButton);

        if (creditButtonPressed)
        {
            Application.LoadLevel(4);
        }

        bool badgesButtonPressed = GUI.Button(AnoraMovement.ResizeGUI(new Rect(1350f, 925f, 150f, 150f)), m_badgesButton);

        if (badgesButtonPressed)
        {
            m_showBadges = ! m_showBadges;
        }

        if(m_showBadges)
        {
            GUI.DrawTexture(AnoraMovement.ResizeGUI(new Rect(0f, 0f, 1920f, 1080f)), m_badgesBackground);
        }   

    }
}
