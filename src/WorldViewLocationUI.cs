/*
 * Keeps a UI marker over a world target each frame by projecting the target through the world-map
 * camera into the game canvas size, and can turn the marker with the target's yaw.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldViewLocationUI : MonoBehaviour
{
    public Image image;
    public Text title;

    public bool updateRot;

    public Transform target;
    void Update()
    {
        transform.localPosition = RectTransformExtensions.WorldToUI(
            target.position,
            Singleton<Game>.instance.rectTransform.GetSize(),
            default,
            Singleton<WorldViewManager>.instance.worldMapCameraController.myCamera);
        if (updateRot)
        {
            var eulerAngles = target.eulerAngles;
            // A yaw of 90 gives an offset of 45 and a Z rotation of -45; a yaw of 45 leaves the
            // marker unrotated.
            var offset = eulerAngles.y - 45;
            transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -offset));
        }
    }
}
