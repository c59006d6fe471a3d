// Stand-in for the minimap plug-in's map canvas: a small working replacement written from its
// callers in src/ (MinimapManager.cs). It is the round radar on the UI that shows what lies within
// radarDistance world units of playerTransform, north up; its MapMarkers place their icons on it
// (see MapMarker.cs). scale is the size factor the map gives its marker icons.
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
    public float radarDistance = 10f;
    public float scale = 1f;

    public RectTransform rectTransform
    {
        get { return (RectTransform)transform; }
    }

    /// <summary>Half the shorter side of the map's rect: where radarDistance lands.</summary>
    internal float MapRadius
    {
        get
        {
            Rect rect = rectTransform.rect;
            return Mathf.Min(rect.width, rect.height) / 2f;
        }
    }

    /// <summary>
    /// Where a world point shows on the map, from its centre, in the map's units: its ground offset
    /// (x, z) from the player scaled so that radarDistance reaches the rim; a point beyond the radar
    /// is pinned on the rim. outside tells whether it lies beyond the radar.
    /// </summary>
    internal Vector2 ToMap(Vector3 worldPoint, out bool outside)
    {
        Vector3 offset = worldPoint - playerTransform.position;
        Vector2 ground = new Vector2(offset.x, offset.z);
        outside = ground.magnitude > radarDistance;
        if (outside) ground = ground.normalized * radarDistance;
        return ground * (MapRadius / radarDistance);
    }
}
