/*
 * Sets up and plays a short outdoor scene. Initializing spawns Moses, Miriam and Aarao near the
 * "ExitMiddle" point, facing +X, and shows the "Pyramids" region prop. Staging starts the
 * background music and plays a three-speaker dialog. It then starts the "MovingHebrewPeople"
 * action, narrates, stops chunk updating, tilts the camera and closes with a final narration line.
 */
using System.Collections;
using UnityEngine;

public class HebrewsLeavingEgypt : Stage {

	public HebrewsLeavingEgypt() : base() {
	}

	public override string StartChunk { get { return "ExitCityHall"; } }

	/// <summary>
	/// Returning false turns off the scenario's own characters for this stage, so the cast comes
	/// from the SpawnMultiple call in Initializing.
	/// </summary>
	public override bool allowScenarioCharacters {
		get {
			return false;
		}
	}

	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("Começo da Peregrinação", "Start of the Pilgrimage");
		}
	}

	public override DataLocalized GetAbout {
		get {
			return new DataLocalized(
				"Povo hebreu deixa o egito rumo ao oeste a Canaã",
				"Hebrew people leave Egypt towards west to Canaan");
		}
	}

	public override IEnumerator Initializing () {
		// people
		{
			// Names and XZ offsets are matched by index, so both arrays must stay the same length.
			string[] aCharacters = new string[]{
				"Moses", "Miriam", "Aarao",
			};
			Vector2[] offsetsXZ = new Vector2[] {
				new Vector2(0,0),
				new Vector2(0,3),
				new Vector2(0,-3),
			};
			Vector3 aDirection = Vector3.right;

			// The anchor is "ExitMiddle" shifted by Vector3.left * 80, so the group starts 80
			// units toward -X and faces +X. With offsets (0,3) and (0,-3), Miriam and Aarao stand
			// 3 units to either side of Moses along Z.
			CharacterManager.SpawnMultiple(
				string.Empty, string.Empty, aCharacters, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty,
				0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "ExitMiddle",
				Vector3.left * 80f, null, offsetsXZ, new Vector3(), 0f, 0f, false, false, null, aDirection,
				null, Vector3.zero, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true,
				true, true, 1f, false, 0, 1, 0, new Vector3());
		}


		ScenarioManager.SetShowRegionProp("Pyramids", true);

		yield return Waiting(0.2f);
	}

	public override IEnumerator Staging () {

		SoundManager.PlayBackground("Prelude");

		yield return Waiting(0.5f);

		// SayingSequence reads flat triples of speaker, Portuguese line and English line. One
		// missing entry would shift every later triple onto the wrong speaker.
		yield return DialogManager.SayingSequence(new string[] {"Miriam", "Estamos enfim saindo do Egito! Liberdade!", "We are leaving the Egypt! Liberty!",

			"Aarao", "Sim irmã, graças a Deus","Yes sister, thanks our Lord"

		, "Moses", "Vamos meu povo!", "Let's go my people!",

		"Moses", "Nem uma unha ficará no Egito!", "Not even a nail wont stay at Egypt!"});


		yield return Waiting(1);

		// Action is not awaited, so the Waiting(6) that follows is what gives the movement time to
		// play out before the narration starts.
		CharacterManager.Action("action", "MovingHebrewPeople");

		yield return Waiting(6);


		yield return NarrativeManager.NarrativeSequence(new string[] {
			"Exôdo 10:26", "Exodus 10:26",
			"Então Moisés guiando o povo hebreu saíram do Egito.", "So Moses guiding the free people to left the Egypt.",
			"Com rumo a terra prometida através do grande deserto.","Through the Sim Desert to the promised land called Canaan."});

		ChunkController.StopChunkUpdating();

		yield return Waiting(5);

		// Vector3.left * 100 passes Euler angles of (-100, 0, 0) to the camera rotation.
		CameraMovement.RotateWithAngles(euler: Vector3.left * 100);



		yield return Waiting(4);
		yield return NarrativeManager.Narrative("Mas esse não é o final somente o começo de uma grande jornada.", "This is not the end but the begining of the Longest Pilgrimage");


		yield return Waiting(2);

	}

}
