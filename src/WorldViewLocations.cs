/*
 * Keeps a registry of world-map marker UI objects keyed by string id and reached through static
 * methods. The static methods resolve the instance through the world view manager singleton.
 * AddMarker instantiates the prefab, parents it under a lazily created "Locations" child and
 * records it. SetMarker moves a marker's target transform. RemoveMarker and RemoveAllMarkers
 * destroy markers and drop their entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class WorldViewLocations : MonoBehaviour {
	public WorldViewLocationUI locationUIPrefab;
	private Transform _locationsParent;
	public Transform locationsParent {
		get {
			// Created on first access as a child of this object with unit scale and zero local
			// offset, so markers share this object's transform.
			if (_locationsParent == null) {
				_locationsParent = new GameObject("Locations").transform;
				_locationsParent.SetParent(transform);
				_locationsParent.localScale = Vector3.one;
				_locationsParent.transform.localPosition = Vector3.zero;
			}
			return _locationsParent;
		} 
	}

	/// <summary>
	/// Each id maps to at most one marker, because AddMarker refuses ids already present.
	/// </summary>
	private Dictionary<string, WorldViewLocationUI> locationsUI = new Dictionary<string, WorldViewLocationUI>();


    public static WorldViewLocations instance {
        get
        {
            return Singleton<WorldViewManager>.instance.worldMapLocationController;
        }
    }

    public static bool HasMarker(string id) {
        return instance.locationsUI.ContainsKey(id);
    }
		
	public static bool RemoveMarker(string id) {
		if (!instance.locationsUI.ContainsKey(id)) {
			return false;
		}
		var locationUI = instance.locationsUI[id];
		// A stored marker whose object is already destroyed compares equal to null, so it is
		// skipped, but its entry is still removed.
		if (locationUI != null) {
			Destroy(locationUI.gameObject);
		}
		instance.locationsUI.Remove(id);
		return true;
	}

	public static void RemoveAllMarkers()
	{
		// Keys are copied first because RemoveMarker deletes entries while the loop runs.
		var keys = instance.locationsUI.Keys.ToArray();
		foreach (var key in keys)
		{
			RemoveMarker(key);
		}
	}


	public static bool SetMarker(string id, Vector3 pos)
	{
		if (!instance.locationsUI.ContainsKey(id))
		{
			Debug.Log("Cant remove worldmap marker id=" + id);
			return false;
		}
		if (instance.locationsUI[id].target == null)
		{
			Debug.Log("location has nulll target id=" + id);
			return false;
		}

		// Only the target transform moves, and the marker UI reads it through its target field.
		instance.locationsUI[id].target.position = pos;
		return true;

	}

    public static WorldViewLocationUI AddMarker(string id, Transform target = null, Vector3 dest = default(Vector3), IconData iconData = null, bool _updateRot = false) {
        // A duplicate id leaves the existing marker untouched and returns null.
        if (instance.locationsUI.ContainsKey(id)) {
            print("allready exists location id=" + id);
            return null;
        }

        // A non-zero dest replaces any target argument with a new object placed at dest. A dest of
        // exactly (0,0,0) counts as absent.
        if (dest != default(Vector3)) {
            target = new GameObject("WorldViewLocationTarget_id_" + id).transform;
            target.position = dest;

        }

        var locationUI = Instantiate(instance.locationUIPrefab);
        locationUI.gameObject.SetActive(true);
        locationUI.name = ("WorldViewLocationTarget_id_" + target.name);
        locationUI.image.sprite = iconData.sprite;
        locationUI.image.color = iconData.color;
        // The icon is square at a third of iconData.size, so a size of 30 gives 10 by 10.
        locationUI.image.rectTransform.SetSize(iconData.size * Vector2.one / 3f);
        locationUI.title.text = string.Empty;
        locationUI.transform.SetParent(instance.locationsParent);
        locationUI.transform.localScale = Vector3.one;
        locationUI.updateRot = _updateRot;
        locationUI.target = target;
        instance.locationsUI.Add(id, locationUI);
        return locationUI;
    }




}
