// Stand-in for the minimap plug-in's map marker: a small working replacement written from its
// callers in src/ (MinimapManager.cs). The marker stands at a world position (its own transform's)
// and keeps an icon (an Image with markerSprite, tinted colorTint, markerSize times the map's scale
// on each side) on the map canvas where that position lies relative to the player. Beyond the
// radar's distance the icon is pinned on the map's rim, or hidden when hideOutOfRadius is set; with
// no player to measure from it is hidden. The icon goes with the marker when it is destroyed.
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
    public Sprite markerSprite;
    public float markerSize = 1f;
    public Color colorTint = Color.white;
    public bool hideOutOfRadius = true;

    MapCanvasController map;
    Image icon;

    void LateUpdate()
    {
        if (map == null)
        {
            map = FindObjectOfType<MapCanvasController>();
            if (map == null) return;
        }
        if (icon == null)
        {
            var iconObject = new GameObject(name + " icon");
            iconObject.transform.SetParent(map.transform, false);
            icon = iconObject.AddComponent<Image>();
        }

        icon.sprite = markerSprite;
        icon.color = colorTint;
        icon.rectTransform.sizeDelta = Vector2.one * (markerSize * map.scale);

        if (map.playerTransform == null)
        {
            icon.gameObject.SetActive(false);
            return;
        }
        bool outside;
        icon.rectTransform.anchoredPosition = map.ToMap(transform.position, out outside);
        icon.gameObject.SetActive(!(outside && hideOutOfRadius));
    }

    void OnDestroy()
    {
        if (icon != null)
            Destroy(icon.gameObject);
    }
}
