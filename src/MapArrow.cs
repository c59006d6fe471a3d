/*
 * Caches the arrow's RectTransform on first use and sets its rotation on request.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    private RectTransform _arrowRect;

    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                // While the lookup fails, the getter returns null and logs the error again on
                // every access.
                if(!_arrowRect)
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
            }
            return _arrowRect;
        }
    }

    public void rotate(Quaternion quat)
    {
        // Sets the world rotation, not the local one.
        ArrowRect.rotation = quat;
    }
}
