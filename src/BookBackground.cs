/*
 * Plays a page-flip animation by squashing a front page image's x scale from 1 to -1, mirroring it
 * across its pivot, while a page sound plays. IsFlippingPage stays true for the whole animation so
 * callers can refuse new flips, and the optional callback runs only after the flag is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BookBackground : MonoBehaviour {

    public Image frontLeft;
    public Image frontRight;

    public AudioSource pageSound;

    bool isFlippingPage;

    public bool IsFlippingPage { get { return isFlippingPage; } }


    /// <summary>
    /// A direction of 0 or more flips right; only negative values flip left.
    /// </summary>
    public void FlipPage(int direction, float duration, System.Action oncomplete = null) {
        if (direction >= 0)
        {
            FlipRightPage(duration, oncomplete);

        }
        else
        {
            FlipLeftPage(duration, oncomplete);
        }

    }

    public void FlipRightPage(float duration, System.Action oncomplete = null)
    {


        StartCoroutine(FlippingPage(frontRight.gameObject, duration, 1, oncomplete));
    }

    public void FlipLeftPage(float duration, System.Action oncomplete = null)
    {

        StartCoroutine(FlippingPage(frontLeft.gameObject, duration, -1, oncomplete));
    }

    /// <summary>
    /// Steps every 0.03 s of real time, so it keeps running when Time.timeScale is 0. With duration
    /// 0.5 it takes about 17 steps; the scale passes 0 halfway, where the page is edge-on.
    /// </summary>
    IEnumerator FlippingPage(GameObject page, float duration, int direction, System.Action oncomplete = null)
    {
        float start = 1;
        float end = -1;
        isFlippingPage = true;
        pageSound.Play();
        // Moves the page to the end of its parent's children so the UI draws it above its
        // siblings.
        page.transform.SetAsLastSibling();
        float current = 0;
        float delta = 0.03f;
        while (true)
        {
            float scaleValue = Mathf.Lerp(start, end, current / duration);
            page.transform.localScale = new Vector3(scaleValue, 1, 1);
            if (current > duration)
            {
                page.transform.localScale = new Vector3(end, 1, 1);
                break;
            }
            yield return new WaitForSecondsRealtime(delta);
            current += delta;

        }


        isFlippingPage = false;

        if (oncomplete != null)
        {
            oncomplete.Invoke();
        }

    }

}
