/*
 * Captures a ScenarioChunk's trigger-box geometry, world transform, interior flag and location,
 * plus its named spots and spot arrays, in a serializable form. ChunkController builds its trigger
 * boxes from pos, size, boxCenter and rot, and checks isInterior before loading. The lookup
 * methods log and return Vector3.zero or an empty array for unknown names instead of throwing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MetaChunk
{
	public string name;
	public Location location;
	public bool isInterior;
	
	public Vector3 pos;
	public Vector3 boxCenter;
	public Vector3 size;
	public Vector3 rot;
	public StrSpotDictionary spots = new StrSpotDictionary();
	public StrSpotArrayDictionary spotsArray = new StrSpotArrayDictionary();

	/// <summary>
	/// Spot positions and rotations are read in world space from the children of spotsParent and
	/// spotsArrayParent.
	/// </summary>
	public MetaChunk(ScenarioChunk chunk, Location _location)
	{
		name = chunk.name;

		size = chunk.GetBoxCollider.size;
		pos = chunk.transform.position;
		boxCenter = chunk.GetBoxCollider.center;
		
		rot = chunk.transform.eulerAngles;
		
		isInterior = chunk.IsInterior;
		location = _location;
		
		var spots = chunk.spotsParent.GetChildren();
		
		foreach (var spot in spots)
		{
			// When two spots share a name, the first child is kept and later ones are only logged.
			if (!this.spots.ContainsKey(spot.name))
			{
				this.spots.Add(spot.name, new Spot(spot.name, spot.position, spot.eulerAngles));
			}
			else
			{
				Debug.Log("spot already exits! metaChunk="+name+" spot="+spot.name);
			}
		}
		
		var spotsArray = chunk.spotsArrayParent.GetChildren();
		
		foreach (var spotArray in spotsArray)
		{
			// Each child of spotsArrayParent becomes one SpotArray, built from the positions and
			// rotations of its own children.
			this.spotsArray.Add(spotArray.name, new SpotArray(

			spotArray.name,
			spotArray.GetChildren().ToPositionArray(),
			spotArray.GetChildren().ToRotationArray()
			));
		}
	}

	public bool HasSpot(String spotName) 
	{
		return spots.ContainsKey(spotName);
	}
	
	public bool HasSpotsArray(String spotsArrayName) 
	{
		return spotsArray.ContainsKey(spotsArrayName);
	}

	public Vector3 GetSpotPos(String spotName)
	{
		if (!spots.ContainsKey(spotName))
		{
			Debug.Log("spot not found="+spotName+" metachunk="+name);
			// Vector3.zero is also a valid position, so a caller that must tell the cases apart
			// should call HasSpot first.
			return Vector3.zero;
		}
		
		return spots[spotName].spot;
	}

	public Vector3 GetSpotRot(String spotName)
	{
		if (!spots.ContainsKey(spotName))
		{
			Debug.Log("spot not found="+spotName);
			return Vector3.zero;
		}
		
		return spots[spotName].rot;
	}

	public Vector3[] GetSpotsArrayPos(String spotArrayName)
	{
		if (!spotsArray.ContainsKey(spotArrayName))
		{
			Debug.Log("spot array not found="+spotArrayName);
			return new Vector3[0];
		}
		
		return spotsArray[spotArrayName].spots;
	}
	
	public Vector3[] GetSpotArrayRot(String spotArrayName)
	{
		if (!spotsArray.ContainsKey(spotArrayName))
		{
			Debug.Log("spot array not found="+spotArrayName);
			return new Vector3[0];
		}
		
		return spotsArray[spotArrayName].spotsRotation;
	}

}

[System.Serializable]
public class Spot
{
	public string name;
	public Vector3 spot;
	public Vector3 rot;

	public Spot(string name, Vector3 spot, Vector3 rot)
	{
		this.name = name;
		this.spot = spot;
		this.rot = rot;
	}
}

[System.Serializable]
public class SpotArray
{
	public string name;
	public Vector3[] spots;
	public Vector3[] spotsRotation;

	public SpotArray(string name, Vector3[] spots, Vector3[] spotsRotation)
	{
		this.name = name;
		this.spots = spots;
		this.spotsRotation = spotsRotation;
	}
}
