using UnityEngine;

/// <summary>
/// The camera of the world view. Its focus point drives chunk loading while the world view is open.
/// </summary>
public class WorldViewCamera : MonoBehaviour
{
    public Camera myCamera;

    /// <summary>
    /// The world view opens high over the controlled character, looking straight down, so the
    /// chunks about it stream in and its marker sits in the middle.
    /// </summary>
    void OnEnable()
    {
        if (!MoveManager.IsControlling)
            return;
        myCamera.transform.position = MoveManager.GetCurrentCharacterPos + Vector3.up * 200f;
        myCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
    }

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
