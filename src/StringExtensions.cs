using System;

public static class StringExtensions
{
    /// <summary>
    /// The value of T named exactly like the text; throws for any other text.
    /// </summary>
    public static T ToEnum<T>(this string value) where T : struct
    {
        return (T)Enum.Parse(typeof(T), value);
    }
}
