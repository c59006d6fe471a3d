/*
 * Turns the object into a spherical trigger and forwards Unity's trigger enter, stay and exit
 * messages to events. Setup sets the radius and subscribes the given callbacks. Each event passes
 * this object and the other collider's object. Start makes the collider a trigger and moves the
 * object to the Props layer.
 */
using System;
using UnityEngine;

public class TriggerSphere : MonoBehaviour
{
    public OnTriggerStayed onTriggerStayed;
    public OnTriggerExited onTriggerExited;
    public OnTriggerEntered onTriggerEntered;

    private SphereCollider _sphereCollider;

    public SphereCollider sphereCollider
    {
        get
        {
            if (_sphereCollider == null)
            {
                // Fetched once and cached in _sphereCollider.
                _sphereCollider = this.GetOrAddComponent<SphereCollider>();
            }
            return _sphereCollider;
        }
    }

    void Start()
    {
        sphereCollider.isTrigger = true;
        gameObject.layer = LayerMask.NameToLayer("Props");
    }

    public void Setup(Action<GameObject, GameObject> onNear = null, Action<GameObject, GameObject> onFar = null, Action<GameObject, GameObject> onEnter = null, float radius = 10)
    {
        sphereCollider.radius = radius;
        // Handlers add up, so calling Setup twice subscribes each callback twice.
        if (onNear != null)
        {
            onTriggerStayed += (gameObject, other) => onNear(gameObject, other);
        }
        if (onFar != null)
        {
            onTriggerExited += (gameObject, other) => onFar(gameObject, other);
        }
        if (onEnter != null)
        {
            onTriggerEntered += (gameObject, other) => onEnter(gameObject, other);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // An event with no subscribers is null, hence the checks before raising it.
        if (onTriggerEntered != null)
            onTriggerEntered(gameObject, other.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        if (onTriggerStayed != null)
            onTriggerStayed(gameObject, other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        if (onTriggerExited != null)
            onTriggerExited(gameObject, other.gameObject);
    }

    public delegate void OnTriggerEntered(GameObject me, GameObject other);
    public delegate void OnTriggerExited(GameObject me, GameObject other);
    public delegate void OnTriggerStayed(GameObject me, GameObject other);
}
