/*
 * Stages the prophecy scene: the player brings Pitra near the Pharaoh, then a scripted exchange
 * between Wizard_0, the Pharaoh and Pitra plays, the guards are sent out and Pitra turns to leave.
 * Initializing sets the zoom and spawns only Pitra; Wizard_0, the Pharaoh and the guards are
 * referred to by name alone. The camera passes between characters through CamFollow, which is not
 * awaited, and CamFollowing, which is. Steps are ordered so that each speaker has moved and turned
 * before the dialog starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheProphecy : Stage {

	public TheProphecy () : base () { }

	public override string StartChunk { get { return "PharaohPalace"; } }
	public override CamViewMode startCamViewMode { get { return CamViewMode.ThirdPerson; } }

	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("A Profecia do Escolhido", "The Prophecy");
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
		// Sets the starting value that Staging's ZoomTo(0.3f, 3f) then moves from.
		CameraZoom.SetZoom(1f);

		// Init Pitra
		CharacterManager.Spawn(null, "", "Pitra", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
			"", "", "", "", "", "", "", "", "", "", "", "", "", "",
			Vector3.zero, null, "", "FarPharaoh", "PharaohPalace", "", "", "", Vector3.zero, "", "", "",
			-1, false, "", "", "", "", false,
			Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.forward, false, true, true, 1f, true, Vector3.zero,
			"", null, "", true, Vector3.zero, 1f, false, false);

		yield return Waiting(0.1f);
	}

	//Staging ------------------------------------------------------------------------------------------
	public override IEnumerator Staging () {
		// ZoomTo is not yielded, so the three-second zoom runs while the player is moving Pitra.
		CameraZoom.ZoomTo(0.3f, 3f);

		// Go near Pharaoh
		yield return MoveManager.GameplayMoving(0f, null, "Pitra", null, "", "", "", "NearPharaoh", "PharaohPalace", "", null, Vector3.zero, Vector3.zero,
			null, null, null, "", "", null, "", null, null, 8f,
			"Mova próximo ao Faraó para ver o anúncio do oráculo", "Move near the Pharaoh to see the oracle", true, "", true);

		/// Scene -----------------------------------

		CameraFollow.CamFollow(instant: false, nickname: "Pitra");

		// Characters go nearby
		yield return MoveManager.Moving(0f, null, false, "", "", "Pitra", Vector3.zero, null, null, "", null,
			"NearPharaoh", "PharaohPalace", "", "", "", "", "", "", "", Vector3.zero, "", "", "", "", -1, Vector3.right * 3f, 0f, Vector3.zero, Space.World,
			null, null, false, false, false, 2f, false, "", null, Vector3.zero, false, false);

		// The Look is not awaited, so Pitra turns toward the Pharaoh while the camera switches to
		// Wizard_0 and the wizard walks over.
		MoveManager.Look(null, "Pitra", null, "", "", null, null, "", Vector3.zero, null, false, null,
			"Pharaoh", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World, 0.5f, false);
		CameraFollow.CamFollow(instant: false, nickname: "Wizard_0");

		// This call differs from Pitra's Moving only in the character and in passing Vector3.zero
		// where hers passes Vector3.right * 3f.
		yield return MoveManager.Moving(0f, null, false, "", "", "Wizard_0", Vector3.zero, null, null, "", null,
			"NearPharaoh", "PharaohPalace", "", "", "", "", "", "", "", Vector3.zero, "", "", "", "", -1, Vector3.zero, 0f, Vector3.zero, Space.World,
			null, null, false, false, false, 2f, false, "", null, Vector3.zero, false, false);

		// Looking is yielded, unlike Look, so the dialog begins only after Wizard_0's turn toward
		// the Pharaoh has finished.
		yield return MoveManager.Looking(null, "", "Wizard_0", null, "", null, "", null, "", Vector3.zero, null, null,
			"Pharaoh", null, false, -1, "", "", "", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World, 0f, 0.5f, false);

		//Wizard talks to Pharaoh 
		yield return DialogManager.SayingSequence(new string[] {
			"Wizard_0", "Faraó a profecia diz que nascerá o escolhido no meio dos hebreus.", "Pharaoh, the prophecy says that the choosen one will born in hebrew people.",
			"Wizard_0", "Ele levará seu povo para uma terra prometida.","He will take his people to the promised land.",
			"Wizard_0", "E isso ameaçará seu império!", "This is going to threaten your empire my lord!",
			"Pharaoh", "Eles são numerosos e unidos tomarão o meu governo.", "They are many and dangerous if united.",
			"Pharaoh", "SOLDADOS!!! Matem todos os bebês que nascerem!", "SOLDIERS!!! Kill all of their newborn!",
			"Pharaoh", "Todos bebês homens no meio dos hebreus.", "All male newborn between hebrews.",
			"Pitra", "Você acha necessário? São apenas bebês.", "This is really necessary my brother? They are just children.",
			"Pharaoh", "NÃO correrei o risco! Vão soldados!","I won't take risks! Go Soldiers!",
			"Pharaoh", "Ordenem ás parteiras, a morte!!!", "Command all midwife to kill them!!!"
			});
		
		// The camera goes back to Pitra, and one second later the PharaohPalace scenario's
		// MoveGuardsOutside method runs, following the Pharaoh's last order in the dialog.
		CameraFollow.CamFollow(instant: false, nickname: "Pitra");
		yield return Waiting(1f);
		ScenarioManager.ScenarioMethod("PharaohPalace", "MoveGuardsOutside");

		// This targets the same character as the CamFollow call above but is awaited, so the stage
		// holds until that camera move completes.
		yield return CameraFollow.CamFollowing(instant: false, nickname: "Pitra");

		// Because the Move below uses Space.Self, its 40f * Vector3.forward is taken relative to
		// the facing Pitra has after this awaited turn toward Vector3.back.
		yield return MoveManager.Looking(null, "", "Pitra", null, "", null, "", null, "", Vector3.zero, null, null,
			"", null, false, -1, "", "", "", "", "", "", Vector3.zero, Vector3.back, null, false, Space.World, 0f, 0.5f, false);

		MoveManager.Move(0f, null, "", "Pitra", Vector3.zero, null, null, "", null, "", "", "", "", "", -1, "", "", "", "",
			Vector3.zero, "", Vector3.zero, 0f, 40f * Vector3.forward, Space.Self, null, true, false, false, 2f, false, null, Vector3.zero, false, false);

		// Move is not yielded, so this one-second wait is all that keeps the stage running while
		// Pitra walks off; the stage ends without waiting for the walk to finish.
		yield return Waiting(1f);
	}


}
