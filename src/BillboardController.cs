/*
 * Turns the object to face the main camera each frame, then adds a fixed Euler offset.
 */
using UnityEngine;

public class BillboardController : MonoBehaviour {

    public Vector3 offset;

    private bool flip = false;

    private Vector3 lastPos;

    // Update is called once per frame
    void Update () {

        if(Camera.main == null)
        {
            return;
        }

        transform.LookAt(Camera.main.transform);
        // Example: an offset of (0,180,0) makes the forward axis point away from the camera.
        transform.eulerAngles += offset;

        if(flip)
        {
            // No movement on screen counts as moving left, which gives a negative x scale.
            var movingRight = Camera.main.WorldToScreenPoint(transform.position).x > Camera.main.WorldToScreenPoint(lastPos).x;

            var theScale = transform.localScale;
            var value = movingRight ? 1 : -1;
            theScale.x = value * Mathf.Abs(theScale.x);
            transform.localScale = theScale;

            lastPos = transform.position;
        }

	}
}
