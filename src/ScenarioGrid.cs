/*
 * Keeps the scenario tiles around the camera target loaded as additive scenes. Tile definitions
 * are ScenarioTile prefabs loaded once from Resources, where each prefab's coord marks a grid cell
 * and its name is the scene to load or unload. Every two seconds, the loop converts the camera's
 * last target position to a cell. It then loads scenes for nearby cells missing from currentTiles
 * and unloads scenes for currentTiles entries now out of range.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenarioGrid : MonoBehaviour
{
	#region Properties
	List<ScenarioTile> _tilesPrefab;
	public List<ScenarioTile> tilesPrefab
	{
		get
		{
			if (_tilesPrefab == null)
				_tilesPrefab = Resources.LoadAll<ScenarioTile>("Prefabs/Scenarios").ToList();
			return _tilesPrefab;
		}
	}

	public int radius = 1;
	public float sizeTile = 50;
	public List<ScenarioTile> currentTiles = new List<ScenarioTile>();
	#endregion

	

    #region Proximity
    public IEnumerator UpdatingProximityLoop()
	{
		while (true)
		{
			yield return new WaitForSeconds(2);
			var priorityBefore = Application.backgroundLoadingPriority;
			// Loading runs at low background priority for each pass, and the previous priority is
			// restored after the pass.
			Application.backgroundLoadingPriority = ThreadPriority.Low;
			yield return UpdatingProximity(CameraManager.instance.cameraSettings.GetLastTargetPos);
			Application.backgroundLoadingPriority = priorityBefore;
		}
	}

	public IEnumerator UpdatingProximity(Vector3 pos)
	{
        var x = pos.x / 50f;
        var z = pos.z / 50f;
		// The cast truncates toward zero, so position (120, -30) gives cell (2, 0), because 2.4
		// becomes 2 and -0.6 becomes 0.
		var coord = new Vector2Int((int)x, (int)z);
        var nearTilesPrefab = GetNearTilesPrefab(coord, radius);

        foreach (var nearTilePrefab in nearTilesPrefab)
        {
            if (!IsCurrentTile(nearTilePrefab.coord))
				yield return LoadingTile(nearTilePrefab.coord);
        }

		foreach (var currentTile in currentTiles)
		{
			var shouldRemove = nearTilesPrefab.Exists(t => t.coord == currentTile.coord) == false;
			if (shouldRemove)
				yield return UnloadingTile(currentTile.coord);
		}
	}
    #endregion

    #region Currents
    private bool IsCurrentTile(Vector2Int coord)
    {
        return GetTile(coord) != null;
    }

	public IEnumerator LoadingTile(Vector2Int coord)
	{
		var scene = GetTilePrefab(coord).name;
		var async = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
		yield return async;
	}

    public IEnumerator UnloadingTile(Vector2Int coord)
    {
		var scene = GetTilePrefab(coord).name;
		var async = SceneManager.UnloadSceneAsync(scene);
		yield return async;
    }

	ScenarioTile GetTilePrefab(Vector2Int coord)
    {
		return tilesPrefab.Find(t => t.coord == coord);
    }

	List<ScenarioTile> GetNearTilesPrefab(Vector2Int coord, int radius)
    {
		// Distance is Euclidean on cell coords, so radius 1 covers the centre and its four edge
		// neighbours but not the diagonals, which lie about 1.41 away.
		return tilesPrefab.FindAll(t => (t.coord - coord).magnitude <= radius);
    }

	ScenarioTile GetTile(Vector2Int coord)
    {
		return currentTiles.Find(t => t.coord == coord);
    }

	List<ScenarioTile> GetNearTiles(Vector2Int coord, int radius)
    {
		return currentTiles.FindAll(t => (t.coord - coord).magnitude <= radius);
    }
	#endregion
}
