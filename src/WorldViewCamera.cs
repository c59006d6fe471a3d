using UnityEngine;

/// <summary>
/// The camera of the world view. Its focus point drives chunk loading while the world view is open.
/// </summary>
public class WorldViewCamera : MonoBehaviour
{
    public Camera myCamera;

    /// <summary>
    /// The point of the ground (height 0) at the centre of the view; a camera not looking down at
    /// the ground gives its own position.
    /// </summary>
    public Vector3 GetFocusPoint()
    {
        Ray ray = new Ray(myCamera.transform.position, myCamera.transform.forward);
        float distance;
        if (new Plane(Vector3.up, Vector3.zero).Raycast(ray, out distance))
            return ray.GetPoint(distance);

        return myCamera.transform.position;
    }
}
