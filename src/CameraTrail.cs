/*
 * Keeps the camera behind and above its target each frame, easing toward that spot and turning to
 * look at the target.
 */
using UnityEngine;

public class CameraTrail : MonoBehaviour {

    public float trailDist = 5;
    public float heightOffset = 5;
    public float camDelay = 0.02f;
    public Transform target;

    private void Update()
    {
        Vector3 desiredPosition = target.position - target.forward * trailDist;
        desiredPosition.y = desiredPosition.y + heightOffset;
        // Moves camDelay of the remaining gap each frame; with 0.02, a 10-unit gap closes by 0.2.
        transform.position += (desiredPosition - transform.position) * camDelay;
        transform.LookAt(target.transform);
    }

}
