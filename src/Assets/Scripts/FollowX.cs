using UnityEngine;

public class FollowX : MonoBehaviour
{
    public Transform mainCamera;

    // Update is called once per frame
    void FixedUpdate()
    {
        transform.position = new Vector3(mainCamera.position.x, transform.position.y, transform.position.z);
    }
}
