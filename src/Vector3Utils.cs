/*
 * Extension and helper methods for vectors: yaw angles, rotation about an axis, densified and
 * circular paths, nearest-point search, and joining and offsetting arrays. Several methods treat a
 * zero vector argument as unset and fall back to Vector3.up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Vector3Utils
{
    public static Vector3 DirectionToEuler(this Vector3 vector, Vector3 up = new Vector3())
    {
        if (up == new Vector3())
            up = Vector3.up;

        // Puts the yaw on the up axis, so (1, 0, 0) with the default axis gives (0, 90, 0).
        return vector.GetAngleY() * up;
    }

    public static float GetAngleY(this Vector3 vector)
    {
        // only get angles 0-180
        float angle = Vector3.Angle(vector, Vector3.forward);

        // whether the angle is positive or negative
        float side = Mathf.Sign(Vector3.Dot(vector, Vector3.right));

        // modify sign depending on the side
        // gives us angles from -180 to 180
        float result = side * angle;

        // Examples: (1, 0, 0) gives 90, (-1, 0, 0) gives -90, and (0, 0, -1) gives 180 because
        // Mathf.Sign(0) is 1.
        return result;
    }

    public static float GetAngleY(this Vector2 vector)
    {
        // Unsigned, from 0 to 180, and measured from the x axis, unlike the Vector3 overload.
        return Vector2.Angle(vector, Vector2.right);
    }

    public static Vector3 RotatedBy(this Vector3 vector, float angle, Vector3 worldUpAxis = new Vector3())
    {
        if (worldUpAxis == new Vector3())
            worldUpAxis = Vector3.up;

        var rotMatYaw = Quaternion.AngleAxis(angle, worldUpAxis);
        return rotMatYaw * vector;
    }

    public static List<Vector3> GetLerpedPath(Vector3[] path, float step)
    {
        List<Vector3> points = new List<Vector3>();

        for (int i = 0; i < path.Length - 1; i++)
        {
            var distance = Vector3.Distance(path[i], path[i + 1]);

            points.Add(path[i]);

            // Example: a 3-unit segment with step 1 gives 3 points at factors 0, 1/3 and 2/3 after
            // the segment's start. The end point comes from the next segment or from the final
            // add. A single-point path returns just that point.
            var numberOfIterationPoints = (int)(distance / step);

            for (int k = 0; k < numberOfIterationPoints; k++)
            {
                points.Add(Vector3.Lerp(path[i], path[i + 1], (float)k / numberOfIterationPoints));
            }
        }

        points.Add(path[path.Length - 1]);

        return points;
    }

    public static Vector3[] Combine(Vector3[] array, Vector3[] array1)
    {
        // Returns a new array holding the first array's items, then the second's.
        var list = array.ToList();
        var list1 = array1.ToList();
        list.AddRange(list1);
        return list.ToArray();
    }

    public static List<Vector3> GetCirclePath(int iterations, Vector3 middle, float radius, float startAngle = 0, float endAngle = 360)
    {
        List<Vector3> points = new List<Vector3>();

        for (int i = 0; i < iterations; i++)
        {
            // percentage stays below 1, so endAngle itself is excluded. Four iterations over the
            // default range give angles 0, 90, 180 and 270.
            var percentage = i / (float)iterations;
            var angleAmount = Mathf.Lerp(startAngle, endAngle, percentage);

            var offset = Vector3.right.RotatedBy(angleAmount) * radius;

            points.Add(middle + offset);
        }

        return points;
    }

    public static Vector3 GetNearestTo(this List<Vector3> array, Vector3 point)
    {
        return array.ToArray().GetNearestTo(point);
    }

    public static Vector3 GetNearestTo(this Vector3[] array, Vector3 point)
    {
        // Only points closer than 10000 units can be picked. An empty array, or one with no point
        // that close, returns the zero vector.
        float nearestDistance = 10000;
        Vector3 nearest = new Vector3();

        for (int i = 0; i < array.Length; i++)
        {
            var distance = Vector3.Distance(array[i], point);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearest = array[i];
            }
        }

        return nearest;
    }


    public static Vector3[] AddOffset(this Vector3[] array, Vector3 offset)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // Changes the caller's array in place and returns that same array.
            array[i] += offset;
        }
        return array;
    }

    public static float DistanceFrom(this Vector3 from, Vector3 to)
    {
        return Vector3.Distance(from, to);
    }
}
