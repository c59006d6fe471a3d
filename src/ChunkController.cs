/*
 * Streams scenario chunks in and out around a focus point. StartUpdating builds one trigger
 * BoxCollider per meta chunk from ScenarioManager, each named after its chunk. It then runs a
 * coroutine that every 1/updateSpeed seconds measures the focus point's distance to each box and
 * loads, shows or unloads the matching scenario. The box name is the key back into
 * ScenarioManager, and nearestChunk records the loaded chunk whose box last held the point.
 * ChunkUpdaterSettings holds the tunables, and RestoreDefault brings back the copy taken in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class ChunkUpdaterSettings
{
	public bool useWorldViewCamera;
	public float updateRadiusFar = 50;
	public bool allowNearObjects = true;
	public float updateSpeed = 4f;

	public bool allowInteriorsToLoad = true;

	/// <summary>
	/// A memberwise copy is enough here because every field is a value type, so the copy shares
	/// nothing with its source.
	/// </summary>
	public ChunkUpdaterSettings ShallowClone()
	{
		return (ChunkUpdaterSettings)MemberwiseClone();
	}
}

public class ChunkController : MonoBehaviour
{
	public ChunkUpdaterSettings settings;
	
	ChunkUpdaterSettings originalSettings;
	
	IEnumerator updatingCoroutine;

	[HideInInspector]
	public List<BoxCollider> colliders;

	public Dictionary<string, ScenarioChunk> currentChunks = new Dictionary<string, ScenarioChunk>();
	
	/// <summary>
	/// Builds a new list of the chunk names from currentChunks on each read, so a caller may change
	/// it without touching the dictionary.
	/// </summary>
	public List<string> GetCurrentLoadedScenarios
	{
		get
		{
			var temp = new List<string>();
			
			currentChunks.ToList().ForEach(c =>
				temp.Add(c.Value.name)
			);

			return temp;
		}
	}
	
	ScenarioChunk nearestChunk;
	/// <summary>
	/// Falls back to the first value in currentChunks while no loaded box has been found to contain
	/// the focus point, and gives null if currentChunks is empty too.
	/// </summary>
	public ScenarioChunk GetCurrentChunk
	{
		get
		{
			if (nearestChunk == null)
			{
				if (currentChunks.Count > 0)
				{
					return currentChunks.Values.ToArray()[0];
				}
			}
			
			return nearestChunk;
		}
	}
	
	Transform _collidersParent;

	/// <summary>
	/// Looks for a child named "Colliders" once and caches it; if there is none, it creates one
	/// under this object at the local origin.
	/// </summary>
	public Transform GetCollidersParent
	{
		get
		{
			if (_collidersParent == null)
			{
				_collidersParent = transform.GetComponentInChildByName<Transform>("Colliders", false);
				
				if (_collidersParent == null)
				{
					_collidersParent = new GameObject("Colliders").transform;
					_collidersParent.SetParent(transform);
					_collidersParent.localPosition = Vector3.zero;
				}
			}
			
			return _collidersParent;
		}
	}

	/// <summary>
	/// Not stored on this class: every access goes through the ScenarioManager singleton's
	/// chunkController.
	/// </summary>
	public static ChunkController instance
	{
		get { return Singleton<ScenarioManager>.instance.chunkController; }
	}
	
	#region MonoBehaviour
	
	void Awake()
	{
		// A copy, so later edits to settings leave the values RestoreDefault brings back.
		originalSettings = settings.ShallowClone();
	}
	
	/// <summary>
	/// One trigger per meta chunk, on the "ScenarioChunk" layer and named after it, so
	/// UpdatingAreas can turn area.name back into a scenario name.
	/// </summary>
	static void GeneraTriggerColliders()
	{
		var metaChunks = ScenarioManager.GetMetaChunks.Values;

		foreach (var metaChunk in metaChunks)
		{
			var go = new GameObject(metaChunk.name);

			go.layer = LayerMask.NameToLayer("ScenarioChunk");
			
			var collider = go.AddComponent<BoxCollider>();
			collider.size = metaChunk.size;
			collider.isTrigger = true;

			collider.transform.position = metaChunk.pos;
			collider.center = metaChunk.boxCenter;

			collider.transform.eulerAngles = metaChunk.rot;
			// SetParent keeps the world pose by default, so the position and rotation set above
			// stay as given.
			collider.transform.SetParent(instance.transform);

			instance.colliders.Add(collider);
		}
	}
	
	void DestroyColliders()
	{
		// Iterates a copy and skips entries whose objects Unity has already destroyed, then
		// empties the list.
		var colliders = this.colliders.ToArray();

		foreach (var col in colliders)
		{
			if (col != null)
			{
				Destroy(col.gameObject);
			}
		}

		this.colliders.Clear();
	}

	#endregion
	
	#region Interface
	
	public static Vector3 GetTargetPoint()
	{
		if (instance.settings.useWorldViewCamera)
			return Singleton<WorldViewManager>.instance.worldMapCameraController.GetFocusPoint();
		
		return CameraManager.GetFocusPoint();
	}
	
	#endregion
	
	#region Static Methods
	
	public static void StartUpdating()
	{
		Debug.Log("Start ChunkUpdating");
		
		// Stopping first tears down the colliders and any running loop, so calling this twice
		// leaves one set of triggers and one coroutine.
		StopChunkUpdating();
		
		GeneraTriggerColliders();
		
		instance.updatingCoroutine = Updating();
		instance.StartCoroutine(instance.updatingCoroutine);
	}
	
	public static void StopChunkUpdating()
	{
		Debug.Log("Stop ChunkUpdating");
		
		instance.DestroyColliders();
		
		if (instance.updatingCoroutine != null)
			instance.StopCoroutine(instance.updatingCoroutine);
	}
	
	public static void RestoreDefault()
	{
		instance.settings = instance.originalSettings.ShallowClone();
	}
	
	/// <summary>
	/// A zero argument means leave unchanged, so the radius cannot be set to zero here. Both may
	/// apply in order: (100, 0.5) sets 100 and then halves it to 50, while (0, 1.5) turns the
	/// default 50 into 75.
	/// </summary>
	public static void SetChunkSettings(float updateRadiusFar = 0, float updateRadiusFarModifier = 0)
	{
		if (updateRadiusFar != 0)
			instance.settings.updateRadiusFar = updateRadiusFar;
		
		if (updateRadiusFarModifier != 0)
			instance.settings.updateRadiusFar *= updateRadiusFarModifier;		
	}
	
	
	static IEnumerator Updating()
	{
		while(true)
		{
			// Read on each pass, so a change to updateSpeed takes effect at the next wait; 4 gives
			// a 0.25 second interval.
			yield return new WaitForSeconds(1f / instance.settings.updateSpeed);
			
			var focusPoint = GetTargetPoint();
			
			// Yielding the nested enumerator makes Unity finish the whole sweep before the next
			// wait starts.
			yield return UpdatingAreas(focusPoint);
			
		}
	}
	
	static IEnumerator UpdatingAreas(Vector3 pos)
	{
		// The copy keeps the loop valid if the list changes while this coroutine is suspended on a
		// load or unload.
		var nearChunks = instance.colliders.ToArray();
		
		foreach (var area in nearChunks)
		{
			if (area == null)
			{
				continue;
			}
			
			var isLoaded = ScenarioManager.IsChunkLoaded(area.name);
			
			// Uses the world-space axis-aligned bounds, so a rotated box is tested against its
			// enclosing box. Distance stays 0 inside; outside, it is the gap to the nearest bounds
			// point. With a radius of 50, a point 30 outside is near and one 60 outside is far.
			var isInside = area.bounds.Contains(pos);
			var distance = 0f;
			
			if (!isInside)
			{
				var closestPoint = area.bounds.ClosestPoint(pos);
				distance = Vector3.Distance(closestPoint, pos);
			}
			
			var isFar = distance > instance.settings.updateRadiusFar;
			
			var metaChunk = ScenarioManager.GetMetaChunk(area.name);

			if (metaChunk == null)
			{
				Debug.Log("________ wrong area metaChunk not found="+area.name);
				continue;
			}

			if (isLoaded)
			{
				var chunk = ScenarioManager.GetChunk(area.name);
				
				var currentChunkIsInterior = instance.GetCurrentChunk.IsInterior;
				
				// Only the chunk that contains the point gets its near objects; other loaded
				// chunks are shown without them.
				var shouldShowNearObjects = isInside && instance.settings.allowNearObjects;

				chunk.Show(shouldShowNearObjects);
				
				if (isInside )
				{
					// If the point lies in several loaded boxes, the last one in list order wins.
					instance.nearestChunk = chunk;
				}

				
				if (isFar)
				{
					// The sweep moves on to the next box only after the coroutine resumes from
					// this yield.
					yield return ScenarioManager.UnloadingScenario(area.name);
				}
			}
			else
			{
				if (!isFar)
				{
					// Chunks within range are loaded unless they are interiors and
					// allowInteriorsToLoad is off.
					var isAllowedToLoadInterior = !metaChunk.isInterior || (metaChunk.isInterior && instance.settings.allowInteriorsToLoad);
					
					if (isAllowedToLoadInterior)
					{
						yield return ScenarioManager.LoadingScenario(area.name);
					}
				}
			}
		}
	}

	public void OnDrawGizmos()
	{
		// Only in play mode, since the target point is read through instance and the camera
		// managers. Color.red / 3 divides alpha too, giving (0.33, 0, 0, 0.33), a faint sphere of
		// radius updateRadiusFar.
		if (Application.isPlaying)
		{
			Gizmos.color = Color.red / 3;
			Gizmos.DrawSphere(GetTargetPoint(), settings.updateRadiusFar);
		}
	}
	#endregion
}
