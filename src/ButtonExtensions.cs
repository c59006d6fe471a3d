/*
 * Helpers for UI buttons: set the label text, or wait in a coroutine for a qualifying click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class ButtonExtensions
{
    public static void SetChildText(
        this Button button,
        string text)
    {
        button.GetComponentInChildren<Text>().text = text;
    }

    public static IEnumerator WaitingToClick(
        this Button button,
        System.Func<bool> onlyIf = null)
    {
        bool confirmed = false;
        // Clears all listeners, including ones added elsewhere, here and again after the wait.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            if(onlyIf == null)
            {
                confirmed = true;
            }
            else if(onlyIf != null && onlyIf())
            {
                confirmed = true;
            }
        });
        // Polled each frame; a click for which onlyIf returns false leaves the wait running.
        yield return new WaitUntil(() => confirmed);
        button.onClick.RemoveAllListeners();
    }

}
