using System;
using System.Collections.Generic;
using UnityEngine;

public static class ComponentExtensions
{
    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        return component.gameObject.GetOrAddComponent<T>();
    }

    /// <summary>
    /// Creates a new child object under component carrying a T, named name, or after the type
    /// when name is empty. worldPositionStays is passed to SetParent: false puts the child at the
    /// parent's origin with local scale 1.
    /// </summary>
    public static T SpawnChildComponent<T>(this Component component, bool worldPositionStays = false, string name = "") where T : Component
    {
        return (T)component.SpawnChildComponent(typeof(T), worldPositionStays, name);
    }

    public static Component SpawnChildComponent(this Component component, Type type, bool worldPositionStays = false, string name = "")
    {
        var child = new GameObject(name == string.Empty ? type.Name : name);
        child.transform.SetParent(component.transform, worldPositionStays);
        // A new object already has its Transform, so that type is taken rather than added.
        var spawned = child.GetComponent(type);
        if (spawned == null)
            spawned = child.AddComponent(type);
        return spawned;
    }

    /// <summary>
    /// The T on the child named name (the type name when empty), spawned when there is none.
    /// </summary>
    public static T GetOrSpawnChildComponent<T>(this Component component, bool worldPositionStays = false, string name = "") where T : Component
    {
        if (name == string.Empty)
            name = typeof(T).Name;

        var found = component.GetComponentInChildByName<T>(name);
        if (found == null)
            found = component.SpawnChildComponent<T>(worldPositionStays, name);
        return found;
    }

    /// <summary>
    /// The T of the first child named name that carries one, searched breadth first through every
    /// descendant, or only the direct children when recursive is false. Null when there is none.
    /// </summary>
    public static T GetComponentInChildByName<T>(this Component component, string name, bool recursive = true) where T : Component
    {
        var children = recursive
            ? component.GetChildrenBFS(t => t.name == name)
            : component.GetChildren().FindAll(t => t.name == name);

        foreach (var child in children)
        {
            var found = child.GetComponent<T>();
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// The component whose type is named name, on a descendant of that same name, as managers sit
    /// on children named after their class.
    /// </summary>
    public static Component GetComponentInChildByName(this Component component, string name)
    {
        foreach (var child in component.GetChildrenBFS(t => t.name == name))
        {
            var found = child.GetComponent(name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// The T on the descendant at path ("A/B"), or null when the path leads nowhere.
    /// </summary>
    public static T GetComponentInChildByPath<T>(this Component component, string path) where T : Component
    {
        var child = component.transform.Find(path);
        if (child == null)
            return null;
        return child.GetComponent<T>();
    }

    /// <summary>
    /// The direct children, in sibling order.
    /// </summary>
    public static List<Transform> GetChildren(this Component component)
    {
        var children = new List<Transform>();
        foreach (Transform child in component.transform)
        {
            children.Add(child);
        }
        return children;
    }

    /// <summary>
    /// Every descendant (not the object itself) for which match is true, nearest levels first.
    /// </summary>
    public static List<Transform> GetChildrenBFS(this Component component, Func<Transform, bool> match)
    {
        var found = new List<Transform>();
        var queue = new Queue<Transform>(component.GetChildren());
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            if (match(current))
                found.Add(current);
            foreach (var child in current.GetChildren())
            {
                queue.Enqueue(child);
            }
        }
        return found;
    }
}
