using System.Collections;
using UnityEngine;

public static class CoroutineUtils
{
    /// <summary>
    /// Each enumerator is started on mono and waited for in order. Disabling mono stops the chain.
    /// </summary>
    public static IEnumerator Chain(
        this MonoBehaviour mono,
        params IEnumerator[] actions)
    {
        foreach (var action in actions)
        {
            yield return mono.StartCoroutine(action);
        }
    }

    public static IEnumerator DelaySeconds(
        System.Action action,
        float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    public static IEnumerator WaitForSeconds(
        float time)
    {
        yield return new WaitForSeconds(time);
    }

    public static IEnumerator Do(
        System.Action action)
    {
        action();
        // Yields one frame after the action runs, so code after Do resumes on the next frame.
        yield return 0;
    }


}
