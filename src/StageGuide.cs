/*
 * Chapter and stage picker. Start records the prefab button height, wires closing, builds one
 * button per chapter and selects chapter 0. Picking a chapter rebuilds the stage list and darkens
 * that chapter's button. The first click on a stage enlarges it as the selection, and a second
 * click on the same stage loads it after one second. The selected chapter and stage indexes live
 * in fields shared by every handler, and isStageLoading blocks stage clicks once loading starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageGuide : MovingRectTransform {
    public Button closeButton;
    public Button buttonUIPrefab;
    public Text chaptersTitle, stagesTitle;
    public Transform chaptersParent, stagesParent;
    public ScrollRect stagesScrollRect;

    // References
    public AudioSource confirm, cancel;

    /// <summary>
    /// -1 means nothing is selected, so the first chapter click never counts as already selected.
    /// </summary>
    int currentChapterSelected = -1, currentStageSelected = -1;
    float buttonOriginalHeight;
    bool isStageLoading;

    // START
    void Start() {
        // Kept so an enlarged stage button can be shrunk back to its starting height.
        buttonOriginalHeight = buttonUIPrefab.GetComponent<RectTransform>().GetHeight();

        // Close
        closeButton.onClick.AddListener(OnClickClose);

        // Init
        Initialize();
    }

    // ON ENABLE
    void OnEnable() {
        // Localization
        chaptersTitle.text = LocalizationManager.Get("Capitulos", "Chapters");
        stagesTitle.text = LocalizationManager.Get("Cenas", "Stages");
    }

    private void Initialize() {
        isStageLoading = false;

        GenerateChaptersUI();

        // Goes through the click handler, so the confirm sound also plays when the guide starts.
        OnClickChapterOption(0); // Select first level by default
    }

    // --------------------- CLICK ACTIONS

    void OnClickClose() {
        cancel.Play();
        Hide(Direction.Up, 0.3f);
        // Shows the guide's open button again, found on a parent StartPanel.
        GetComponentInParent<StartPanel>().stageGuideButton.gameObject.SetActive(true);
    }

    // ----------------------- BUTTON CREATION-------------------

    void GenerateChaptersUI() {
        // Destroy all childs from previous chapter selection
        Button[] childs = chaptersParent.GetComponentsInChildren<Button>();
        // Destroy takes effect at the end of the frame, so old buttons are still children during
        // this call.
        for (int i = 0; i < childs.Length; i++)
            Destroy(childs[i].gameObject);

        // Generate UI
        for (int i = 0; i < StageManager.chapters.Count; i++) {
            Button button = Instantiate(buttonUIPrefab);
            button.transform.SetParent(chaptersParent.transform);
            button.transform.localScale = Vector3.one;

            // Name
            string chapterName = StageManager.chapters[i].chapterData.GetLocalizedTitle;
            // Labels count from 1: index 0 shows "1. " followed by the title.
            button.GetComponentInChildren<Text>().text = (i + 1) + ". " + chapterName;

            button.gameObject.SetActive(true);

            // Capture variable for callback
            int index = i;

            // Call back
            button.onClick.AddListener(() => OnClickChapterOption(index));
        }
    }

    void GenerateStagesUI(Chapter chapter) {
        // Destroy all childs from previous chapter selection
        Button[] childs = stagesParent.GetComponentsInChildren<Button>();
        for (int i = 0; i < childs.Length; i++)
            Destroy(childs[i].gameObject);

        // Generate UI
        for (int i = 0; i < chapter.stages.Count; i++) {
            Button button = Instantiate(buttonUIPrefab);
            button.transform.SetParent(stagesParent.transform);
            button.transform.localScale = Vector3.one;
            button.GetComponentInChildren<Text>().text = (i + 1) + ". " + chapter.stages[i].GetTitleLocalized;
            button.gameObject.SetActive(true);

            // Capture variable for callback
            int index = i;

            // Call back
            button.onClick.AddListener(() => OnClickStageOption(index));
        }
    }

    // ------------------------ CLICK OPTIONS -------------------

    // Called by buttons in the UI
    void OnClickChapterOption(int chapter) {
        stagesScrollRect.verticalScrollbar.value = 1; // Scroll to top
        confirm.Play();

        // Clicking the current chapter again only refreshes colors and keeps the stage list and
        // stage selection.
        if (currentChapterSelected == chapter) {
            Debug.Log("Already Selected");
            UpdateChaptersButtonUI();
            return;
        }
        currentChapterSelected = chapter;
        // A new chapter clears the stage selection because its buttons are rebuilt at their
        // starting height.
        currentStageSelected = -1;

        GenerateStagesUI(StageManager.chapters[chapter]);

        UpdateChaptersButtonUI();
    }

    void UpdateChaptersButtonUI() {
        Button[] chapterButtons = chaptersParent.GetComponentsInChildren<Button>();
        foreach (Button button in chapterButtons)
            button.image.color = buttonUIPrefab.image.color;

        // The chapter is found by child index, so button order must follow StageManager.chapters.
        // Dividing black by 2 halves alpha as well, giving (0, 0, 0, 0.5).
        chaptersParent.GetComponentChild<Button>(currentChapterSelected).image.color = Color.black / 2f;
    }

    void OnClickStageOption(int stage) {
        if(isStageLoading){
            return; // Avoid some spam
        }

        // The stage index is also its button's child index under stagesParent.
        RectTransform selectedButton = stagesParent.GetComponentChild<RectTransform>(stage);

        // First Click
        if (currentStageSelected != stage) {
            // Return last button
            if (currentStageSelected >= 0) {
                RectTransform previousButton = stagesParent.GetComponentChild<RectTransform>(currentStageSelected);
                if (previousButton != null)
                    previousButton.SetHeight(buttonOriginalHeight);
            }

            // Enlarge new the button
            selectedButton.MultiplyHeight(2);
            currentStageSelected = stage;
        } else {
            // Load
            isStageLoading = true;

            // Focus animation.Cool!
            AnimUtils.AnimateFocus(selectedButton.gameObject, 0.2f, 0.3f);

            // Adjust color
            selectedButton.GetComponent<Image>().color = Color.black / 2f;

            Time.timeScale = 1; // even if the game is paused
            confirm.Play();

            // The chapter is read from the field when the callback runs, while the stage is the
            // value passed to this click.
            this.ExecuteIn(1f,()=>StageManager.LoadGame(currentChapterSelected, stage));
        }
    }
}
