/*
 * Runs the end-of-game screen. Close, by button or Space, slides the panel down and returns to the
 * Start scene. Share and rate both animate their button and open the game's store page one second
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGamePanel : MovingRectTransform
{
    public Button shareButton;
    public Button rateButton;
    public Button closeButton;
    public Text title;
    static System.Action wp;

    void Start() {
        rateButton.onClick.AddListener(OnClickRateEndGame);
        shareButton.onClick.AddListener(OnClickShareEndGame);
        closeButton.onClick.AddListener(OnCloseClicked);
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            OnCloseClicked();
        }
    }

    void OnCloseClicked() {
        AnimUtils.AnimateFocus(closeButton, 0.5f, 0.3f);
        this.Hide(Direction.Down, 0.3f, () => {
            SceneManager.LoadScene("Start");
        });
    }

    void OnClickShareEndGame() {
        AnimUtils.AnimateFocus(shareButton, 0.5f, 0.3f);
        this.ExecuteIn(1, () => {
            OpenGamePage();
        });
    }

    void OnClickRateEndGame() {
        AnimUtils.AnimateFocus(rateButton, 0.5f, 0.3f);
        this.ExecuteIn(1, () => {
            OpenGamePage();
        });
    }

    void OpenGamePage() {
        Application.OpenURL("market://details?id=" + Application.identifier);

    }
}
