using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows where a stage takes place: the world map with the marker of the stage's location. Each
/// child of markersParent is the marker of the Location with its name.
/// </summary>
public class WorldMapManager : Singleton<WorldMapManager>
{
    public GameObject worldMap;
    public Transform markersParent;
    public Text locationText;

    public float showingTime = 3f;

    /// <summary>
    /// Waits while the map is up, so the caller goes on once it is hidden again.
    /// </summary>
    public static IEnumerator ShowingLocation(Stage stage)
    {
        if (!stage.showWorldMap || PlaybackManager.instance.skipShowingMap)
            yield break;

        string location = stage.GetLocation.ToString();

        foreach (Transform marker in instance.markersParent)
        {
            marker.gameObject.SetActive(marker.name == location);
        }

        instance.locationText.text = location;
        instance.worldMap.SetActive(true);

        yield return new WaitForSeconds(instance.showingTime);

        instance.worldMap.SetActive(false);
    }
}
