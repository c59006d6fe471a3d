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

    /// <summary>
    /// Runs action after seconds of scaled time, on a coroutine of mono, so disabling or destroying
    /// mono before then cancels it.
    /// </summary>
    public static void ExecuteIn(
        this MonoBehaviour mono,
        float seconds,
        System.Action action)
    {
        mono.StartCoroutine(DelaySeconds(action, seconds));
    }

    /// <summary>
    /// Runs action on the next frame, on a coroutine of mono.
    /// </summary>
    public static void ExecuteNextFrame(
        this MonoBehaviour mono,
        System.Action action)
    {
        mono.StartCoroutine(ExecutingNextFrame(action));
    }

    private static IEnumerator ExecutingNextFrame(
        System.Action action)
    {
        yield return null;
        action();
    }

    /// <summary>
    /// After delay seconds, runs action every seconds (0: every frame) until until returns true,
    /// or for as long as mono lives when until is null. until is tested before each run, so an
    /// action that depends on an object can stop as soon as the object is gone.
    /// </summary>
    public static void ExecuteEach(
        this MonoBehaviour mono,
        float seconds = 0f,
        float delay = 0f,
        System.Action action = null,
        System.Func<bool> until = null)
    {
        mono.StartCoroutine(ExecutingEach(seconds, delay, action, until));
    }

    private static IEnumerator ExecutingEach(
        float seconds,
        float delay,
        System.Action action,
        System.Func<bool> until)
    {
        yield return new WaitForSeconds(delay);
        while (until == null || !until())
        {
            action();
            // A wait of 0 seconds still resumes on the next frame.
            yield return new WaitForSeconds(seconds);
        }
    }

    /// <summary>
    /// Sets target active or inactive after seconds, on a coroutine of mono.
    /// </summary>
    public static void SetActiveIn(
        this MonoBehaviour mono,
        float seconds,
        bool active,
        GameObject target)
    {
        mono.ExecuteIn(seconds, () => target.SetActive(active));
    }
}
