using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// The T on the child at sibling index.
    /// </summary>
    public static T GetComponentChild<T>(this Transform transform, int index)
    {
        return transform.GetChild(index).GetComponent<T>();
    }

    /// <summary>
    /// Every descendant at path ("A/B"): unlike Find, which stops at the first match, each part of
    /// the path matches all children of that name.
    /// </summary>
    public static List<Transform> FindChildren(this Transform transform, string path)
    {
        var current = new List<Transform> { transform };
        foreach (var part in path.Split('/'))
        {
            var next = new List<Transform>();
            foreach (var parent in current)
            {
                next.AddRange(parent.GetChildren().FindAll(c => c.name == part));
            }
            current = next;
        }
        return current;
    }

    /// <summary>
    /// Destroys every direct child, at once when immediate. With detach the children also leave
    /// the hierarchy at once, so new children added in the same frame are the only ones counted.
    /// </summary>
    public static void DestroyChildren(this Transform transform, bool immediate = false, bool detach = false)
    {
        foreach (var child in transform.GetChildren())
        {
            if (immediate)
                Object.DestroyImmediate(child.gameObject);
            else
                Object.Destroy(child.gameObject);
        }

        if (detach)
            transform.DetachChildren();
    }

    public static void SetActiveChildren(this Transform transform, bool active)
    {
        foreach (var child in transform.GetChildren())
        {
            child.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Turns toward target by the fraction lerp of the way (1 faces it at once). onlyY keeps the
    /// object upright, turning it about the vertical axis only.
    /// </summary>
    public static void LookAtLerp(this Transform transform, Vector3 target, float lerp, bool onlyY = false)
    {
        var direction = target - transform.position;
        if (onlyY)
            direction.y = 0;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), lerp);
    }
}
