/*
 * Plays the non-interactive introduction: a camera flyover of the capital while narration runs,
 * then teardown behind a loading screen. The overrides switch off the world map, the chunk updater
 * and scenario characters for this stage. Initializing shows two narrative regions, places the
 * camera and loads nine chunks up front. Staging starts the camera path, runs the narration
 * alongside it, waits for both to end and then unloads everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowingEgyptCapital : Stage {

	public ShowingEgyptCapital () : base () { }

	public override string StartChunk { get { return "CityMiddle"; } }
	public override bool showWorldMap { get { return false; } }
	public override bool initChunkUpdater { get { return false; } }
	public override bool allowScenarioCharacters { get { return false; } }

	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("Introdução", "Introduction");
		}
	}

	public override DataLocalized GetAbout {
		get {
			return new DataLocalized(
				"A capital do Egito", "Capital of Egypt"
				);
		}
	}

	//Initializing stage ------------------------------------------------------------------------------------------
	public override IEnumerator Initializing () {

		// Set narrative regions
		ScenarioManager.SetShowRegionProp("Waters", true);
		ScenarioManager.SetShowRegionProp("Pyramids", true);

		// Uses the ShowEgypt spot parent in CityMiddle, the same spot parent and chunk that
		// MovePath uses in Staging.
		CameraMovement.SetPosRot("", "", true, "ShowEgypt", "CityMiddle", 0, Vector3.zero, Vector3.zero);

		// Load other scenes local assets
		string[] chunks = new string[]{ "CityMiddle",
		"PharaohHall", "ExitHall", "YardHall",
		"MarketHall", "HousesRiverSide", "HousesDesertSide",
		"EntranceHall", "NiloRiverEntrance"};

		// Everything the flyover passes is loaded here, since Staging stops chunk updating before
		// the path starts; UnloadAllScenarios releases it all at the end.
		ScenarioManager.LoadScenarios(chunks);

		yield return Waiting(0.1f);

    }

	//Staging ------------------------------------------------------------------------------------------
	public override IEnumerator Staging () {
		CameraManager.SetCamSettings(fov: 60f);
		ChunkController.StopChunkUpdating();

		// start animation
		CameraMovement.MovePath(spotParent: "ShowEgypt", chunk: "CityMiddle", useSpotForRot: true, cameraRotationSpeed: 10, cameraSpeed: 40);

		// MovePath is not yielded, so the camera has already been moving for two seconds when the
		// first narrative line appears.
		yield return Waiting(2f);

		// Show narrative
		yield return NarrativeManager.NarrativeSequence(
			new string[] {
				"Egito passava por uma época de muitas riquezas.","It was a time of wealth for Egypt.",
				"Época de muitos barcos, monumentos e grandes cidades.", "Time of many ships, monuments and big cities.",
				"O lucro se multiplicava com o trabalho dos escravos.", "The profit was multiplied by the work of their slaves.",
				"Com muito comércio e fartura entre os habitantes livres.", "With lot of markets its habitants lived with comfort.",
				"O Faraó tinha o poder supremo sobre todos", "But the Pharaoh had supreme power over all people of Egypt",
				"Sua ambição crescia a cada dia...", "His ambition rised each day...",
				"Mas existe uma profecia do escolhido", "But there is one prophecy about the choosen one",
				"Que libertará os escravos a terra prometida", "That will free the slaves to the promised land",
			}
		);

		// Narration may finish before the camera path does; this keeps the stage open until the
		// path ends.
		yield return CameraMovement.WaitingCameraMove();

		yield return LoadingManager.ShowingLoading(1f);

		// Runs only after the yielded ShowingLoading call has completed.
		ScenarioManager.UnloadAllScenarios();
	}



}
