using UnityEngine;

/// <summary>
/// Chapter list opened by Continue on the title screen: one ChapterUI a chapter, and a click loads
/// that chapter.
/// </summary>
public class ChaptersPanel : MovingRectTransform {
    public ChapterUI chapterUIPrefab;
    public Transform chaptersParent;

    // References
    public AudioSource confirm;

    bool isChapterLoading;

    // START
    void Start() {
        GenerateChaptersUI();
    }

    void GenerateChaptersUI() {
        // A chapter counts as passed once the furthest saved progress is in a later chapter.
        int currentChapter = StagePersistence.GetPersistentCurrentChapter();

        for (int i = 0; i < StageManager.chapters.Count; i++) {
            ChapterUI chapterUI = Instantiate(chapterUIPrefab);
            chapterUI.transform.SetParent(chaptersParent);
            chapterUI.transform.localScale = Vector3.one;

            chapterUI.title.text = StageManager.chapters[i].chapterData.GetLocalizedTitle;
            chapterUI.index.text = (i + 1).ToString();
            chapterUI.background.sprite = StageManager.GetChapterBackground(i);
            chapterUI.checkmark.SetActive(i < currentChapter);

            chapterUI.gameObject.SetActive(true);

            // Capture variable for callback
            int index = i;

            chapterUI.button.onClick.AddListener(() => OnClickChapter(index, chapterUI));
        }
    }

    /// <summary>
    /// The last played chapter resumes at its last played stage; any other chapter starts at its
    /// first stage.
    /// </summary>
    void OnClickChapter(int chapter, ChapterUI chapterUI) {
        if (isChapterLoading) {
            return;
        }
        isChapterLoading = true;

        AnimUtils.AnimateFocus(chapterUI.gameObject, 0.2f, 0.3f);
        confirm.Play();

        int stage = chapter == StagePersistence.GetPersistentLastPlayedChapter() ? -1 : 0;

        // The one-second delay lets the focus animation and sound play first.
        this.ExecuteIn(1f, () => StageManager.LoadGame(chapter, stage));
    }
}
