/*
 * Converts the four-value Direction to unit vectors and snaps a 3D vector to the nearest of the
 * four directions. GetDirectionVector3 chains the two: GetDirection picks the closest axis on the
 * XZ plane, and ToVector3 turns it back into a vector, either vertical or flat depending on plane.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DirectionUtils
{
    public static Vector2 ToVector2(this Direction dir)
    {
        switch (dir)
        {
            case Direction.Left:
                return Vector2.left;
            case Direction.Down:
                return Vector2.down;
            case Direction.Up:
                return Vector2.up;
            case Direction.Right:
                return Vector2.right;
        }
        // Any other Direction value falls through to zero.
        return Vector2.zero;
    }

    public static Vector3 ToVector3(this Direction dir, bool plane = false)
    {
        switch (dir)
        {
            case Direction.Left:
                return Vector3.left;
            case Direction.Down:
                // With plane set, Up and Down map onto the XZ ground plane as forward and back,
                // matching how GetDirection reads them.
                return (plane) ? Vector3.back : Vector3.down;
            case Direction.Up:
                return (plane) ? Vector3.forward : Vector3.up;
            case Direction.Right:
                return Vector3.right;
        }
        return Vector3.zero;
    }

    #region vector - direction

    public static Vector3 GetDirectionVector3(this Vector3 vector, bool plane = false)
    {
        return GetDirection(vector).ToVector3(plane);
    }

    /// <summary>
    /// Get closest direction
    /// </summary>
    public static Direction GetDirection(this Vector3 vector)
    {
        Dictionary<Direction, float> directionAngles = new Dictionary<Direction, float>();
        // Up and Down are measured against forward and back, so the Y part of vector is off-plane:
        // (1, 0, 0.5) is about 27 degrees from right and 63 from forward, giving Right.
        directionAngles.Add(Direction.Up, Vector3.Angle(Vector3.forward, vector));
        directionAngles.Add(Direction.Down, Vector3.Angle(Vector3.back, vector));
        directionAngles.Add(Direction.Left, Vector3.Angle(Vector3.left, vector));
        directionAngles.Add(Direction.Right, Vector3.Angle(Vector3.right, vector));

        // Angles never exceed 180, so the first entry always replaces this starting value; on a
        // tie the earlier enumerated entry is kept.
        float smallAngle = 1000.0f;
        Direction smallDir = Direction.Down;
        foreach(var pair in directionAngles)
        {
            if(pair.Value < smallAngle)
            {
                smallAngle = pair.Value;
                smallDir = pair.Key;
            }
        }
        return smallDir;
    }
    #endregion
}
