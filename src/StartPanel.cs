/*
 * Runs the title screen. Start picks a Start or Continue label from the last played chapter and
 * wires the buttons, and OnEnable plays the intro animation. A click on Start either opens the
 * chapters panel or fades out and calls StageManager.LoadGame. The settings menu and stage guide
 * are kept exclusive, each restoring the other's button when it hides it. In headless mode the
 * game loads straight from Start without a click.
 */
using System.Collections;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
	public Text title;

	public Button startButton;
	public Button quitButton;
	public ExitMenu exitMenu;
	
	public Button stageGuideButton;
	public StageGuide stageGuide;
	
	public Button settingsButton;
	public SettingsMenu settingsMenu;

	public ChaptersPanel chaptersPanel;
	
	public GameObject cloudsParent;

	public AudioSource prelude, confirm, cancel;
	
	/// <summary>
	/// Unity calls OnEnable before Start, so the intro in Showing is already running when the
	/// labels are set here.
	/// </summary>
	void Start()
	{
		AudioListener.volume = SettingsMenu.GetSound();
		
		var lastChapter = StageManager.GetLastPlayedChapter();

		if (lastChapter != null)
		{
			Debug.Log("Start Panel LastPlayedChapter="+lastChapter.GetMyChapterIndex+" title="+lastChapter.chapterData.GetLocalizedTitle);
		}

		// A game flagged as starting, or one with no played chapter, gets the Start label; only
		// the Continue path sets isContinue.
		if (StagePersistence.IsStartingGame || lastChapter == null)
		{ 
			// Начать
			startButton.GetComponentInChildren<Text>().text = LocalizationManager.Get<string>("Começar", "Start");
		}
		else
		{
			// Продолжить

			startButton.GetComponentInChildren<Text>().text = LocalizationManager.Get<string>("Continuar", "Continue");
			isContinue = true;
		}

		startButton.onClick.AddListener(OnClickStart);
		quitButton.onClick.AddListener(OnClickQuit);
		
		title.text = LocalizationManager.Get<string>("A Peregrinação", "The Pilgrimage");
		
		stageGuideButton.onClick.AddListener(OnClickShowStageGuide);
		settingsButton.onClick.AddListener(OnClickSettingsButton);
		
		if (PlaybackManager.IsHeadlessMode())
		{
			StageManager.LoadGame();

		}
		else
		{
			Resources.UnloadUnusedAssets();
		}
	}
	
	#region Monobehaviour

	void Update()
	{
		// The activeSelf check keeps Escape from reopening an exit menu that is already open.
		if (Input.GetKeyDown(KeyCode.Escape) && !exitMenu.gameObject.activeSelf)
		{
			OnClickQuit();
		}

		if (Input.GetKeyDown(KeyCode.Tab))
		{
			// The guide button is hidden while the guide is open, so Tab only opens the guide and
			// never toggles it.
			if (stageGuideButton.gameObject.activeSelf)
			{
				OnClickShowStageGuide();
			}
		}
	}

	void OnEnable()
	{
		StartCoroutine(Showing());
		
		this.ExecuteIn(2f, () =>
		{
			AnimUtils.AnimateFocus(startButton.gameObject, 0.5f);
		});
	}
	
	#endregion
	
	
	#region OnClickEvents
	
	private void OnClickSettingsButton()
	{
		confirm.Play();
		
		settingsMenu.Show(Direction.Up, 0.3f);

		if (stageGuide.IsShowing)
		{
			stageGuide.Hide(Direction.Up, 0.3f);
			stageGuideButton.gameObject.SetActive(true);
		}

		settingsButton.gameObject.SetActive(false);
	}

	private void OnClickShowStageGuide()
	{
		confirm.Play();
		
		stageGuide.Show(Direction.Up, 0.3f);

		if (settingsMenu.IsShowing)
		{
			settingsMenu.Hide(Direction.Up, 0.3f);
			settingsButton.gameObject.SetActive(true);
		}

		stageGuideButton.gameObject.SetActive(false);
	}
	
	private void OnClickQuit()
	{
		exitMenu.Show(Direction.Up, 0.3f);
		confirm.Play();
	}
	
	bool isContinue;
	private void OnClickStart()
	{
		// Continue hands over to the chapters panel and hides this panel after 0.1 seconds; a new
		// game goes through Starting instead.
		if (isContinue)
		{
			chaptersPanel.Show(Direction.Up, 0.3f);
			Hide(0.1f);
		}
		else
		{
			StartCoroutine(Starting());
		}
	}

	IEnumerator Starting()
	{
		// Disabling the button first keeps a second click from running this sequence twice.
		startButton.interactable = false;
		AnimUtils.AnimateFocus(startButton.gameObject, 0.5f, 0.5f);
		
		confirm.Play();
		
		var startTime = 2f;
		
		title.CrossFadeAlpha(0, startTime, true);
		startButton.GetComponentInChildren<Text>().CrossFadeAlpha(0, startTime, true);
		
		this.FadeImages(cloudsParent.GetComponentsInChildren<Image>().ToList(), 0.5f, 0.5f, 0.0f, 0.05f);
		
		// The load waits until the two-second fades have finished.
		yield return new WaitForSeconds(startTime);
		
		StageManager.LoadGame();
	}
	#endregion

	#region Show Hide

	IEnumerator Showing()
	{
		title.CrossFadeAlpha(0, 0, true);
		startButton.GetComponentInChildren<Text>().CrossFadeAlpha(0, 0, true);

		// MoveFrom slides each button from 100 units above its place back down over one second,
		// and the start button becomes clickable when that time is up.
		iTween.MoveFrom(quitButton.gameObject, Vector3.up * 100 + quitButton.transform.position, 1.0f);
		iTween.MoveFrom(settingsButton.gameObject, Vector3.up * 100 + settingsButton.transform.position, 1.0f);
		iTween.MoveFrom(stageGuideButton.gameObject, Vector3.up * 100 + stageGuideButton.transform.position, 1.0f);
		
		yield return new WaitForSeconds(1f);
		
		startButton.interactable = true;
		title.CrossFadeAlpha(1f, 3f, true);
		startButton.GetComponentInChildren<Text>().CrossFadeAlpha(1, 3f, true);

		this.FadeImages(cloudsParent.GetComponentsInChildren<Image>().ToList(), 0.5f, 0f, 0.5f, 0.05f);
	}

	public void Hide(float duration = 0.5f)
	{
		StartCoroutine(Hiding(duration));
	}
	
	IEnumerator Hiding(float duration = 0.5f)
	{
		// The title fade always lasts two seconds, but the panel is deactivated once duration has
		// passed, so with 0.1 it vanishes long before that fade ends.
		title.CrossFadeAlpha(0, 2f, true);
		this.FadeImages(cloudsParent.GetComponentsInChildren<Image>().ToList(), duration, 0.5f, 0.0f, 0.05f);
		
		yield return new WaitForSeconds(duration);
		
		this.gameObject.SetActive(false);
	}
	
	#endregion
}
