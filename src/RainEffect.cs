/*
 * Each enable starts a coroutine that keeps moving the rain to the camera's last target position,
 * once per second instead of every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainEffect : MonoBehaviour
{
    public AudioSource rainSound;

    private void OnEnable()
    {
        StartCoroutine(Raining());
    }

    IEnumerator Raining()
    {
        while (true)
        {
            transform.position = CameraManager.instance.cameraSettings.GetLastTargetPos;
            yield return new WaitForSeconds(1);
        }
    }
}
