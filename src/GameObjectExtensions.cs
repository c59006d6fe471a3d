using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// The T already on the object, or a new one added to it.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();
        if (component == null)
            component = gameObject.AddComponent<T>();
        return component;
    }

    /// <summary>
    /// A new child object carrying a T, named name or after the type when name is empty.
    /// </summary>
    public static T SpawnChildComponent<T>(this GameObject gameObject, string name = "") where T : Component
    {
        return gameObject.transform.SpawnChildComponent<T>(false, name);
    }

    /// <summary>
    /// The first T on the object or below it, active or not, whose object is named name; null
    /// when there is none.
    /// </summary>
    public static T GetComponentInChildrenByName<T>(this GameObject gameObject, string name) where T : Component
    {
        return gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(c => c.name == name);
    }

    public static List<Transform> GetChildren(this GameObject gameObject)
    {
        return gameObject.transform.GetChildren();
    }
}
