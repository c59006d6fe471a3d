/*
 * Holds one NPC's list of interactions, fills it from a key/value recipe, and plays them one per
 * talk in a cycle. Talking turns both characters toward each other, shows each line pair through
 * DialogManager, advances currentInteraction, turns the NPC back and fires the start and end
 * callbacks. Every added pair is also announced as DialogManager events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCDialog : MonoBehaviour
{
	public DialogInfo dialogInfo = new DialogInfo();
	/// <summary>
	/// Index of the interaction played on the next talk; wraps back to 0 after the last.
	/// </summary>
	public int currentInteraction = 0;

	Character _character;
	public new Character character{
		get { 
			if (_character == null) {
				_character = GetComponent<Character> ();
			}
			return _character;
		}
	}

	Movement _moveController;
	public Movement moveController{
		get { 
			if (_moveController == null) {
				_moveController = this.GetOrAddComponent<Movement> ();
			}
			return _moveController;
		}
	}

	public void Setup(params object[] recipeArray) {

		CustomHash recipe = new CustomHash(recipeArray);

		// interaction_sequence holds bra, usa pairs, each becoming its own interaction; an odd
		// trailing entry is ignored.
		System.Action<string[]> addCompriseInteraction = (string[] input)=>{
			for (int i = 0 ; i < input.Length-1 ; i = i+2)
				AddInteraction(input[i], input[i+1]);
		};

		recipe.Get("interaction_sequence", (string[])null, addCompriseInteraction);

		// Even positions go to usa and odd ones to bra, so the series is ordered usa, bra; e.g.
		// {"u0","b0","u1","b1"} yields two separate interactions.
		System.Action<string[]> addInteractionSeries = (string[] input)=>{

			string[] bra = new string[input.Length/2];
			string[] usa = new string[input.Length/2];

			int bra_index = 0;
			int usa_index = 0;
			for(int i=0 ; i<input.Length ; i++)
				if(i % 2 == 0)
					usa[usa_index++] = input[i];
				else
					bra[bra_index++] = input[i];

			AddInteractions(bra,usa);
		};
		recipe.Get("interaction_1", (string[])null, addInteractionSeries);
		recipe.Get("interaction_2", (string[])null, addInteractionSeries);
		recipe.Get("interaction_3", (string[])null, addInteractionSeries);
		recipe.Get("interaction_4", (string[])null, addInteractionSeries);


		// The four interaction_bra keys and four interaction_usa keys form one multi-line
		// interaction, added only if the built Interaction has bra lines.
		AddInteraction (
			new string[]{
				recipe.Get("interaction_bra",string.Empty),
				recipe.Get("interaction_bra1",string.Empty),
				recipe.Get("interaction_bra2",string.Empty),
				recipe.Get("interaction_bra3",string.Empty),
			},
			new string[]{
				recipe.Get("interaction_usa",string.Empty),
				recipe.Get("interaction_usa1",string.Empty),
				recipe.Get("interaction_usa2",string.Empty),
				recipe.Get("interaction_usa3",string.Empty),
			}
		);

		// Missing keys default to empty strings, which AddInteraction skips.
		AddInteraction (
			recipe.Get ("interaction1_bra", string.Empty),
			recipe.Get ("interaction1_usa", string.Empty)
		);
		AddInteraction (
			recipe.Get ("interaction2_bra", string.Empty),
			recipe.Get ("interaction2_usa", string.Empty)
		);
		AddInteraction (
			recipe.Get ("interaction3_bra", string.Empty),
			recipe.Get ("interaction3_usa", string.Empty)
		);
		AddInteraction (
			recipe.Get ("interaction4_bra", string.Empty),
			recipe.Get ("interaction4_usa", string.Empty)
		);
	}

	public delegate void OnStartTalk();
	public OnStartTalk onStartTalk;
	public delegate void OnEndTalk();
	public OnEndTalk onEndTalk;

	public IEnumerator Talking () {

		if (onStartTalk != null) {
			onStartTalk ();
		}

		// A point one unit ahead of the NPC, used to turn it back after the talk.
		Vector3 originalLook = transform.forward + transform.position;

		// The NPC turns toward the player only while the player is controlling, but the player's
		// character always turns toward the NPC.
		if(moveController != null && MoveManager.IsControlling)
			moveController.movementTween.Look (MoveManager.instance.currentCharacter.transform.position, 0.5f);

		MoveManager.instance.currentCharacter.movement.movementTween.Look (transform.position, 0.5f);

		// Requires at least one interaction, and dialogsUSA at least as long as dialogsBra.
		Interaction interaction = dialogInfo.interactions [currentInteraction];
		for(int i=0 ; i<interaction.dialogsBra.Count ; i++){
			string bra = interaction.dialogsBra[i];
			Transform t = transform;

			yield return DialogManager.Saying(string.Empty, 
				bra,
				interaction.dialogsUSA[i],
				speakerName : character.GetLocalizedNickname(),
				isInteraction : true,
				speaker : t);
		}
		
		yield return new WaitForSeconds (0.6f);

		// With three interactions the talks play 0, 1, 2, 0 and so on.
		currentInteraction++;
		if (currentInteraction >= dialogInfo.interactions.Count)
			currentInteraction = 0;

		if(moveController != null)
			moveController.movementTween.Look (originalLook, 0.5f);

		if (onEndTalk != null) {
			onEndTalk ();
		}
	}
	public void AddInteraction(string bra, string usa) {
		if(bra == string.Empty || usa == string.Empty)
			return;
		dialogInfo.Add (new Interaction(bra, usa));
		OnAddInteraction (bra, usa);
	}
	public void AddInteraction(string[] bra, string[] usa) {
		Interaction interaction = new Interaction(bra,usa);
		if(interaction.dialogsBra.Count == 0)
			return;
		dialogInfo.Add (interaction);

		// Announces every pair; usa must be at least as long as bra, and empty pairs are dropped
		// in OnAddInteraction.
		for(int i=0 ; i<bra.Length ; i++){
			OnAddInteraction (bra[i], usa[i]);
		}
	}
	public void AddInteractions(string[] bra, string[] usa) {
		for (int i = 0; i < bra.Length; i++) {
			if (bra [i] == string.Empty || usa [i] == string.Empty)
				continue;
			dialogInfo.Add (new Interaction (bra [i], usa [i]));
			OnAddInteraction (bra [i], usa [i]);
		}
	}
	/// <summary>
	/// Always raises OnAddInteraction, then OnAddInteractionScenario when the character has a
	/// chunkParent, otherwise OnAddInteractionStage with the current stage's title and id.
	/// </summary>
	void OnAddInteraction(string bra, string usa) {
		if (bra == string.Empty || usa == string.Empty)
			return;
		DialogManager.instance.RaiseEvent (
			"event", "OnAddInteraction",
			"character", character.GetLocalizedNickname(),
			"bra", bra,
			"usa", usa,
			"chunkParent", character.chunkParent,
			"stagetitle", StageManager.instance.currentStageInstance.GetTitleLocalized,
			"stageid", StageManager.GetCurrentStageId);
		if(character.chunkParent != string.Empty)
			DialogManager.instance.RaiseEvent (
				"event", "OnAddInteractionScenario",
				"character", character.GetLocalizedNickname(),
				"chunkParent", character.chunkParent,
				"bra", bra,
				"usa", usa);
		else
			DialogManager.instance.RaiseEvent (
				"event", "OnAddInteractionStage",
				"character", character.GetLocalizedNickname(),
				"bra", bra,
				"usa", usa,
				"stagetitle", StageManager.instance.currentStageInstance.GetTitleLocalized,
				"stageid", StageManager.GetCurrentStageId);
	}
}
