using UnityEngine;
using UnityEngine.UI;

public class CameraInspector : MonoBehaviour
{
    public RawImage rawImage;

    public Camera viewCam;

    /// <summary>
    /// The offset that the viewed object should place from the camera.
    /// </summary>
    public Vector3 viewCamLocalOffset = new Vector3(0f, 1f, 3f);

    /// <summary>
    /// The speed of the rotation of the viewed object.
    /// </summary>
    public Vector3 viewRotateSpeed = new Vector3(0f, 100f, 0f);

    /// <summary>
    /// Updates the item of the camera to view.
    /// </summary>
    /// <param name="newItem">The item to view.</param>
    /// <param name="viewCamLocalOffset">The offset for that item.</param>
    /// <param name="viewRotateSpeed">The rotation speed for that item.</param>
    public void UpdateItem(
        GameObject newItem,
        Vector3 viewCamLocalOffset = default(Vector3),
        Vector3 viewRotateSpeed = default(Vector3))
    {
        // The view holds one item, and it is the first child of viewCam.
        RemoveItem();

        newItem.transform.SetParent(viewCam.transform);
        newItem.transform.localPosition = viewCamLocalOffset;

        var rotate = newItem.gameObject.AddComponent<RotateBehaviour>();
        rotate.RotationAmount = viewRotateSpeed;
        rotate.ExecuteEach(0.05f, 0f, rotate.FixedUpdate);
        rotate.transform.eulerAngles = viewRotateSpeed;
    }

    /// <summary>
    /// Removes the item.
    /// </summary>
    public void RemoveItem()
    {
        if (viewCam.transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so the old child stays under viewCam
            // until then.
            Destroy(viewCam.transform.GetChild(0).gameObject);
        }
    }
}
