using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
    public float parallaxFactor;                                        // we'll use this to change how fast our object moves back and forth

    public void Move(float delta)
    {
        // For moving the parallax layers across, using the parallax factor
        Vector3 newPos = transform.localPosition;                       // current local position of our object. Local meaning relative to its parent
        newPos.x -= delta * parallaxFactor;                             // apply the camera movement to our original position. Note that we would want - for it to go in reverse

        transform.localPosition = newPos;                               // assign it back to our transform
    }
}
