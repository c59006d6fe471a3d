/*
 * Keeps the camera zoom as a distance between minDisntance and maxDistance, changed each frame by
 * a two-finger pinch or the mouse wheel while allowZoom is set. Static helpers read and write it
 * as a normalized value from 0 to 1 and tween it, or the field of view, through coroutines. In
 * third-person view the distance also sets the camera's near clip plane each frame.
 */
using UnityEngine;
using System.Collections;

public class CameraZoom : MonoBehaviour
{
    public float clipPlaneModifier = 0.6f;
    public float defaultZoom = 0.5f;
    public float scrollSpeed = 5.0f;
    public float pinchSpeed = 0.05f;
    /// <summary>
    /// Current zoom distance; SetZoom keeps it between minDisntance and maxDistance.
    /// </summary>
    public float distance = 30.0f;
    public float minDisntance = 10.0f;
    public float maxDistance = 40.0f;
    public bool allowZoom = true;

    static CameraZoom _instance;

    public static CameraZoom instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = Singleton<CameraManager>.instance.cameraZoomer;
            }

            return _instance;
        }
    }

    void Update()
    {
        // The near clip plane follows the distance: 30 with modifier 0.6 gives 18.
        if (Singleton<CameraManager>.instance.currentCamViewMode == CamViewMode.ThirdPerson)
        {
            CameraManager.GetCam.nearClipPlane = distance * clipPlaneModifier;
        }
        if (allowZoom)
        {
            TouchZoom();
            MouseScrollZoom();
        }


    }



    void TouchZoom()
    {
        if (Input.touchCount == 2)
        {

            var touchZero = Input.GetTouch(0);
            var touchOne = Input.GetTouch(1);

            // Each finger's previous position is its current one minus its movement this frame.
            var touchZeroLastPos = touchZero.position - touchZero.deltaPosition;
            var touchOneLastPos = touchOne.position - touchOne.deltaPosition;
            print(touchZeroLastPos);
            var lastPosDiff = (touchZeroLastPos - touchOneLastPos).magnitude;

            var currentPosDiff = (touchZero.position - touchOne.position).magnitude;
            // Spreading the fingers makes currentPosDiff larger, so the coefficient goes negative
            // and zoom drops; pinching in raises it.
            var coeficient = lastPosDiff - currentPosDiff;

            var deltaScale = coeficient * pinchSpeed * Time.deltaTime;
            SetZoom(GetZoom() + deltaScale);
        }
    }

    void MouseScrollZoom()
    {
        if (Mathf.Abs(Input.mouseScrollDelta.y) > 0.01f)
        {
            var deltaScale = Input.mouseScrollDelta.y * scrollSpeed * Time.deltaTime;
            // Scrolling up, with positive y, lowers the zoom value and so shortens the distance.
            SetZoom(GetZoom() - deltaScale);
        }
    }

    public static void SetDefaultZoom()
    {
        SetZoom(instance.defaultZoom);
    }

    /// <summary>
    /// Clamps to 0..1 and maps linearly: with min 10 and max 40, 0.5 gives 25 and anything above 1
    /// gives 40.
    /// </summary>
    public static void SetZoom(float size)
    {
        size = Mathf.Clamp01(size);
        instance.distance = Mathf.Lerp(instance.minDisntance, instance.maxDistance, size);
    }

    /// <summary>
    /// Inverse of SetZoom: distance 25 gives (25-10)/30 = 0.5.
    /// </summary>
    public static float GetZoom()
    {
        float zoomInterval = instance.maxDistance - instance.minDisntance;

        var zoom = (instance.distance - instance.minDisntance);
        return Mathf.Clamp01(zoom / zoomInterval);
    }

    public static void Zoom(float start, float end, float duration = 1f)
    {
        Singleton<CameraManager>.instance.StartCoroutine(Zooming(start, end, duration));
    }

    public static void ZoomTo(float end, float duration = 1f)
    {
        Singleton<CameraManager>.instance.StartCoroutine(Zooming(GetZoom(), end, duration));
    }

    public static IEnumerator ZoomingTo(float end, float duration = 1f)
    {
        yield return Zooming(GetZoom(), end, duration);
    }

    /// <summary>
    /// Each frame it computes the next value, waits for the end of the frame, then applies it; once
    /// the elapsed time passes duration the loop stops and end is set exactly.
    /// </summary>
    public static IEnumerator Zooming(float start, float end, float duration)
    {
        float currentDuration = 0;
        while (true)
        {

            currentDuration += Time.deltaTime;

            float nextZoom = Mathf.Lerp(start, end, currentDuration / duration);

            yield return new WaitForEndOfFrame();

            SetZoom(nextZoom);


            if (currentDuration > duration)
            {
                break;

            }
        }

        SetZoom(end);
    }



    public static void LerpFov(bool initialIsCurrent=false,float initial=0, float end=0, float duration=0,float delay=0) {
        instance.StartCoroutine(LerpingFov(initialIsCurrent,initial,end,duration,delay));
    }

    /// <summary>
    /// In fastMode both delay and duration become 0; the first step then divides a positive time by
    /// 0, Lerp clamps that to 1, and the field of view lands on end at once.
    /// </summary>
    public static IEnumerator LerpingFov(bool initialIsCurrent = false,float initial = 0, float end = 0, float duration = 0, float delay = 0)
    {
        if (initialIsCurrent) { initial = CameraManager.GetCam.fieldOfView; }
        if (Singleton<PlaybackManager>.instance.fastMode) { duration = 0; }
        if (Singleton<PlaybackManager>.instance.fastMode) { delay = 0; }

        if (delay>0) {
            yield return new WaitForSeconds(delay);
        }

        float current = 0;
        while (true)
        {
            current += Time.deltaTime;

            CameraManager.GetCam.fieldOfView = Mathf.Lerp(initial, end, current / duration);
            if (current > duration)
            {
                CameraManager.GetCam.fieldOfView = Mathf.Lerp(initial, end, 1f);

                break;
            }

            yield return new WaitForEndOfFrame();
        }

        yield break;

     
    }
}
