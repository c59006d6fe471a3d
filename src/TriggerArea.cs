using System;
using UnityEngine;

/// <summary>
/// A trigger box that calls its actions with this object and the other object: onEnter when a
/// collider comes in, onNear on every physics step it stays, onFar when it leaves.
/// </summary>
public class TriggerArea : MonoBehaviour
{
    private BoxCollider _boxCollider;

    public BoxCollider boxCollider
    {
        get
        {
            if (_boxCollider == null)
            {
                // Adds the box on first access, so Setup and OnEnable can reach it before Start.
                _boxCollider = this.GetOrAddComponent<BoxCollider>();
            }
            return _boxCollider;
        }
    }

    string withTag = string.Empty;

    Action<GameObject, GameObject> onNear;
    Action<GameObject, GameObject> onFar;
    Action<GameObject, GameObject> onEnter;

    public virtual void Start()
    {
        boxCollider.isTrigger = true;
    }

    /// <summary>
    /// The box follows the component's enabled state, so a disabled area stops reacting.
    /// </summary>
    public virtual void OnEnable()
    {
        boxCollider.enabled = true;
    }

    public virtual void OnDisable()
    {
        boxCollider.enabled = false;
    }

    /// <summary>
    /// withTag empty reacts to any collider. A zero position or rotation leaves the transform as it
    /// is, so an area placed by its parent keeps that place. size is a radius: the box is twice as
    /// wide, unless sizev gives the box size itself. layer names the layer of the area's object.
    /// </summary>
    public TriggerArea Setup(string withTag, Vector3 position, Vector3 rotation, Transform parent, Action<GameObject, GameObject> onNear, Action<GameObject, GameObject> onFar, Action<GameObject, GameObject> onEnter, float size, Vector3 sizev, Vector3 offset, string layer)
    {
        this.withTag = withTag;
        this.onNear = onNear;
        this.onFar = onFar;
        this.onEnter = onEnter;

        if (position != new Vector3())
            transform.position = position;

        if (rotation != new Vector3())
            transform.eulerAngles = rotation;

        if (parent != null)
            transform.SetParent(parent);

        boxCollider.isTrigger = true;
        boxCollider.size = sizev != new Vector3() ? sizev : Vector3.one * size * 2;
        boxCollider.center = offset;

        gameObject.layer = LayerMask.NameToLayer(layer);

        return this;
    }

    bool IsTarget(Collider other)
    {
        return withTag == string.Empty || other.CompareTag(withTag);
    }

    void OnTriggerEnter(Collider other)
    {
        if (onEnter != null && IsTarget(other))
            onEnter(gameObject, other.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        if (onNear != null && IsTarget(other))
            onNear(gameObject, other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        if (onFar != null && IsTarget(other))
            onFar(gameObject, other.gameObject);
    }
}
