using System;
using System.Collections;
using UnityEngine;

public static class iTweenUtils
{
    /// <summary>
    /// Whether a tween runs on the object: any tween when name is empty, else one given that
    /// "name" in its hash.
    /// </summary>
    public static bool HasITween(this GameObject gameObject, string name = "")
    {
        foreach (iTween tween in gameObject.GetComponents<iTween>())
        {
            if (name == string.Empty || tween._name == name)
                return true;
        }
        return false;
    }

    public static bool HasITween(this Component component, string name = "")
    {
        return component.gameObject.HasITween(name);
    }

    /// <summary>
    /// Waits, checking once a frame, until HasITween turns false.
    /// </summary>
    public static IEnumerator WaitingItween(this GameObject gameObject, string name = "")
    {
        while (gameObject.HasITween(name))
        {
            yield return null;
        }
    }

    public static IEnumerator WaitingItween(this Component component, string name = "")
    {
        yield return component.gameObject.WaitingItween(name);
    }

    /// <summary>
    /// Stops every tween on the object where it stands.
    /// </summary>
    public static void RemoveTweens(GameObject gameObject)
    {
        foreach (iTween tween in gameObject.GetComponents<iTween>())
        {
            UnityEngine.Object.Destroy(tween);
        }
    }

    /// <summary>
    /// Runs action once no tween is left on gameObject, waiting on a coroutine of mono.
    /// </summary>
    public static void ExecuteOnCompleteTween(MonoBehaviour mono, GameObject gameObject, Action action)
    {
        mono.StartCoroutine(ExecutingOnCompleteTween(gameObject, action));
    }

    private static IEnumerator ExecutingOnCompleteTween(GameObject gameObject, Action action)
    {
        yield return gameObject.WaitingItween();
        action();
    }
}
