// Stand-in for the HSBColor colour utility: a small working replacement written from its caller in
// src/ (ScrollReader.cs). A colour as hue, saturation and brightness (HSV), each from 0 to 1 (hue
// as a fraction of the colour circle, red at 0), plus alpha, converted to and from RGB.
using UnityEngine;

public struct HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

    public static HSBColor FromColor(Color color)
    {
        float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
        float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
        float range = max - min;

        float hue = 0f;
        if (range > 0f)
        {
            if (max == color.r) hue = (color.g - color.b) / range;
            else if (max == color.g) hue = (color.b - color.r) / range + 2f;
            else hue = (color.r - color.g) / range + 4f;
            hue /= 6f;
            if (hue < 0f) hue += 1f;
        }

        return new HSBColor { h = hue, s = max > 0f ? range / max : 0f, b = max, a = color.a };
    }

    public Color ToColor()
    {
        float brightness = b;
        float saturation = s;
        float sector = Mathf.Repeat(h, 1f) * 6f;
        int index = Mathf.FloorToInt(sector) % 6;
        float f = sector - Mathf.Floor(sector);

        float p = brightness * (1f - saturation);
        float q = brightness * (1f - saturation * f);
        float t = brightness * (1f - saturation * (1f - f));

        switch (index)
        {
            case 0: return new Color(brightness, t, p, a);
            case 1: return new Color(q, brightness, p, a);
            case 2: return new Color(p, brightness, t, a);
            case 3: return new Color(p, q, brightness, a);
            case 4: return new Color(t, p, brightness, a);
            default: return new Color(brightness, p, q, a);
        }
    }
}
