/*
 * Runs a tap-to-fill minigame as a coroutine: a bar value drains every frame and rises with each
 * press of the action button. The coroutine styles the button and bar, then hands lose, win,
 * per-frame update, restart and lose-callback closures to GameplayManager.ExecutingGameplay. All
 * these closures share the captured currentValue and won locals. When ExecutingGameplay returns,
 * the coroutine removes the tap listener, shows the final fill, hides the button and arrow, and
 * deactivates the controller after an optional delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ActionBarController : MonoBehaviour {

	public Button actionButton;
	public BarUI actionBar;
	public Sprite defaultSprite;
	public GameObject arrow;

	/// <summary>
	/// Cached on first access through GameplayManager.Get and looked up again only if the cached
	/// object becomes null.
	/// </summary>
	static ActionBarController _instance;
	public static ActionBarController instance
	{
		get
		{
			if (_instance == null)
				_instance = GameplayManager.Get<ActionBarController>();

			return _instance;
		}
	}
   
	/// <summary>
	/// winValue and loseValue default to -1, which turns that check off; a run with both negative
	/// can end only through the skip flag or whatever ExecutingGameplay does with the times.
	/// Example: opponentForce 0.25 per second against selfForce 0.08 per tap needs about 3.1 taps a
	/// second to hold the bar steady.
	/// </summary>
	public static IEnumerator GameplayActionBar(
		string loseText = "",
		string iconId = "",
		float opponentForce = 0.25f, 
		float selfForce = 0.08f,
		float initialValue = 1f,
		float winValue = -1f,
		float loseValue = -1f,
		float timeToWin = 200f,
		float timeToLose = 200f,
		System.Action onupdate = null,
		System.Action<float> onprogress = null,
		string setActiveChildrenPropNearest = "",
		string setActiveChildrenPropNearestScenario = "",
		string setActiveChildrenPropNearestNickname = "",
		bool setActiveChildrePropOn = false,
		System.Action onlose = null,
		System.Action onrestart = null,
		Color backgroundColor = default(Color),
		Color foregroundColor = default(Color),
		bool hideBar = false,
		float finalDelay = 1f,
		string playAudioOnPress = ""
	)
	{
		instance.actionButton.gameObject.SetActive(true);
		instance.arrow.SetActive(true);

		if(iconId == string.Empty) {
			instance.actionButton.image.sprite = instance.defaultSprite;
		} else {
			IconData icon = IconManager.GetIcon(iconId);
			instance.actionButton.image.sprite = icon.sprite;
			instance.actionButton.image.color = icon.color;
		}

		// default(Color) is transparent black, so that exact colour can't be requested; it always
		// becomes red here or white below.
		if(backgroundColor == default(Color)){
			backgroundColor = Color.red;
		}

		if(foregroundColor == default(Color)){
			foregroundColor = Color.white;
		}

		instance.actionBar.gameObject.SetActive(!hideBar);
		instance.actionBar.GetComponent<Image>().color = foregroundColor;
		instance.actionBar.transform.parent.GetComponent<Image>().color = backgroundColor;
		instance.gameObject.SetActive(true);

		float currentValue = initialValue;
		// A listener is added for this run and removed once the gameplay ends.
		UnityAction onTap;
		instance.actionButton.onClick.AddListener(
			onTap = () => {
				currentValue += selfForce;
				AnimUtils.AnimateFocus(instance.actionButton, 0.5f, 0.2f);
				SoundManager.PlayAudio("Confirm");
				if(playAudioOnPress != string.Empty) {
					SoundManager.PlayAudio(playAudioOnPress);
				}
			}
		);
		
		// Stays true unless the lose callback passed to ExecutingGameplay runs.
		bool won = true;

		Transform propChildrenSetActive = null;
		if(setActiveChildrenPropNearest != string.Empty){
			propChildrenSetActive = ScenarioManager.GetNearestPropChild(
				setActiveChildrenPropNearest,
				setActiveChildrenPropNearestScenario, 
				MoveManager.GetCharacterPos(setActiveChildrenPropNearestNickname));
		}

		yield return GameplayManager.ExecutingGameplay(
			"", "",
			loseText,
			() => {
				if(loseValue >= 0) {
					// Tolerance of 0.05: with loseValue 0 the run is lost as soon as the value
					// drops below 0.05.
					return Mathf.Abs(currentValue - loseValue) < 0.05f;
				} else return false;
			},
			() => {
				// The skip flag reports a win on the first check, whatever the bar shows.
				if(Singleton<PlaybackManager>.instance.skipGameplayActionBar)
					return true;

				if(winValue >= 0) {
					return Mathf.Abs(currentValue - winValue) < 0.05f;
				} else return false;
			}, 
			() => {
				currentValue -= opponentForce * Time.deltaTime;
				// Keeps the value in 0..1 whatever selfForce or initialValue push it to, matching
				// the bar's fill range.
				currentValue = Mathf.Clamp01(currentValue);

				instance.actionBar.fillAmout = currentValue;

				if(propChildrenSetActive != null){
					// Example: value 0.5 with 10 children gives (0.6 * 10) = 6, so children 0 to 5
					// are set; value 1.0 gives 11, which the clamp below cuts to 10. Children past
					// the index are not touched.
					int kidsToActiveIndex = (int)((currentValue + 0.1f) * propChildrenSetActive.childCount); //se debe mostrar +1 objeto

					kidsToActiveIndex = Mathf.Clamp(kidsToActiveIndex, 0, propChildrenSetActive.transform.childCount);

					for(int i=0; i<kidsToActiveIndex; i++){
						GameObject fill = propChildrenSetActive.GetChild(i).gameObject;
						fill.SetActive(setActiveChildrePropOn);
					}
				}

				if(onprogress != null)
					onprogress(currentValue);

				if(onupdate != null) 
					onupdate();
			},
			() => {
				// Restores the starting value; the won flag is not reset here.
				currentValue = initialValue;

				if(onrestart != null)
					onrestart();
			}, 
			"",
			() => {
				won = false;
				if(onlose != null)
					onlose();
			}, 
			timeToWin, timeToLose
		);

		// Without this, the closure from this run would keep changing its captured value and
		// playing sounds on presses during later runs.
		instance.actionButton.onClick.RemoveListener(onTap);

		if(won) { 
			// Only an explicit -1 skips this; other values are written to the bar unclamped.
			if(winValue != -1f) instance.actionBar.fillAmout = winValue;
		}else {
			if(loseValue != -1f) instance.actionBar.fillAmout = loseValue;
		}

		instance.actionButton.gameObject.SetActive(false);
		instance.arrow.SetActive(false);

		// The delay lets the final fill stay visible and is dropped when the skip flag is set.
		if(finalDelay > 0f && !Singleton<PlaybackManager>.instance.skipGameplayActionBar)
			yield return new WaitForSeconds(finalDelay);

		instance.gameObject.SetActive(false);
	}
}
