using UnityEngine;

/// <summary>
/// Turns the object by RotationAmount degrees per second. FixedUpdate is public so it can also be
/// stepped by hand while physics time is stopped.
/// </summary>
public class RotateBehaviour : MonoBehaviour
{
    public Vector3 RotationAmount;

    public void FixedUpdate()
    {
        transform.Rotate(RotationAmount * Time.fixedDeltaTime);
    }
}
