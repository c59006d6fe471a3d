/*
 * Keeps the hail effect at the camera's last target position every frame.
 */
using UnityEngine;

public class HailEffect : MonoBehaviour
{
    public AudioSource hailSound;

    private void Update()
    {
        transform.position = CameraManager.instance.cameraSettings.GetLastTargetPos;
    }
}
