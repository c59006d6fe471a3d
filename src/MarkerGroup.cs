/*
 * Gives minimap code lazy, cached access to the marker container's RectTransform, which
 * RequireComponent guarantees is present.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[AddComponentMenu("MiniMap/Marker Group")]
public class MarkerGroup : MonoBehaviour {
	private RectTransform _rectTransform;

	public RectTransform MarkerGroupRect
    {
        get
        {
            if (!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            return _rectTransform;
        }
    }
}
