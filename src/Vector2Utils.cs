/*
 * Maps a 2D vector onto the XZ ground plane, with y set to zero.
 */
using UnityEngine;

public static class Vector2Utils
{
    public static Vector3 ToVector3XZ(this Vector2 v)
    {
        return new Vector3(v.x, 0, v.y);
    }
}
