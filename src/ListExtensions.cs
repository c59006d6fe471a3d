using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    /// <summary>
    /// The T of each transform, in order; null where one has none.
    /// </summary>
    public static List<T> ToComponents<T>(this List<Transform> transforms) where T : Component
    {
        return transforms.ConvertAll(t => t.GetComponent<T>());
    }

    /// <summary>
    /// The TTo on the object of each TFrom, in order; e.g. the Transforms of a list of Characters.
    /// </summary>
    public static List<TTo> ToComponents<TFrom, TTo>(this List<TFrom> components) where TFrom : Component where TTo : Component
    {
        return components.ConvertAll(c => c.GetComponent<TTo>());
    }

    public static List<GameObject> ToGameObjects<T>(this List<T> components) where T : Component
    {
        return components.ConvertAll(c => c.gameObject);
    }

    /// <summary>
    /// The world positions, each moved by offset.
    /// </summary>
    public static Vector3[] ToPositionArray<T>(this List<T> components, Vector3 offset = default(Vector3)) where T : Component
    {
        return components.ConvertAll(c => c.transform.position + offset).ToArray();
    }

    public static List<Vector3> ToPositionList<T>(this List<T> components) where T : Component
    {
        return components.ConvertAll(c => c.transform.position);
    }

    /// <summary>
    /// The world rotations as euler angles.
    /// </summary>
    public static Vector3[] ToRotationArray<T>(this List<T> components) where T : Component
    {
        return components.ConvertAll(c => c.transform.eulerAngles).ToArray();
    }

    /// <summary>
    /// Counts from the end: 0 is the last element, 1 the one before it.
    /// </summary>
    public static T GetLast<T>(this T[] array, int fromEnd = 0)
    {
        return array[array.Length - 1 - fromEnd];
    }

    public static T GetLast<T>(this List<T> list, int fromEnd = 0)
    {
        return list[list.Count - 1 - fromEnd];
    }

    public static void SetLast<T>(this T[] array, T value)
    {
        array[array.Length - 1] = value;
    }

    public static T GetRandomElement<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    public static T GetRandomElement<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Every value followed by separator, the last one too, so texts appended one after another
    /// keep their values apart: {"a", "b"} with "\n" gives "a\nb\n".
    /// </summary>
    public static string ToStringValues(this IEnumerable<string> values, string separator = ", ")
    {
        var text = string.Empty;
        foreach (var value in values)
        {
            text += value + separator;
        }
        return text;
    }
}
