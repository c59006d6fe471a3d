/*
 * Pans the shared camera in world space by mouse or single-touch drags while allowDrag is set,
 * then keeps its x and z within clampArea of the point where dragging was switched on. Update
 * records that centre, calls Drag and then ClampCamera, and the height is never clamped.
 */
using UnityEngine;

public class CameraDragger : MonoBehaviour {

    public bool allowDrag;
    public Vector3 clampMiddle;
    private Vector3 startMouse;
    private bool isMouseDown;
    private bool allowDragBefore;

    public float maxDiffDrag = 100;
    public float speedDrag = 0.5f;
    public float yModifier = 2;
    public Vector3 clampArea = new Vector3(100, 100, 100);

    void Update() {
        if (allowDrag) {
            // Comparing with last frame's flag catches only the frame dragging turns on, so the
            // clamp centre is taken once per enable and not every frame.
            if (allowDragBefore != allowDrag) {
                clampMiddle = CameraManager.GetCam.transform.position;
            }
            Drag();
            ClampCamera();
        }

        allowDragBefore = allowDrag;
    }

    void ClampCamera() {
        float x = Mathf.Clamp(CameraManager.GetCam.transform.position.x, 
            clampMiddle.x - clampArea.x, clampMiddle.x + clampArea.x);
        float y = CameraManager.GetCam.transform.position.y;
        float z = Mathf.Clamp(CameraManager.GetCam.transform.position.z, 
            clampMiddle.z - clampArea.z, clampMiddle.z + clampArea.z);
        CameraManager.GetCam.transform.position = new Vector3(x, y, z);
    }

    void Drag() {
        if (Input.touchCount == 2) return;

        if (Input.GetMouseButtonDown(0)) {
            startMouse = Input.mousePosition;
            isMouseDown = true;
            // A press drives the camera for only half a second; after that it stops moving until
            // the next press.
            this.ExecuteIn(0.5f, () => isMouseDown = false);
        }

        if (Input.GetMouseButton(0) && isMouseDown) {
            // The offset is measured from the press point, not the last frame, so holding the
            // pointer still off-centre keeps the camera moving at a steady speed.
            var diff = Input.mousePosition - startMouse;
            diff = Vector3.ClampMagnitude(diff, maxDiffDrag);
            float zoom = Mathf.Clamp(CameraZoom.GetZoom(), 0.5f, 0.9f);
            // Example: with speedDrag 0.5 and zoom clamped to 0.5, each pixel of offset moves one
            // unit per second; at zoom 0.9 it is about 0.56.
            var prop = speedDrag * Time.deltaTime / zoom;
            Vector3 pos = new Vector3();
            pos += -Singleton<CameraManager>.instance.right * diff.x * prop;
            pos += -Singleton<CameraManager>.instance.forward * diff.y * prop * yModifier;
            CameraManager.GetCam.transform.Translate(pos, Space.World);
        }

        if (Input.GetMouseButtonUp(0)) {
            isMouseDown = false;
        }
    }

}
