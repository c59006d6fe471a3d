/*
 * Base for a singleton manager that slides a window in and out with show and back buttons and can
 * freeze game time while the window is open. A scene load hides the window and resets the time
 * scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerWindow<T> : Singleton<T> where T : MonoBehaviour {

	public Button backButton;
	public Button showButton;
	public MovingRectTransform window;
	public Direction directionWindow;
	public bool pauseTime;
    public bool IsShowingWindow
    {
        get
        {
			return window.gameObject.activeInHierarchy;
        }
    }
	/// <summary>
	/// Used only for showing; hiding always takes 0.3 s.
	/// </summary>
	public float transitionTimeWindow = 0.3f;
	float memoryPauseTime;

    public override void Awake()
	{
        base.Awake();
        if (backButton != null)
            backButton.onClick.AddListener(OnClickHide);

 		if (showButton != null)
            showButton.onClick.AddListener(OnClickShow);
    }
    
    public override void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
		base.OnSceneLoaded(scene, mode);
		Time.timeScale = 1f;
       	window.Hide(directionWindow);

		if (backButton != null)
			backButton.gameObject.SetActive(false);
	}
        
	virtual public void OnClickHide()
	{

		SoundManager.PlayAudio("Cancel");
		
		if (showButton != null)
			showButton.gameObject.SetActive(true);
		
		if (backButton != null)
			backButton.gameObject.SetActive(false);
		
		window.Hide(directionWindow, 0.3f);
		
		if (pauseTime)
		{
			// Restores the scale saved by the most recent OnClickShow, so the two calls are
			// expected to alternate.
			Time.timeScale = memoryPauseTime;
		}
	}
	
	virtual public void OnClickShow()
	{
		SoundManager.PlayAudio("Confirm");
		
		if (showButton != null)
			showButton.gameObject.SetActive(false);
		
		if (backButton != null)
			backButton.gameObject.SetActive(true);

		window.Show(directionWindow, transitionTimeWindow);
			
		if (pauseTime)
		{
			memoryPauseTime = Time.timeScale;
			// Saves the current scale before stopping time, so a slowed game resumes at its old
			// speed.
			Time.timeScale = 0f;
		}	
	}
}
