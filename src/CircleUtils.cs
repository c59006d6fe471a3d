/*
 * Circle math on the XZ plane: points and positions from angles in degrees, an angle back from a
 * position, and angle wrapping with a clamp.
 */
using UnityEngine;

public static class CircleUtils
{

    public static Vector3[] GetCirclePoints(
        Vector3 center,
        float radius,
        float startAngle = 0f,
        float finalAngle = 360f,
        float angleStep = 10)
    {
        // The count depends only on angleStep; step 10 gives 36 points, and the last lands 35/36
        // of the way, so start 0 and final 180 ends at 175.
        int points = (int)(360 / angleStep);
        Vector3[] vertexes = new Vector3[points];

        // cambio al rango [0, 1]
        for (int i = 0; i < vertexes.Length; i++)
        {
            float normalizedAngle = i * angleStep / 360;
            float current = Mathf.Lerp(startAngle, finalAngle, normalizedAngle);
            vertexes[i] = GetPosition(current, center, radius, 0f);
        }
        return vertexes;
    }

    public static Vector3 GetPosition(
        float angle,
        Vector3 center,
        float radius,
        float height = 0f)
    {
        angle %= 360;
        float x = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float z = radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        var pos = new Vector3(x, height, z);

        return center + pos;
    }

    public static float GetAngle(Vector3 pos, Vector3 center)
    {
        var x = pos.z - center.z;
        var distance = Vector3.Distance(center, pos);
        // Only the z offset is used, so the result lies in [-90, 90]; a point one unit along +z
        // from center gives 90.
        var angle = Mathf.Asin(x / distance) * Mathf.Rad2Deg;
        angle %= 360;
        return angle;
    }

    public static float ClampAngle(float angle, float min = 0f, float max = 360f)
    {
        if (angle < -360)
            angle += 360;

        if (angle > 360)
            angle -= 360;

        return Mathf.Clamp(angle, min, max);
    }
}
