/*
 * Loads scene 2 when a touch ends, but only after a touch has begun while this screen was active.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    /// <summary>
    /// Shared across all touches, so a release only counts if some press was seen here first.
    /// </summary>
    private bool m_startedTouchOnThisScreen = false;

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                m_startedTouchOnThisScreen = true;
            }
            else if (m_startedTouchOnThisScreen == true && Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
            {
                Application.LoadLevel(2);
                break;
            }
        }
    }
}
