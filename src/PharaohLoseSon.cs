/*
 * Stages a palace scene in which Pharaoh gives in after the tenth plague. Initializing spawns two
 * groups of three at "PharaohPalace": the Hebrew group at "FarPharaoh" facing forward and the
 * Egyptians at "NearPharaoh" facing back. It then waits for a "Pharaoh" character to exist, moves
 * him to "NearPharaoh" and gives him a "CarriedBody" item. That item is sent with a
 * "SpawnDeadBody" request naming the "EgyptianMan" prefab. Staging narrates, has the camera follow
 * and zoom on Pharaoh, slows him and walks him to Moses. After his dialog it sends him off 30
 * units along +Z.
 */
using System.Collections;
using UnityEngine;

public class PharaohLoseSon : Stage {

	public PharaohLoseSon() : base() {
	}

	public override string StartChunk { get { return "PharaohPalace"; } }


	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("Faraó Liberta o Povo", "Pharaoh freed the people");
		}
	}

	public override DataLocalized GetAbout {
		get {
			return new DataLocalized(
				"O filho do Moisés morre and finalmente seu coração é amulecido",
				"Pharaoh son dies and finally his heart is softed");
		}
	}

	public override IEnumerator Initializing () {

		// people
		{
			string[] aCharacters = new string[]{
				"Moses", "Miriam", "AaraoWithStaff",
			};
			Vector2[] offsetsXZ = new Vector2[] {
				new Vector2(0,0),
				new Vector2(3,0),
				new Vector2(-3,-2),
			};
			Vector3 look = Vector3.forward;

			// Each group's offsets are taken from its own anchor point. For example, Miriam's
			// (3,0) puts her 3 units along +X from "FarPharaoh".
			CharacterManager.SpawnMultiple(
				string.Empty, string.Empty, aCharacters, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty,
				0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty, "FarPharaoh", "PharaohPalace", string.Empty,
				new Vector3(), null, offsetsXZ, new Vector3(), 0f, 0f, false, false, null, look,
				null, Vector3.zero, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true,
				true, true, 1f, false, 0, 1, 0, new Vector3());

			// egyptians
			aCharacters = new string[]{
				"EgyptianMan", "EgyptianWoman", "Guard",
			};
			offsetsXZ = new Vector2[] {
				new Vector2(4,0),
				new Vector2(-5,0),
				new Vector2(-6,-4),
			};
			look = Vector3.back;

			// The Egyptian group differs from the first call in its anchor "NearPharaoh", in
			// facing Vector3.back and in passing -1 instead of 0 as the third-from-last int.
			CharacterManager.SpawnMultiple(
				string.Empty, string.Empty, aCharacters, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty,
				0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty, "NearPharaoh", "PharaohPalace", string.Empty,
				new Vector3(), null, offsetsXZ, new Vector3(), 0f, 0f, false, false, null, look,
				null, Vector3.zero, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true,
				true, true, 1f, false, 0, 1, -1, new Vector3());

			// Pharaoh is not spawned by this stage. The coroutine blocks until a character with
			// that nickname exists, because the positioning and item calls below address him by
			// name.
			yield return CharacterManager.WaitingCharacterExists("Pharaoh");
			{
				string nickname = "Pharaoh";
				look = Vector3.back;

				MoveManager.SetCharacterPosRot(
					nickname, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null,
					new Vector3(), new Vector3(), Vector3.zero, 1f, new Vector3(), look, string.Empty, "NearPharaoh", "PharaohPalace", string.Empty,
					string.Empty, string.Empty, false, new Vector3(), 0f, 0f, null, false, false);
			}
			// The item has to be added to Pharaoh first, since SendItem then refers to that same
			// "CarriedBody" item on him.
			ItemManager.AddItem("Pharaoh", null, "CarriedBody");
			ItemManager.SendItem("Pharaoh", null, "CarriedBody", "SpawnDeadBody", "prefab", "EgyptianMan");

		}
		yield return Waiting(0.1f);
	}

	public override IEnumerator Staging () {
		SoundManager.PlayBackground("DarkTheme");

		yield return NarrativeManager.Narrative(
			"Com a décima praga o Faraó teve seu coração amolecido.",
			"With the tenth plague pharaoh gave up.");

		// The follow target is set again further down, after the zoom and the speed change.
		CameraFollow.CamFollow(false, null, "Pharaoh");

		yield return Waiting(1f);

		yield return CameraZoom.ZoomingTo(1, 0.5f);

		// A slow speed makes Pharaoh walk heavily while carrying the body.
		MoveManager.SetCharacterAttributes("Pharaoh", null, speedModifier: 0.3f);

		// ZoomTo is not awaited, so the zoom runs while Pharaoh is walking.
		CameraZoom.ZoomTo(0, 8);

		CameraFollow.CamFollow(false, null, "Pharaoh");

		// Moving is awaited, so the dialog starts only after the walk finishes. The call names
		// Moses as the target and passes an offset of Vector3.forward * 2, that is (0, 0, 2).
		yield return MoveManager.Moving(
			0f, null, false, string.Empty, string.Empty, "Pharaoh", new Vector3(), null, null, "Moses",
			null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.forward * 2, 0f, Vector3.zero, Space.World,
			null, null, false, false, false, 2f, false, string.Empty, null, Vector3.zero,
			false, false);

		yield return DialogManager.SayingSequence(new string[] {"Pharaoh", "Meu filho, está morto...", "My son...is dead...",

			"Pharaoh", "Vá! Leve os escravos com você!", "Go! Take the hebrews with you!",

			"Pharaoh", "Os escravos estão livre, não irei mais incomodar os hebreus!", "The slaves are free, I won't bother anyone anymore!"});

		// Move is not awaited. The closing Waiting(6) keeps the stage running while Pharaoh heads
		// 30 units along world +Z.
		MoveManager.Move(
			0f, null, string.Empty, "Pharaoh", new Vector3(), null, null, string.Empty, null, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(),
			string.Empty, new Vector3(), 0f, Vector3.forward * 30, Space.World, null, false, false, false, 2f,
			false, null, Vector3.zero, false, false);

		yield return Waiting(6);

	}

}
