// Stand-in for the SimpleGesture plug-in's four-axis flick swipes: a small working replacement
// written from its caller in src/ (SwipeController.cs). A hidden object made on the first
// registration watches the mouse (the host drives it with Input.QueueMouse): a press and a release
// whose movement runs mostly along one axis, by at least FlickDistance pixels, is a flick that way
// (screen y grows upwards) and calls the delegates registered for that direction.
using UnityEngine;

public static class SimpleGesture
{
    public delegate void GestureDelegate();

    /// <summary>Shortest movement, in pixels along the main axis, that counts as a flick.</summary>
    const float FlickDistance = 50f;

    static GestureDelegate swipeUp, swipeDown, swipeLeft, swipeRight;
    static FlickDetector detector;

    public static void On4AxisFlickSwipeUp(GestureDelegate gesture)
    {
        EnsureDetector();
        swipeUp += gesture;
    }

    public static void On4AxisFlickSwipeDown(GestureDelegate gesture)
    {
        EnsureDetector();
        swipeDown += gesture;
    }

    public static void On4AxisFlickSwipeLeft(GestureDelegate gesture)
    {
        EnsureDetector();
        swipeLeft += gesture;
    }

    public static void On4AxisFlickSwipeRight(GestureDelegate gesture)
    {
        EnsureDetector();
        swipeRight += gesture;
    }

    public static void Stop4AxisFlickSwipeUp(GestureDelegate gesture)
    {
        swipeUp -= gesture;
    }

    public static void Stop4AxisFlickSwipeDown(GestureDelegate gesture)
    {
        swipeDown -= gesture;
    }

    public static void Stop4AxisFlickSwipeLeft(GestureDelegate gesture)
    {
        swipeLeft -= gesture;
    }

    public static void Stop4AxisFlickSwipeRight(GestureDelegate gesture)
    {
        swipeRight -= gesture;
    }

    static void EnsureDetector()
    {
        if (detector != null) return;
        var go = new GameObject("SimpleGesture");
        go.hideFlags = HideFlags.HideInHierarchy;
        Object.DontDestroyOnLoad(go);
        detector = go.AddComponent<FlickDetector>();
    }

    static void Flick(Vector2 moved)
    {
        if (Mathf.Abs(moved.x) > Mathf.Abs(moved.y))
        {
            if (Mathf.Abs(moved.x) < FlickDistance) return;
            if (moved.x > 0f) swipeRight?.Invoke();
            else swipeLeft?.Invoke();
        }
        else
        {
            if (Mathf.Abs(moved.y) < FlickDistance) return;
            if (moved.y > 0f) swipeUp?.Invoke();
            else swipeDown?.Invoke();
        }
    }

    class FlickDetector : MonoBehaviour
    {
        bool pressed;
        Vector2 pressPosition;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressed = true;
                pressPosition = Input.mousePosition;
            }
            else if (Input.GetMouseButtonUp(0) && pressed)
            {
                pressed = false;
                Flick((Vector2)Input.mousePosition - pressPosition);
            }
        }
    }
}
