/*
 * Picks keys at random with probability proportional to their integer weights. From wraps a
 * dictionary in a randomizer. TakeOne draws an index below the weight sum and walks the entries in
 * ascending weight order, subtracting each weight until the index falls inside one.
 */
using System;
using System.Collections.Generic;

public static class WeightedRandomizer
{
    public static WeightedRandomizer<R> From<R>(Dictionary<R, int> spawnRate)
    {
        return new WeightedRandomizer<R>(spawnRate);
    }
}

public class WeightedRandomizer<T>
{
    /// <summary>
    /// Static per closed generic type, so all randomizers of the same T share one generator.
    /// </summary>
    static Random _random = new Random();
    Dictionary<T, int> _weights;

    public WeightedRandomizer(Dictionary<T, int> weights)
    {
        // Keeps a reference to the caller's dictionary, so later changes to it affect future
        // draws.
        _weights = weights;
    }

    public T TakeOne()
    {
        var sortedWeights = Sort(_weights);
        int weightSum = 0;
        foreach (var w in _weights)
            weightSum += w.Value;

        int index = _random.Next(0, weightSum);
        // Fallback when every weight is zero: Next(0, 0) returns 0, no entry matches, and the last
        // sorted key is returned.
        T lastKey = sortedWeights[sortedWeights.Count - 1].Key;
        foreach (var w in sortedWeights)
        {
            // Example: weights a = 1 and b = 3 give a sum of 4. Index 0 picks a, while 1 to 3
            // become 0 to 2 after subtracting 1 and pick b.
            if (index < w.Value)
            {
                lastKey = w.Key;
                break;
            }
            index -= w.Value;
        }

        return lastKey;
    }

    private List<KeyValuePair<T, int>> Sort(Dictionary<T, int> weights)
    {
        List<KeyValuePair<T, int>> list = new List<KeyValuePair<T, int>>(weights);
        list.Sort(delegate (KeyValuePair<T, int> firstPair, KeyValuePair<T, int> nextPair)
        {
            return firstPair.Value.CompareTo(nextPair.Value);
        });
        return list;
    }
}
