/*
 * A Manager whose location is parsed from its GameObject name and which keeps a lazily found or
 * created "MoveAreas" child.
 */
using UnityEngine;

public class Region : Manager
{
	#region Properties
	
	public Location location
	{
		get { return name.ToEnum<Location>(); }
	}
	
	Transform _moveAreasParent;

	public Transform moveAreasParent
	{
		get
		{
			if (_moveAreasParent == null)
			{
				_moveAreasParent = transform.Find("MoveAreas");
			}
			
			// The child is created and logged only when the lookup found none.
			if (_moveAreasParent == null)
			{
				_moveAreasParent = new GameObject("MoveAreas").transform;
				_moveAreasParent.SetParent(transform);
				Debug.Log("create move area for region="+name);
			}
			
			return _moveAreasParent;
		}
	}

	#endregion
}
