using UnityEngine;

public static class RandomUtils
{
    /// <summary>
    /// The value RangeNoRepeat gave last, which it will not give twice in a row.
    /// </summary>
    private static int lastNoRepeat = int.MinValue;

    /// <summary>
    /// A random point on the ground plane (y = 0) within radius of the origin.
    /// </summary>
    public static Vector3 GetRandomPointInCircle(float radius)
    {
        return (Random.insideUnitCircle * radius).ToVector3XZ();
    }

    /// <summary>
    /// A random point on the ground plane (y = 0) whose distance from the origin lies between
    /// range1 and range2, in a random direction.
    /// </summary>
    public static Vector3 GetRandomPointInCircle(float range1, float range2)
    {
        return Direction() * Random.Range(range1, range2);
    }

    /// <summary>
    /// A random horizontal direction of length 1.
    /// </summary>
    public static Vector3 Direction()
    {
        return Vector3.forward.RotatedBy(Random.Range(0f, 360f));
    }

    /// <summary>
    /// One of the options, each as likely.
    /// </summary>
    public static Vector3 Decide(Vector3[] options)
    {
        return options[Random.Range(0, options.Length)];
    }

    /// <summary>
    /// The numbers 0 to count - 1, each once, in random order.
    /// </summary>
    public static int[] GetRandomArray(int count)
    {
        int[] array = new int[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = i;
        }
        for (int i = count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }
        return array;
    }

    /// <summary>
    /// A random value from 0 to range.
    /// </summary>
    public static float Range(float range)
    {
        return Random.Range(0f, range);
    }

    /// <summary>
    /// A random integer from min to max - 1 that differs from the one this gave last, so a run of
    /// calls never repeats a value back to back (unless the range holds a single value).
    /// </summary>
    public static int RangeNoRepeat(int min, int max)
    {
        int value = Random.Range(min, max);
        while (value == lastNoRepeat && max - min > 1)
        {
            value = Random.Range(min, max);
        }
        lastNoRepeat = value;
        return value;
    }

    /// <summary>
    /// Shuffles both arrays with the same random order, so entries at the same index stay paired.
    /// The arrays must be of the same length.
    /// </summary>
    public static void Shuffle(string[] array1, string[] array2)
    {
        for (int i = array1.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            string temp1 = array1[i];
            array1[i] = array1[j];
            array1[j] = temp1;
            string temp2 = array2[i];
            array2[i] = array2[j];
            array2[j] = temp2;
        }
    }
}
