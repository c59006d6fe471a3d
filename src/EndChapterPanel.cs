/*
 * Shows the chapter-complete screen: it fills the title and chapter name from the saved
 * last-played chapter, moves the saved progress forward and fades in from black. Closing by button
 * or Space fades back to black once, then loads the EndGame scene after the final chapter and the
 * Start scene otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndChapterPanel : MovingRectTransform {
    public Button closeButton;
    public Text stats;
    public Text title;
    public Image fadePanel;
    private bool wasLastChapter;
    private bool exiting;

    private IEnumerator Start() {
        closeButton.onClick.AddListener(OnClickClose);

        closeButton.GetComponentInChildren<Text>().text = LocalizationManager.Get("Fechar", "Close");
        int lastPlayedChapterIndex = StagePersistence.GetPersistentLastPlayedChapter();
        // The saved index is zero-based, so index 2 is shown as "Chapter 3 Completed!".
        int lastPlayedChapterNumber = lastPlayedChapterIndex + 1;
        title.text = LocalizationManager.Get(
            "Capítulo " + lastPlayedChapterNumber + " Completado!",
            "Chapter " + lastPlayedChapterNumber + " Completed!");
        stats.text = StageManager.chapters[lastPlayedChapterIndex].chapterData.GetLocalizedTitle;

        // Read before the progress is overwritten below, because Exiting later needs to know
        // whether the finished chapter was the last one.
        wasLastChapter = StagePersistence.IsLastPlayedChapter;

        // Saving the next chapter with stage 0 means the next session starts at the beginning of
        // the following chapter, or of the last chapter again after the end of the game.
        StagePersistence.SetPersistentLastPlayedChapter(wasLastChapter ? lastPlayedChapterIndex : lastPlayedChapterIndex + 1);
        StagePersistence.SetPersistentLastPlayedStage(0);

        fadePanel.gameObject.SetActive(true);
        fadePanel.color = Color.black;
        yield return fadePanel.FadingImageTo(1f, Color.clear, 0.05f);
        fadePanel.gameObject.SetActive(false);
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            OnClickClose();
        }
    }


    void OnClickClose() {
        if (!exiting)
            StartCoroutine(Exiting());
    }

    IEnumerator Exiting() {
        // Set first so that further clicks or Space presses during the fade cannot start a second
        // scene load.
        exiting = true;

        AnimUtils.AnimateFocus(closeButton, 0.3f, 0.3f);
        fadePanel.gameObject.SetActive(true);
        fadePanel.color = Color.clear;
        yield return fadePanel.FadingImageTo(1f, Color.black, 0.05f);

        if (wasLastChapter) {
            SceneManager.LoadScene("EndGame");
        } else {
            SceneManager.LoadScene("Start");
        }
    }
}
