/*
 * Runs a swipe-direction minigame. A sequence of gesture types, given or random, is shown one
 * sprite at a time; for the current gesture the matching flick direction is wired to OnCompleted
 * and the other three to OnFailed. Per-gesture state (index, completed and failed flags, timer)
 * lives on the scene instance and is read by the gameplay callbacks, which advance the sequence,
 * fail on a wrong swipe or timeout, and win after the last gesture. A loss replays the narrative
 * and starts a fresh attempt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GestureGraphic {
	public GestureType gestureType;
	public Sprite sprite;
}

public class SwipeController : MonoBehaviour {

	public static SwipeController instance {
		get {
			return GameplayManager.Get<SwipeController>();
		}
	}

	private int currentGesture;
	private bool completedGesture;
	private bool failedGesture;
	/// <summary>
	/// maxTime is copied per run so OnCompleted and OnFailed can reject late swipes; timer counts
	/// seconds on the current gesture and restarts at 0 for each new one.
	/// </summary>
	private float maxTime;
	private float timer;

	public Image graphics;
	public List<GestureGraphic> gesturesGraphic;

	void Update() {
		// Only in the editor, Space counts as a correct swipe and F as a wrong one.
		if (Application.isEditor) {
			if (Input.GetKeyDown(KeyCode.Space)) {
				OnCompleted();
			}

			if (Input.GetKeyDown(KeyCode.F)) {
				OnFailed();
			}
		}
	}

	/// <summary>
	/// Every gesture type used needs an entry in gesturesGraphic, since List.Find returns null when
	/// none matches.
	/// </summary>
	static Sprite GetSprite(GestureType g) {
		return instance.gesturesGraphic.Find ((GestureGraphic i) => {
			return i.gestureType == g;
		}).sprite;
	}

	public static GestureType[] GetRandomGesture(int gesturesCount) {
		GestureType[] gestures = new GestureType[gesturesCount];
		for (int i = 0; i < gestures.Length; i++) {
			// Each entry comes from RandomUtils.RangeNoRepeat over the gesturesGraphic count and
			// is cast to GestureType, so the enum's numeric values must line up with that range.
			gestures[i] = (GestureType)RandomUtils.RangeNoRepeat(0, instance.gesturesGraphic.Count);
		}

		return gestures;
	}

	public static IEnumerator GameplaySwipe(int randomGesturesCount = 0, 
	                                        GestureType[] gestures = null, Action onrestart = null, string onrestartcoroutine = "",
	                                        Action<int> onprogress = null, 
	                                        string onprogress10percentcoroutine = "",
											string onprogress20percentcoroutine = "",
											string onprogress30percentcoroutine = "",
											string onprogress40percentcoroutine = "",
											string onprogress50percentcoroutine = "",
											string onprogress60percentcoroutine = "",
											string onprogress70percentcoroutine = "",
											string onprogress80percentcoroutine = "",
											string onprogress90percentcoroutine = "",
	                                        float maxTime = 2f) {

		if (randomGesturesCount > 0)
			gestures = GetRandomGesture(randomGesturesCount);

		// Each pass is one attempt; only the lose callback clears won, so a loss repeats the
		// narrative and restarts the sequence.
		while(true) {
			yield return NarrativeManager.Narrative("Deslize o dedo na Direção Indicada", "Swipe finger in the right direction");

			instance.gameObject.SetActive(true);

			bool won = true;

			instance.maxTime = maxTime;

			string loseMessage = LocalizationManager.Get<string>("Direção incorreta", "Incorrect Direction");

			yield return GameplayManager.ExecutingGameplay(string.Empty, string.Empty, loseMessage, () => {
				// Fails on timeout or a wrong swipe, unless the current gesture has already been
				// swiped.
				return (instance.timer > maxTime || instance.failedGesture) && !instance.completedGesture;
			}, () => {
				// Wins once the last gesture in the array has been swiped.
				return instance.currentGesture >= (gestures.Length - 1) && instance.completedGesture;
			}, () => {
				if (instance.completedGesture) {
					if (instance.currentGesture >= gestures.Length - 1)
						return;

					instance.completedGesture = false;

					// Computed before the index advances and compared exactly, so a progress
					// coroutine runs only when the finished index over the count is a whole
					// multiple of ten percent; e.g. with 4 gestures, finishing index 2 gives 50
					// and runs onprogress50percentcoroutine.
					float percent = ((float)instance.currentGesture / gestures.Length) * 100;
					if (onprogress != null)
						onprogress(instance.currentGesture);

					if (percent == 10f)
						StageManager.Execute(onprogress10percentcoroutine);
					if (percent == 20f)
						StageManager.Execute(onprogress20percentcoroutine);
					if (percent == 30f)
						StageManager.Execute(onprogress30percentcoroutine);
					if (percent == 40f)
						StageManager.Execute(onprogress40percentcoroutine);
					if (percent == 50f)
						StageManager.Execute(onprogress50percentcoroutine);
					if (percent == 60f)
						StageManager.Execute(onprogress60percentcoroutine);
					if (percent == 70f)
						StageManager.Execute(onprogress70percentcoroutine);
					if (percent == 80f)
						StageManager.Execute(onprogress80percentcoroutine);
					if (percent == 90f)
						StageManager.Execute(onprogress90percentcoroutine);

					// The finished gesture's handlers are removed before the next is registered,
					// otherwise both sets would stay on the flick events.
					UnregisterGesture(gestures[instance.currentGesture]);
					instance.currentGesture++;

					Debug.Log("progressing gesture=" + instance.currentGesture);

					RegisterGesture(gestures[instance.currentGesture]);
					instance.timer = 0f;

					AnimUtils.AnimateFocus(instance.graphics.gameObject, 0.5f, 0.3f);

					instance.graphics.CrossFadeColor(Color.green, 0.5f, true, false, true);

					SoundManager.PlayAudio("Confirm");

					if (instance.currentGesture <= (gestures.Length - 1))
						instance.ExecuteIn(0.5f, () => {
							instance.graphics.sprite = GetSprite(gestures[instance.currentGesture]);
							instance.graphics.CrossFadeColor(Color.white, 0f, true, false, true);
						});
				} else {
					// The timer advances only while the current gesture is pending;
					// skipGameplaySwipe marks it done.
					instance.timer += Time.deltaTime;
					
					if (Singleton<PlaybackManager>.instance.skipGameplaySwipe)
						instance.completedGesture = true;
				}
			}, () => {
					// Restart handler: resets to the first gesture and its handlers, dropping
					// those of the gesture the last attempt stopped at. It runs before each attempt.
					instance.currentGesture = 0;
					instance.failedGesture = false;

					UnregisterGesture(gestures[instance.currentGesture]);
					RegisterGesture(gestures[instance.currentGesture]);

					instance.completedGesture = false;
					instance.graphics.sprite = GetSprite(gestures[instance.currentGesture]);
					instance.graphics.gameObject.SetActive(true);
					instance.FadeImage(instance.graphics, 0.3f, 0f, 1f);
					instance.graphics.CrossFadeColor(Color.white, 0f, true, false, true);
					instance.timer = 0f;
				if (onrestart != null)
					onrestart();
				if (onrestartcoroutine != string.Empty)
					StageManager.Execute(onrestartcoroutine);
			}, string.Empty, () => {
				won = false;

				Debug.Log("on lose");

				SoundManager.PlayAudio("Cancel");
				instance.graphics.CrossFadeColor(Color.red, 0.5f, true, false, true);
			}, -1f, -1f);

			instance.gameObject.SetActive(false);

			if (won) break;
		}

	}

	/// <summary>
	/// Ignores swipes in the first 0.5 s of a gesture, at or after maxTime, or after a wrong swipe,
	/// so a swipe counts only inside [0.5, maxTime).
	/// </summary>
	static void OnCompleted() {
		if (instance.timer < 0.5f)
			return;
		
		if (instance.timer >= instance.maxTime)
			return;
		
		if (instance.failedGesture)
			return;

		Debug.Log("Correct Swipe!");
		instance.completedGesture = true;
	}

	/// <summary>
	/// Uses the same time window as OnCompleted and is ignored once the gesture is completed, so
	/// the first valid swipe decides the gesture.
	/// </summary>
	static void OnFailed() {
		if (instance.timer < 0.5f)
			return;
		
		if (instance.timer >= instance.maxTime)
			return;
		
		if (instance.completedGesture)
			return;

		Debug.Log("Wrong Swipe!");
		instance.failedGesture = true;
	}

	static void RegisterGesture(GestureType gesture) {
		SetRegistration(true, gesture, OnCompleted, OnFailed);
	}

	static void UnregisterGesture(GestureType gesture) {
		SetRegistration(false, gesture, OnCompleted, OnFailed);
	}

	/// <summary>
	/// With on, the gesture's own direction gets oncomplete and each other direction gets onfailed,
	/// so a type outside the four swipes registers only onfailed. With off, both delegates are
	/// removed from all four directions whatever gesture is passed.
	/// </summary>
	static void SetRegistration(bool on, GestureType gesture, SimpleGesture.GestureDelegate oncomplete, SimpleGesture.GestureDelegate onfailed) {
		if (on) {
			if (gesture == GestureType.SwipeDown)
				SimpleGesture.On4AxisFlickSwipeDown(oncomplete);
			else
				SimpleGesture.On4AxisFlickSwipeDown(onfailed);

		} else {
			SimpleGesture.Stop4AxisFlickSwipeDown(oncomplete);
			SimpleGesture.Stop4AxisFlickSwipeDown(onfailed);
		}

		if (on) {
			if (gesture == GestureType.SwipeUp)
				SimpleGesture.On4AxisFlickSwipeUp(oncomplete);
			else
				SimpleGesture.On4AxisFlickSwipeUp(onfailed);
		} else {
			SimpleGesture.Stop4AxisFlickSwipeUp(oncomplete);
			SimpleGesture.Stop4AxisFlickSwipeUp(onfailed);
		}

		if (on) {
			if (gesture == GestureType.SwipeRight)
				SimpleGesture.On4AxisFlickSwipeRight(oncomplete);
			else
				SimpleGesture.On4AxisFlickSwipeRight(onfailed);
		} else {
			SimpleGesture.Stop4AxisFlickSwipeRight(oncomplete);
			SimpleGesture.Stop4AxisFlickSwipeRight(onfailed);
		}

		if (on) {
			if (gesture == GestureType.SwipeLeft)
				SimpleGesture.On4AxisFlickSwipeLeft(oncomplete);
			else
				SimpleGesture.On4AxisFlickSwipeLeft(onfailed);
		} else {
			SimpleGesture.Stop4AxisFlickSwipeLeft(oncomplete);
			SimpleGesture.Stop4AxisFlickSwipeLeft(onfailed);
		}
	}

}
