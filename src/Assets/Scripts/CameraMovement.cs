/*
 * Keeps the camera at a fixed offset from the target each frame, and stops following once
 * AnoraMovement reports death.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform target;
    public static float Z_CAM_DISTANCE = -10.0f;
    public static float X_CAM_DISTANCE = 2.0f;

    // Update is called once per frame
    void Update()
    {

        if (AnoraMovement.m_isDead == true)
        {
            return;
        }

        // With the defaults, a target at (5, 1, 0) puts the camera at (7, 1, -10).
        transform.position = target.position + new Vector3(X_CAM_DISTANCE, 0, Z_CAM_DISTANCE);

    }
}
