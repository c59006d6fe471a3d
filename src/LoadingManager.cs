using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen loading cover that fades in over the scene while it changes and fades out after.
/// </summary>
public class LoadingManager : Singleton<LoadingManager>
{
    public Image background;

    public static bool IsShowing
    {
        get { return instance.background.gameObject.activeSelf; }
    }

    /// <summary>
    /// A cover already showing fades on from its current alpha instead of restarting from
    /// invisible. Skipping loading shows it at once.
    /// </summary>
    public static IEnumerator ShowingLoading(float time = 0.5f)
    {
        if (PlaybackManager.instance.skipLoading)
            time = 0;

        if (!IsShowing)
        {
            instance.background.gameObject.SetActive(true);
            instance.background.CrossFadeAlpha(0f, 0f, true);
        }

        instance.background.CrossFadeAlpha(1f, time, true);
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// The cover is deactivated only after the fade, so IsShowing stays true until it is gone.
    /// </summary>
    public static IEnumerator HidingLoading(float time = 0.5f)
    {
        if (PlaybackManager.instance.skipLoading)
            time = 0;

        instance.background.CrossFadeAlpha(0f, time, true);
        yield return new WaitForSeconds(time);
        instance.background.gameObject.SetActive(false);
    }
}
