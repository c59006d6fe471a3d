/*
 * Shows full-screen narrative text one entry at a time. Narrative localizes the text, raises an
 * OnNarrative event and fades the title in. It then waits until clickedNext is set by the title
 * button, by Space or by a timer after duration seconds, and fades out. The shared timer coroutine
 * is stopped and cleared before and after each entry, so a timer left over from a finished entry
 * cannot advance the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NarrativeManager : Singleton<NarrativeManager>
{
    public Text textTitle;
    public Image titleBackground;
    public Button titleButton;

    private bool isShowing;
    private bool clickedNext;
    private IEnumerator nextInCoroutine;
    public bool instantShow = false;

    public bool IsShowing {
        get { return isShowing; }
    }

    public override void Awake() {
        base.Awake();
        titleButton.onClick.AddListener(() => {
            // Clicks are ignored while nothing is showing.
            if (isShowing) {
                SoundManager.PlayAudio("Confirm");
                clickedNext = true;
            }
        });
    }

    // Update is called once per frame
    void Update() {
        if (isShowing && Input.GetKeyDown(KeyCode.Space)) {
            Next();
        }
    }

    public void ResetManager() {
        titleBackground.gameObject.SetActive(false);
    }

    public void Show(string textValue, float transitionTime = 1f) {
        StartCoroutine(Showing(transitionTime, textValue));
    }

    public void Hide(float transitionTime = 1f) {
        StartCoroutine(Hiding(transitionTime));
    }

    IEnumerator Showing(float transitionTime, string textValue) {
        titleBackground.gameObject.SetActive(true);
        textTitle.text = textValue;
        // Zero-duration fades snap both graphics to transparent, so the fade-in always starts from
        // nothing.
        textTitle.CrossFadeAlpha(0f, 0f, true);
        titleBackground.CrossFadeAlpha(0f, 0f, true);
        textTitle.CrossFadeAlpha(1f, transitionTime, true);
        titleBackground.CrossFadeAlpha(1f, transitionTime, true);
        yield return new WaitForSeconds(transitionTime);
    }

    IEnumerator Hiding(float transitionTime = 1f) {
        textTitle.CrossFadeAlpha(1f, 0f, true);
        titleBackground.CrossFadeAlpha(1f, 0f, true);
        textTitle.CrossFadeAlpha(0f, transitionTime, true);
        titleBackground.CrossFadeAlpha(0f, transitionTime, true);
        yield return new WaitForSeconds(transitionTime);
        titleBackground.gameObject.SetActive(false);
    }

    public void Next() {
        clickedNext = true;
    }

    private IEnumerator NextIn(float time) {
        yield return new WaitForSeconds(time);
        // Skips advancing when the timer reference has been cleared.
        if (nextInCoroutine != null) {
            clickedNext = true;
        }
    }

    public static IEnumerator NarrativeSequence(params string[] sequence) {
        // Reads the arguments as pairs passed to Narrative as bra and usa; with an odd count the
        // last string is ignored, so 3 strings give one entry.
        for (var i = 0; i < sequence.Length - 1; i += 2) {
            yield return Narrative(sequence[i], sequence[i + 1]);
        }
    }

    public static IEnumerator Narrative(string bra = "", string usa = "", string content = "", float transitionTime = 1f, float duration = 5f) {
        if (bra != string.Empty || usa != string.Empty)
            content = LocalizationManager.Get(bra, usa);

        // Raised before the skip check, so listeners still receive the content when narrative
        // display is skipped.
        instance.RaiseEvent(new object[] { "event", "OnNarrative", "content", content });

        if (PlaybackManager.instance.skipNarrative) {
            yield break;
        }

        // Instant mode zeroes both times, so the timer ends almost at once and no fade is visible.
        if (instance.instantShow) {
            duration = 0;
            transitionTime = 0;
        }
        instance.clickedNext = false;
        if (instance.nextInCoroutine != null)
            instance.StopCoroutine(instance.nextInCoroutine);
        instance.nextInCoroutine = null;
        // Show is started but not awaited, so the wait below begins while the fade-in is still
        // running.
        instance.Show(content, transitionTime);
        instance.isShowing = true;
        instance.nextInCoroutine = instance.NextIn(duration);
        instance.StartCoroutine(instance.nextInCoroutine);
        yield return new WaitUntil(() => instance.clickedNext);
        instance.isShowing = false;
        yield return instance.Hiding(transitionTime);

        instance.clickedNext = false;
        if (instance.nextInCoroutine != null)
            instance.StopCoroutine(instance.nextInCoroutine);
        instance.nextInCoroutine = null;
    }
}
