/*
 * Takes a snapshot of the camera state and restores it later: Save records transform, field of
 * view, far clip plane, culling mask, the CameraFollow offset and target, and whether zoom is
 * allowed, and Recover writes them back. Recover also applies fixed values that are not part of
 * the snapshot, so it always ends with clip modifier 0.6 and zoom 0.5.
 */
using UnityEngine;

public class CameraSettings : MonoBehaviour {

    int memMask;
    Vector3 memOffset;
    Transform memTarget;
    Vector3 memPos;
    bool memAllowZoom = true;
    Quaternion memRot;
    float originalCamFov;
    float memfarClip;

    Vector3 cameraOriginalPosition;
    Vector3 lastTargetPos;

    static CameraSettings _instance;

    /// <summary>
    /// The follow target recorded by the last Save, not the current one.
    /// </summary>
    public Transform GetLastTarget {
        get {
            return memTarget;
        }
    }

    public Vector3 GetLastTargetPos {
        get {
            return lastTargetPos;
        }
    }

    /// <summary>
    /// Fetched from CameraManager on first use, then cached.
    /// </summary>
    public static CameraSettings instance
    {

        get
        {
            if (_instance == null) {
                _instance = Singleton<CameraManager>.instance.cameraSettings;
            }
               
            return _instance;
        }
    }

    public void SetLastTargetPos(Vector3 lastpos) {
        lastTargetPos = lastpos;
    }

    public void Save() {

        cameraOriginalPosition = CameraManager.GetCam.transform.position;
        // A point 5 units straight ahead of the camera: at (0,2,0) facing +z this gives (0,2,5).
        lastTargetPos = CameraManager.GetCam.transform.forward * 5 + cameraOriginalPosition;

        originalCamFov = CameraManager.GetCam.fieldOfView;

        memOffset = CameraFollow.instance.offset;
        memTarget = CameraFollow.instance.target;
        memPos = CameraManager.GetCam.transform.position;
        memRot = CameraManager.GetCam.transform.rotation;

        memAllowZoom = Singleton<CameraManager>.instance.cameraZoomer.allowZoom;
        memfarClip = CameraManager.GetCam.farClipPlane;
        memMask = CameraManager.GetCam.cullingMask;
    }

    public void Recover() {
        // Recover also asks CameraManager for a panoramic view once the next move ends.
        Singleton<CameraManager>.instance.setCamViewPanoramicOnMoveEnd = true;

        CameraFollow.instance.offset = memOffset;
        Singleton<CameraManager>.instance.cameraZoomer.allowZoom = memAllowZoom;
        CameraFollow.instance.target = memTarget;
        CameraManager.GetCam.transform.position = memPos;
        CameraManager.GetCam.transform.rotation = memRot;
        Singleton<CameraManager>.instance.cameraZoomer.clipPlaneModifier=0.6f;
        CameraManager.GetCam.farClipPlane = memfarClip;
        CameraManager.GetCam.cullingMask = memMask;
        CameraManager.GetCam.fieldOfView = originalCamFov;
        // Zoom goes to the middle of its range, not to the value at Save time.
        CameraZoom.SetZoom(0.5f);
    }
}
