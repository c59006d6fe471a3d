using UnityEngine;

/// <summary>
/// Each frame snaps this object to the target's world position and stays put while target is unset.
/// </summary>
public class FollowTarget : MonoBehaviour {

	public Transform target;
	public Vector3 offset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) 
		{
			transform.position = target.position;
		}
	}
}
