/*
 * Confirms quitting. Show pauses the game by setting the time scale to zero, Yes quits from the
 * Start scene or loads Start from any other scene, and No resumes and slides the menu up. Its
 * sounds come from a StartPanel found in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExitMenu : MovingRectTransform
{
    public Text titleText;
    public Button confirmYes;
    public Button confirmNo;

    void Start() {
        confirmNo.onClick.AddListener(OnClickConfirmNo);
        confirmYes.onClick.AddListener(OnClickConfirmYes);
    }

    void OnEnable() {
        titleText.text = LocalizationManager.Get("Deseja Sair do Jogo?", "Are You Sure to Exit?");
        confirmNo.GetComponentInChildren<Text>().text = LocalizationManager.Get("Não", "No");
        confirmYes.GetComponentInChildren<Text>().text = LocalizationManager.Get("Sim", "Yes");
    }

    void Update() {
        // Update only runs while the menu is active, so Escape then acts as Yes.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnClickConfirmYes();
        }
    }


    public void Show() {
        FindObjectOfType<StartPanel>().cancel.Play();
        gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    void OnClickConfirmYes() {
        FindObjectOfType<StartPanel>().confirm.Play();
        // Restored before leaving, because the time scale is global and would keep the loaded
        // scene paused.
        Time.timeScale = 1;
        if (SceneManager.GetActiveScene().name == "Start") {
            Application.Quit();
        } else {
            SceneManager.LoadScene("Start");
        }
    }

    void OnClickConfirmNo() {
        Time.timeScale = 1;
        FindObjectOfType<StartPanel>().cancel.Play();
        this.Hide(Direction.Up, 0.3f, null);
    }
}
