/*
 * A losing screen that pauses the game, shows a message with a sound and slides in; its button
 * unpauses the game and slides the panel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class TryAgainPanel : MovingRectTransform
{
	public Button tryAgainButton;
	public Text tryAgainText;
	public Text tryAgainButtonText;
	public AudioClip onLoseSound;

    public override void Awake()
    {
       base.Awake();
       tryAgainButton.onClick.AddListener(OnClickAgain);
       tryAgainButtonText.text = LocalizationManager.Get("Tentar Novamente","Try Again");
    }

    public void ShowTryAgain(string loseMessage)
    {
        // A time scale of 0 freezes scaled time until OnClickAgain sets it back to 1.
        Time.timeScale = 0;
        tryAgainText.text = loseMessage;
        AudioSource.PlayClipAtPoint(onLoseSound,Vector3.zero);
        Show(Direction.Down, 0.3f);
    }

    void OnClickAgain()
    {
        Time.timeScale = 1;
        Hide(Direction.Down, 0.3f);
    }
}
