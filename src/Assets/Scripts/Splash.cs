using UnityEngine;

public class Splash : MonoBehaviour
{

    // Image and time to display the image. Only used if we have a start menu for the game.
    public Texture imageToDisplay;
    public float timeToDisplayImage;
    public int nextLevelToLoad;
    private float timeForNextScreen;

    public bool m_startedTouchOnThisScreen = false;
    // Use this for initialization
    void Start()
    {
        timeForNextScreen = Time.time + timeToDisplayImage;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= timeForNextScreen)
        {
            Application.LoadLevel(nextLevelToLoad);
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                //take note that we started a touch
                m_startedTouchOnThisScreen = true;
            }
            else if (m_startedTouchOnThisScreen == true && Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
            {
                Application.LoadLevel(Application.loadedLevel + 1);
                break;
            }
        }

    }
    void OnGUI()
    {
        // Displays the image
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), imageToDisplay);
    }
}
