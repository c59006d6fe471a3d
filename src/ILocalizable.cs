using UnityEngine;

/// <summary>
/// Base of the managers and of the catalog's book and pages; subclasses override these lifecycle
/// hooks and call base.
/// </summary>
public class ILocalizable : MonoBehaviour
{
	public virtual void Awake()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}
}
