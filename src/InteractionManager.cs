/*
 * Shows talk buttons over NPCs near the controlled character and starts a dialog when one is
 * clicked or Space is pressed. Each frame while the buttons parent is active, it rebuilds nearNPCs
 * from MoveManager's nearby colliders, filters them and places button i over nearNPCs[i] in screen
 * space, and a click on button i talks to nearNPCs[i]. Talking allows one dialog at a time and
 * raises OnStartTalk and OnEndTalk, which this manager also receives to fade the buttons.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InteractionManager : Singleton<InteractionManager> {

	/// <summary>
	/// Applied in the camera's frame, or in each NPC's frame in third-person view;
	/// OnChangeCamViewMode switches it between (1,2,0) and (0,3,0).
	/// </summary>
	public Vector3 talkNPCButtonOffset = new Vector3(1f, 2f, 0);

	Transform _buttonsParent;
	/// <summary>
	/// Found by name under this transform, or created empty and parented here when absent, so
	/// callers always get a parent.
	/// </summary>
	public new Transform buttonsParent{
		get{ 
			if (_buttonsParent == null) {
				_buttonsParent = transform.Find ("ButtonsParent");
			}
			if (_buttonsParent == null) {
				_buttonsParent = new GameObject ("ButtonsParent").transform;
				_buttonsParent.SetParent (transform);
			}
			return _buttonsParent;
		}
	}

	public float radius = 6f;				// For deciding how close the player has to be to the NPC.

	List<Button> _talkNPCButtons;
	/// <summary>
	/// Collected once, including inactive buttons; their child order defines the index that maps a
	/// button to nearNPCs. Buttons added later are not picked up.
	/// </summary>
	List<Button> talkNPCButtons{
		get{
			if (_talkNPCButtons == null) {
				_talkNPCButtons = buttonsParent.GetComponentsInChildren<Button> (true).ToList ();
			}
			return _talkNPCButtons;
		}
	}

	/// <summary>
	/// Requires at least one button, because the first button's size is used to position all of
	/// them. Each listener captures its own index i.
	/// </summary>
	public override void Awake() {
		base.Awake();
		originalSizeTalkNPC = talkNPCButtons [0].image.rectTransform.GetSize ();
		talkNPCButtons.ForEach (b => {
			int i = talkNPCButtons.IndexOf (b);
			b.onClick.AddListener (() => {
				OnClickNpcTalk (i);
			});
		});
	}

	[HideInInspector]
	public List<NPCDialog> nearNPCs = new List<NPCDialog>();

	void Update() {
		if (buttonsParent.gameObject.activeInHierarchy) {
			UpdateNPCDialogUI ();
			ReadKeyboardInput ();
		}
	}

	/// <summary>
	/// Space only triggers button 0, which talks to the first entry of nearNPCs.
	/// </summary>
	void ReadKeyboardInput() {
		if (talkNPCButtons [0].gameObject.activeInHierarchy) {
			// GetKeyDown fires once per press, so holding the key does not start repeated talks.
			if (Input.GetKeyDown (KeyCode.Space)) {
				talkNPCButtons [0].onClick.Invoke ();
			}
		}
	}
		
	List<NPCDialog> CheckForNPCDialogs() {
		
		List<NPCDialog> _nearNPCs = new List<NPCDialog> ();
		// Losing player control stops the scan and returns whatever was collected so far.
		for (int i = 0; i < MoveManager.instance.charactersNearPlayer.colliders.Length; i++) {
			Collider c = MoveManager.instance.charactersNearPlayer.colliders[i];
			if (c == null)
				continue;
			if (!MoveManager.IsControlling)
				break;
			Transform currentCharacterTransform = MoveManager.instance.currentCharacter.transform;
			NPCDialog nd = c.GetComponent<NPCDialog> ();
			// An NPC is kept only if it has an enabled NPCDialog with some dialog, is not the
			// controlled character, and is within radius.
			bool invalid = nd == null || 
				c.transform == (currentCharacterTransform) || 
				!nd.dialogInfo.HasAnyDialog || 
				!nd.enabled || 
				Vector3.Distance (currentCharacterTransform.position, c.transform.position) > radius;
			if (invalid)
				continue;
			_nearNPCs.Add (nd);
		}
		return _nearNPCs;
	}
	Vector2 originalSizeTalkNPC;
	void UpdateNPCDialogUI() {

		nearNPCs = CheckForNPCDialogs ();
		// In third-person view this camera-based offset is replaced per NPC inside the loop.
		Vector3 talkNPCOffset = CameraManager.GetCam.transform.TransformDirection(talkNPCButtonOffset);

		for (int i = 0; i < talkNPCButtons.Count; i++) {
			// Buttons beyond the NPC count are hidden; NPCs beyond the button count get no button.
			if (i >= nearNPCs.Count) {
				talkNPCButtons [i].gameObject.SetActive (false);
				continue;
			}
			NPCDialog character = nearNPCs [i];
			if (!character.enabled || !character.gameObject.activeInHierarchy) {
				talkNPCButtons [i].gameObject.SetActive (false);
				continue;
			}
			talkNPCButtons [i].gameObject.SetActive (true);
			if (CameraManager.instance.currentCamViewMode == CamViewMode.ThirdPerson) {
				talkNPCOffset = nearNPCs [i].transform.TransformDirection (talkNPCButtonOffset);
			}
			talkNPCButtons[i].transform.position = RectTransformUtility.WorldToScreenPoint(CameraManager.GetCam, nearNPCs [i].transform.position + talkNPCOffset);
			// Shifts by half the first button's size, e.g. a 100x40 button moves by (50,20).
			talkNPCButtons [i].transform.position += new Vector3 (originalSizeTalkNPC.x/2, originalSizeTalkNPC.y/2, 0);
		}
	}


	void OnClickNpcTalk(int buttonIndex) {
		// Guards against nearNPCs having shrunk since the button was shown.
		if (buttonIndex >= nearNPCs.Count)
			return;
		NPCDialog talker = nearNPCs [buttonIndex];
		if (talker != null)
			Talk (talker);
		else
			print ("talker not found!");
	}

	bool isTalking;							// This is used to prevent the player from trying to start a further interaction whilst in one.

	public void Talk(NPCDialog talker) {	// This is called when the Talk Button is pressed
		if (isTalking) {
			print ("Already talking=" + talker.name);
			return;
		}
		StartCoroutine (Talking (talker));
	}
	bool memTalkNPC;
	/// <summary>
	/// isTalking stays true until the NPC's Talking coroutine finishes, so Talk refuses new dialogs
	/// in between.
	/// </summary>
	IEnumerator Talking(NPCDialog talker) {
		isTalking = true;
		RaiseEvent("event", "OnStartTalk", "talker", talker);
		SoundManager.PlayAudio ("Confirm", null);
		yield return talker.Talking ();
		isTalking = false;
		RaiseEvent ("event", "OnEndTalk", "talker", talker);
	}

	/// <summary>
	/// Read as triples of nickname, bra, usa; one or two leftover entries are ignored, e.g. 7
	/// entries make two calls and drop the last entry.
	/// </summary>
	public static void AddInteractionSequence(params string[] sequence)
	{
		for (int i=0 ; i<sequence.Length-2 ; i=i+3)
			AddInteraction (sequence[i], sequence[i+1], sequence[i+2]);
	}

	public static void AddInteraction(string nickname, string bra, string usa)
	{
		Character c = CharacterManager.FindCharacter (nickname);
		c.dialogController.AddInteraction (bra, usa);
	}

	/// <summary>
	/// A non-empty nickname overrides the character argument. The handler is added, never removed,
	/// so it throws the item after every finished talk, and disables the dialog controller when the
	/// throw ends.
	/// </summary>
	public static void ThrowItemAfterFirstTalk(Character character = null, string nickname = "", string itemToSpawn = "")
	{
		if(nickname != string.Empty)
			character = CharacterManager.FindCharacter (nickname);	
		character.dialogController.onEndTalk += () => {
			ItemManager.Throw(character:character, 
				spawnItemName:itemToSpawn, 
				oncomplete:() => {character.dialogController.enabled = false;});
		};
	}
		
	/// <summary>
	/// On OnStartTalk and OnEndTalk the button renderers are faded, with a final argument of 0 and
	/// 1 respectively, on a coroutine started on the Game instance.
	/// </summary>
	public override void OnEventRaised(CustomHash hash) {
		base.OnEventRaised (hash);

		if (hash.Get("event", string.Empty).Equals ("OnStartTalk"))
			if (buttonsParent.gameObject.activeSelf)
				Game.instance.StartCoroutine (buttonsParent.GetComponentsInChildren<CanvasRenderer> ().ToList ().FadingCanvasRenderers(0.5f, 0f, 0f));

		if (hash.Get("event", string.Empty).Equals ("OnEndTalk"))
			if (buttonsParent.gameObject.activeSelf)
				Game.instance.StartCoroutine (buttonsParent.GetComponentsInChildren<CanvasRenderer> ().ToList ().FadingCanvasRenderers(0.5f, 0f, 1f));

		if (hash.Get("event", string.Empty).Equals ("OnChangeCamViewMode")) {
			CamViewMode camViewMode = hash.Get<CamViewMode> ("camViewMode", CamViewMode.Panoramic);
			if (camViewMode == CamViewMode.Panoramic)
				InteractionManager.instance.talkNPCButtonOffset = new Vector3 (1f, 2f, 0);
			if (camViewMode == CamViewMode.ThirdPerson)
				InteractionManager.instance.talkNPCButtonOffset = new Vector3 (0f, 3f, 0);
		}
	}
}
