/*
 * Coordinates spoken dialog lines: it resolves who speaks, picks the localized text, waits for any
 * line already playing, raises OnDialogStart and OnDialogEnd events and shows the subtitle for a
 * reading time. The shared fields isSaying, clickedNext, currentSpeaker and nextInCoroutine
 * connect it with DialogBox and DialogSubtitle, which poll clickedNext to end a line early. Saying
 * is the core coroutine; Say, SayingTo and SayingSequence wrap it, and NextIn acts as an
 * auto-advance timer that a click can cut short.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class DialogManager : Singleton<DialogManager>
{
	public DialogBox dialogBox;
	public DialogSubtitle dialogSubtitle;
	[HideInInspector]
	public Vector2 canvasSize;
	private bool isSaying = false;
	[HideInInspector]
	public Transform currentSpeaker = null;
	[HideInInspector]
	public bool clickedNext = false;
	private IEnumerator nextInCoroutine;
	private bool memTalkNPCButton = false;

	public float automaticDialogTimeMultiplier = 1f;

	public bool IsSaying
	{
		get
		{
			return this.isSaying;
		}
	}

	public static float GetReadingTime(string content)
	{
		// Roughly 0.15 s per character scaled by the multiplier, kept between 2 and 20 s; with
		// multiplier 1, 40 characters give 6 s, 5 characters rise to 2 s and 200 characters cap at
		// 20 s.
		float time = content.Length * DialogManager.instance.automaticDialogTimeMultiplier * 0.15f;
		return Mathf.Clamp(time, 2f, 20f);
	}

	public override void Awake()
	{
		base.Awake();
		this.canvasSize = Game.instance.rectTransform.GetSize();
	}

	void Update()
	{
		// Holding Space keeps marking the line as skipped every frame while a line is playing.
		if ((this.IsSaying == true) && (Input.GetKey(KeyCode.Space)))
		{
			this.clickedNext = true;
		}
	}

	private void OnClickDialogBox()
	{
		this.NextDialog();
	}

	public static void SetAllowInteraction(string nickname = "", string nearestTo = "", Character character = null, bool on = true)
	{
		if (nickname != string.Empty)
		{
			character = CharacterManager.FindCharacter(nickname);
		}

		// A nearestTo value takes precedence over nickname, and the resolved character must not be
		// null.
		if (nearestTo != string.Empty)
		{
			character = CharacterManager.GetNearestCharacter(default(Vector3), nearestTo);
		}

		character.dialogController.enabled = on;
	}

	public static IEnumerator SayingTo(string fromNickname = "", string nearestTo = "", string toNickname = "", string bra = "", string usa = "", bool lookEachOther = false, Character fromCharacter = null, Character toCharacter = null, bool camFollow = true)
	{

		if (fromNickname != string.Empty)
		{
			fromCharacter = CharacterManager.FindCharacter(fromNickname);
		}

		if (nearestTo != string.Empty)
		{
			fromCharacter = CharacterManager.GetNearestCharacter(default(Vector3), nearestTo);
		}

		if (toNickname != string.Empty)
		{
			toCharacter = CharacterManager.FindCharacter(toNickname);
		}

		MoveManager.Look(fromCharacter, toCharacter: toCharacter, both: lookEachOther);

		yield return DialogManager.Saying(bra: bra, usa: usa, character: fromCharacter, camFollow: camFollow);
	}

	public static void Say(
		string nickname = "",
		string bra = "",
		string usa = "",
		string content = "",
		string speakerName = "",
		Transform speaker = null,
		Character character = null,
		float duration = 0f,
		float delay = 0f,
		System.Action oncomplete = null)
	{

		DialogManager.instance.StartCoroutine(
		DialogManager.Saying(
			nickname,
			bra,
			usa,
			content,
			speakerName,
			"",
			"",
			speaker,
			false,
			character,
			duration,
			delay,
			oncomplete)
		);
	}

	public static IEnumerator SayingSequence(params string[] sequence)
	{
		// Reads the arguments as nickname, bra, usa triples played one after another; a trailing
		// incomplete triple is ignored, e.g. 7 entries play two lines.
		for (int i = 0; i < sequence.Length - 2; i += 3)
		{
			yield return DialogManager.Saying(nickname: sequence[i],
											  bra: sequence[i + 1],
											  usa: sequence[i + 2]);
		}
	}

	public static IEnumerator Saying(
		string nickname = "",
		string bra = "",
		string usa = "",
		string content = "",
		string speakerName = "",
		string speakerNameUsa = "",
		string speakerNameBra = "",
		Transform speaker = null,
		bool floatingDalog = false,
		Character character = null,
		float duration = 0f,
		float delay = 0f,
		System.Action oncomplete = null,
		string nearestTo = "",
		bool isInteraction = false,
		bool camFollow = true,
		string bra1random = "",
		string usa1random = "",
		string bra2random = "",
		string usa2random = "",
		string bra3random = "",
		string usa3random = "",
		string bra4random = "",
		string usa4random = "")
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay * PlaybackManager.GetFastModeModifier);
		}

		if (nickname != string.Empty)
		{
			character = CharacterManager.FindCharacter(nickname);
		}

		if (nearestTo != string.Empty)
		{
			character = CharacterManager.GetNearestCharacter(default(Vector3), nearestTo);
		}

		// A found character overrides any passed speakerName and speaker transform.
		if (character != null)
		{
			speakerName = character.GetLocalizedNickname();
			speaker = character.transform;
		}
		else
		{
			Debug.Log("Saying character not found nickname=" + nickname);
		}

		// Both name variants must be non-empty to replace the speaker name.
		if (speakerNameBra != string.Empty && speakerNameUsa != string.Empty)
		{
			speakerName = LocalizationManager.Get<string>(speakerNameBra, speakerNameUsa);
		}

		var braArrayRandom = new System.Collections.Generic.List<string>();
		if (bra1random != string.Empty) { braArrayRandom.Add(bra1random); }
		if (bra2random != string.Empty) { braArrayRandom.Add(bra2random); }
		if (bra3random != string.Empty) { braArrayRandom.Add(bra3random); }
		if (bra4random != string.Empty) { braArrayRandom.Add(bra4random); }

		var usaArrayRandom = new System.Collections.Generic.List<string>();
		if (usa1random != string.Empty) { usaArrayRandom.Add(usa1random); }
		if (usa2random != string.Empty) { usaArrayRandom.Add(usa2random); }
		if (usa3random != string.Empty) { usaArrayRandom.Add(usa3random); }
		if (usa4random != string.Empty) { usaArrayRandom.Add(usa4random); }

		if (braArrayRandom.Count > 0 && usaArrayRandom.Count > 0)
		{
			// The index comes from the bra variant count and is used in both lists, so variants
			// must be given as matching pairs in equal numbers.
			var randomIndex = Random.Range(0, braArrayRandom.Count);
			bra = braArrayRandom[randomIndex];
			usa = usaArrayRandom[randomIndex];
		}

		if (bra != string.Empty || usa != string.Empty)
		{
			content = LocalizationManager.Get<string>(bra, usa);
		}

		// The camera follow setting is swapped for this line and restored at the end.
		var memoryFollowCam = CameraManager.instance.followDialog;

		CameraManager.instance.followDialog = camFollow;

		// When dialogs are skipped, the line neither waits for the previous one nor shows a
		// subtitle, but it still raises its start and end events.
		if (PlaybackManager.instance.skipDialog == false)
		{
			yield return DialogManager.WaitingDialog();
		}

		DialogManager.instance.isSaying = true;
		// Clears any leftover click or auto-advance timer from an earlier line so it cannot end
		// this one.
		StopNextIn();

		// Floating lines leave currentSpeaker untouched, so an existing bubble anchor stays in
		// place.
		if (floatingDalog == false)
		{
			DialogManager.instance.currentSpeaker = speaker;
		}

		DialogManager.instance.RaiseEvent(new object[]
		{
		"event", "OnDialogStart",
		"speaker", speakerName,
		"content", content,
		"interaction", isInteraction
		});

		if (PlaybackManager.instance.skipDialog == false)
		{
			if (duration == 0f)
			{
				// Zero duration means the reading time estimate is used.
				duration = DialogManager.GetReadingTime(content);
			}

			yield return DialogManager.instance.dialogSubtitle.Showing(speakerName, content, duration);
		}

		StopNextIn();
		DialogManager.instance.RaiseEvent(new object[]
		{
		"event", "OnDialogEnd"
		});
		DialogManager.instance.currentSpeaker = null;
		DialogManager.instance.isSaying = false;
		CameraManager.instance.followDialog = memoryFollowCam;

		if (oncomplete != null)
		{
			oncomplete();
		}
	}

	/// <summary>
	/// Resets the click flag, then stops and forgets the auto-advance timer.
	/// </summary>
	private static void StopNextIn()
	{
		DialogManager.instance.clickedNext = false;
		if (DialogManager.instance.nextInCoroutine != null)
		{
			DialogManager.instance.StopCoroutine(DialogManager.instance.nextInCoroutine);
		}
		DialogManager.instance.nextInCoroutine = null;
	}

	public static IEnumerator WaitingDialog()
	{
		while (DialogManager.instance.IsSaying == true)
		{
			yield return new WaitForSeconds(0.1f);
			Debug.Log("Waiting previous dialog to finish");
		}
	}

	public static IEnumerator WaitingPlayerSkip(string content, float duration)
	{
		if (duration == 0f)
		{
			duration = DialogManager.GetReadingTime(content);
		}

		DialogManager.instance.clickedNext = false;
		// Starts NextIn as the auto-advance timer and keeps its reference so a click or StopNextIn
		// can stop it; the wait ends on whichever sets clickedNext first: timer, click or Space.
		DialogManager.instance.nextInCoroutine = DialogManager.instance.NextIn(duration);
		DialogManager.instance.StartCoroutine(DialogManager.instance.nextInCoroutine);

		yield return new WaitUntil(() => DialogManager.instance.clickedNext == true);
	}

	// limbo while waiting dialog time
	private IEnumerator NextIn(float time)
	{
		yield return new WaitForSeconds(time);

		// A null field means the timer was cancelled, so no skip is signalled.
		if (this.nextInCoroutine != null)
		{
			this.clickedNext = true;
			this.StopCoroutine(this.nextInCoroutine);
		}
	}

	public void NextDialog()
	{
		if (this.nextInCoroutine != null)
		{
			this.StopCoroutine(this.nextInCoroutine);
		}

		// Sets clickedNext even when no timer runs, ending whichever wait is polling it.
		this.clickedNext = true;
		SoundManager.PlayAudio("Confirm", null, 0.5f, -1f);
	}

	public override void OnEventRaised(CustomHash hash)
	{
		base.OnEventRaised(hash);

		if (hash.Get("event") == "OnWorldViewStart")
		{
			// Remembers whether the interaction buttons were visible so that the end of world view
			// can restore them.
			this.memTalkNPCButton = InteractionManager.instance.buttonsParent.gameObject.activeSelf;
			InteractionManager.instance.buttonsParent.gameObject.SetActive(false);
		}

		if (hash.Get("event") == "OnWorldViewEnd")
		{
			InteractionManager.instance.buttonsParent.gameObject.SetActive(this.memTalkNPCButton);
		}

		if (hash.Get("event") == "OnMoveStart")
		{
			this.currentSpeaker = MoveManager.instance.currentCharacter.transform;
			InteractionManager.instance.buttonsParent.gameObject.SetActive(true);
		}

		// The end of a move hides the buttons and the dialog box and resets speaker, click and
		// saying state.
		if (hash.Get("event") == "OnMoveEnd")
		{
			this.currentSpeaker = null;
			this.clickedNext = false;
			InteractionManager.instance.buttonsParent.gameObject.SetActive(false);
			this.dialogBox.gameObject.SetActive(false);
			this.isSaying = false;
		}
	}
}
