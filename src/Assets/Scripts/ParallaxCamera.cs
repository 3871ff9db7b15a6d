using UnityEngine;

public class ParallaxCamera : MonoBehaviour
{
    public delegate void ParallaxCameraDelegate(float deltaMovement); // create a new delegate type
    public ParallaxCameraDelegate onCameraTranslate;                  // use that delegate type to hold some functions

    private float oldPosition;

    // Use this for initialization
    void Start()
    {
        oldPosition = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x != oldPosition)
        {
            // if any function in the delegate (e.g. any function subscribing to this delegate)...
            if (onCameraTranslate != null)
            {
                // Positive when the camera moves left. From x = 3 to x = 5 the delta is -2.
                float delta = oldPosition - transform.position.x;
                onCameraTranslate(delta);                       // ...call all those functions
            }
            // Also updated with no subscribers, so a later subscriber does not get a jump built up
            // before it joined.
            oldPosition = transform.position.x;                   // ...this is so we know the previous position
        }

    }
}
