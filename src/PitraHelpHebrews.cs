/*
 * Plays a stage in which Pitra steps back from the Pharaoh, is guided through the city and warns
 * Aarao of the Pharaoh's order. Initializing spawns both characters and returns after a short
 * wait. Staging then runs as one coroutine: each yielded step finishes before the next begins,
 * while the Look calls are started without being awaited. Every text is given as a Portuguese
 * string followed by its English counterpart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PitraHelpHebrews : Stage {

	public PitraHelpHebrews () : base () { }

	public override string StartChunk { get { return "PharaohPalace"; } }

	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("Pitra ajuda os hebreus", "Pitra Help Hebrews");
		}
	}

	public override DataLocalized GetAbout {
		get {
			return new DataLocalized(
				"O oráculo faz uma revelação ao faraó e uma decisão má é tomada contra os hebreus",
				"The Oracle bring a revelation to the Pharaoh which terrorize the hebrews");
		}
	}

	//Initializing stage ------------------------------------------------------------------------------------------
	public override IEnumerator Initializing () {
		// Init Pitra
		CharacterManager.Spawn(null, "", "Pitra", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
			"", "", "", "", "", "", "", "", "", "", "", "", "", "",
			Vector3.zero, null, "", "ToPharaohPalace", "PharaohHall", "", "", "", Vector3.zero, "", "", "",
			-1, false, "", "", "", "", false,
			Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true, Vector3.zero,
			"", null, "", true, Vector3.back * 20f, 1f, false, false);
		
		//Init Aarao
		CharacterManager.Spawn(null, "", "Aarao", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
			"", "", "", "", "", "", "", "", "", "", "", "", "", "",
			Vector3.zero, null, "", "", "", "ExitMiddle", "", "", Vector3.zero, "", "", "",
			-1, false, "", "", "", "", false,
			Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.zero, false, true, true, 1f, true, Vector3.zero,
			"", null, "", false, Vector3.zero, 1f, false, false);

		// Initializing returns only after this 0.1 second wait, so Staging cannot begin before
		// both spawn calls have been made.
		yield return Waiting(0.1f);
	}

	//Staging ------------------------------------------------------------------------------------------
	public override IEnumerator Staging () {

		// Step back from the Pharaoh
		yield return MoveManager.Moving(0f, null, false, "", "", "Pitra", Vector3.zero, null, null, "", null,
			"", "", "", "", "", "", "", "", "", Vector3.zero, "", "", "", "", -1, Vector3.zero, 0f, 20f * Vector3.back, Space.World,
			null, null, true, false, false, 2f, false, "", null, Vector3.zero, false, false);

		//Show dialog
		yield return DialogManager.Saying("Pitra",
				"Isso é muita maldade! Tenho que avisar os hebreus!",
				"This is cruelty! I have to help the hebrews!", "", "", ""
			);

		// Move from pharaoh palace to city center
		string[] movePoints = new string[] { "CityMiddle", "ExitMiddle" };
		// The stage holds here until this gameplay move along movePoints finishes, visiting
		// CityMiddle and then ExitMiddle, with the prompt pair shown as the objective; Aarao's
		// spawn also names ExitMiddle.
		yield return MoveManager.GameplayMoving(0f, null, "Pitra", null, "", "", "", "", "", "", null, Vector3.zero, Vector3.zero,
			null, null, null, "", "", null, "", null, movePoints, 8f,
			"Avise um hebreu sobre a ordem de matança do Faraó", "Find a hebrew to tell the Pharaoh's decision", true, "", false);

		// Look to Aarao
		MoveManager.Look(null, "Pitra", null, "", "", null, null, "", Vector3.zero, null, false, null,
			"Aarao", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World, 0.5f, true);


		// Entries come in threes (speaker nickname, Portuguese line, English line), so these
		// twelve strings make four lines of dialog; the Look above is not awaited, so Pitra may
		// still be turning when the dialog opens.
		yield return DialogManager.SayingSequence(new string[] { 
			"Pitra",		"Olá!",		"Hi hebrew! I come with bad news for you people!",
			"Aarao",		"Senhora Pitra",		"My name is Aarao lady Pitra.",
			"Pitra",		"Aarão, meu irmão Faraó mandou matar todos os bebês recém-nascidos do seu povo!", "Aarao, my brother Pharaoh commanded  to kill all newborns among your people!",
			"Aarao",		"Obrigado por avisar!", "Thanks for your help lady!",
			});


		// Aarao looks back
		MoveManager.Look(null, "Aarao", null, "", "", null, null, "", Vector3.zero, null, false, null,
			"", "", "", "", Vector3.zero, Vector3.back, null, false, Space.World, 0.5f, false);
		// Unlike Aarao's Look just above, this camera call is awaited, so the stage ends only
		// after CamFollowing completes on Aarao.
		yield return CameraFollow.CamFollowing(false, null, "Aarao", null, "", "");

	}


}
