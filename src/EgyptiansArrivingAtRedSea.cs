/*
 * Scripts one stage as coroutines, with Portuguese and English text paired in each call.
 * Initializing sets up Moses, a night sky, lightning, rain, ocean sound and the parted water in
 * RedSeaMiddle. Staging then runs camera pans, guard dialogue, a player-driven move and a chase,
 * and finishes with ClosingTheSea. ClosingTheSea hands control to a swipe gameplay, passing the
 * other private coroutines by their method names as strings, so renaming one of them without also
 * changing its string breaks that link.
 */
using System.Collections;
using UnityEngine;

public class EgyptiansArrivingAtRedSea : Stage
{
	public override string StartChunk => "RedSeaMiddle";

	/// <summary>
	/// Both localized texts are given Portuguese first and English second, the same order used by
	/// every dialogue and help text below.
	/// </summary>
	public override DataLocalized GetTitle { get { return new DataLocalized("Egípicios chegam ao Mar Vermelho", "Egyptians Arriving At Red Sea"); } }
	public override DataLocalized GetAbout { get { return new DataLocalized("Moisés parte o Mar Vermelho através do poder do senhor", "Moses parts the Red Sea by the power of God"); } }
	public override IEnumerator Initializing ()
	{
		// Moses starts facing right and is only turned left later in Staging, after his first
		// gameplay move.
		CharacterManager.Spawn (recipe: "Moses", look: Vector3.right, spot: "Start", spotScenario: "RedSeaMiddle");
		WeatherManager.FadeSky ("SoftNight");
		WeatherManager.SetLighting (true);
		WeatherManager.SetRain (true);
		SoundManager.PlayBackground ("Ocean");
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowWaterfalls");
		// The 0.1f passed here is the same length as the wait that ends Initializing.
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowMiddleWaterToGround", 0.1f);
		yield return Waiting (0.1f);
	}

	public override IEnumerator Staging ()
	{
		yield return CameraMovement.CamMovingDir(Vector3.left * 80, 30);
		// SayingSequence takes repeating triples of speaker, Portuguese line and English line, so
		// this call holds two lines, both spoken by Moses.
		yield return DialogManager.SayingSequence ("Moses", "Os Egípicios chegarão a qualquer momento", "Egyptians will arrive anytime now", "Moses", "Tenho que ir já!", "I have to run!");
		yield return MoveManager.GameplayMoving(nickname: "Moses", spot: "Middle", spotScenario: "RedSeaMiddle", helpbra: "Fuja dos egípicios e atrevesse o Mar Vermelho.", helpusa: "Escape from egyptians and cross the Red Sea.");
		CameraFollow.CamFollow (false, nickname: "Moses");
		yield return MoveManager.Looking (nickname: "Moses", dir: Vector3.left);
		// One guard is spawned per "Start" point, each shifted by a random offset of up to 6. The
		// dialogue below speaks as Guard_0 to Guard_2, so it relies on the spawned guards carrying
		// those nicknames.
		CharacterManager.SpawnMultiple (recipe: "Guard", spotArray: "Start", spotArrayScenario: "RedSeaMiddle", randomOffsetRangeMax: 6, spawnPerPoint: 1);
		yield return Waiting (2.0f);
		yield return CameraMovement.CamMovingDir (Vector3.left * 60, 30);
		yield return DialogManager.SayingSequence ("Guard_0", "O que está acontecendo aqui!?", "What is happening here?", "Guard_1", "Eles atravessaram o mar!", "They are crossing the Red Sea", "Guard_2", "Vamos atravessar também e matar todos!", "Lets cross and kill them all!");
		// Delay 0 starts the guards at once toward "Middle" once the dialogue has finished.
		MoveManager.MoveThem (delay: 0, nickname: "Guard", spotScenario: "RedSeaMiddle", spot: "Middle");
		yield return Waiting (1.0f);
		yield return CameraMovement.CamMovingDir (Vector3.right * 40, 40);

		// The chase runs from "Middle" to "Beach" in "RedSeaSimDesert"; "Guard_0" is the chaser
		// to escape, and on a retry the "Guard" group starts again from "Start" toward "End".
		yield return ChaseController.ChaseGameplay("Moses", "Beach", "RedSeaSimDesert", "Middle", "RedSeaMiddle",
			helpbra: "Fuja dos egípicios e atrevesse o Mar Vermelho.",
			helpusa: "Escape from egyptians and cross the Red Sea.",
			losebra: "Os Egípicios Alcançaram os hebreus",
			loseusa: "Egyptians got near Moses!",
			chaserNickname: "Guard_0",
			chasersNickname: "Guard",
			spotChaserStart: "Start",
			spotScenarioChaserStart: "RedSeaMiddle",
			randomOffsetRangeMaxChaserStart: 10,
			spotChaserEnd: "End",
			spotScenarioChaserEnd: "RedSeaMiddle",
			randomOffsetRangeMaxChaserEnd: 10);

		CameraFollow.CamFollow (false, nickname: "Moses");

		// With delay 0, Moses is sent straight to "Beach" in RedSeaSimDesert, the same target spot
		// the chase used.
		yield return MoveManager.Moving (0, nickname: "Moses", spot: "Beach", spotScenario: "RedSeaSimDesert");

		yield return MoveManager.Looking (nickname: "Moses", dir: Vector3.left);
		// The whole sea-closing sequence, including the swipe and the narrative, finishes before
		// Moses says "It is done".
		yield return ClosingTheSea ();
		yield return DialogManager.Saying ("Moses", "Está feito", "It is done");
		CameraFollow.CamStopFollow ();
		// This move is not awaited, so the 2 second wait that follows is all the time he walks
		// before Staging returns.
		MoveManager.Move (0, nickname: "Moses", dir: Vector3.right * 30);
		yield return Waiting (2f);
	}

	IEnumerator ClosingTheSea ()
	{
		// The raised hand is held through the whole swipe and is only released after the guards
		// are hidden.
		CharacterManager.GestureStart ("Moses", gesture: "RaiseHand");
		yield return Waiting (3);

		// The handlers are set at the 10, 20, 30 and 40 percent progress marks, so lightning, then
		// the right water effects, then the left, then the closing water play in that order.
		// ResetClosingRedSea is passed as the restart handler.
		yield return SwipeController.GameplaySwipe (10, onrestartcoroutine: "ResetClosingRedSea", onprogress10percentcoroutine: "ShowLighting",
			onprogress20percentcoroutine: "ShowWaterfallsRight", onprogress30percentcoroutine: "ShowWaterfallsLeft", onprogress40percentcoroutine: "CloseRedSea");

		// The guards are hidden only once the swipe has returned, so they stay visible through
		// every retry.
		CharacterManager.SetActiveCharacter (nicknames: "Guard", on: false);
		yield return CameraFollow.CamFollowing (false, nickname: "Moses");

		WeatherManager.SetLighting (false);
		WeatherManager.FadeSky ("Sunny", 3);
		CharacterManager.GestureStop ("Moses", gesture: "RaiseHand");
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "HideWaterfalls");

		yield return Waiting (3);
		// Rain stops after the 3 second wait, which is as long as the sky fade to "Sunny" that
		// starts before it.
		WeatherManager.SetRain (false);

		yield return NarrativeManager.NarrativeSequence ("E assim o povo partiu para O Deserto De Sim", "Then the people start their pilgrimage to the Sim Desert",
			"O deserto se mostrará um desafio ainda maior do que o Egito","The Sim Desert will turn out to be harsh and deadly");
	}

	IEnumerator ShowWaterfallsLeft ()
	{
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowWaterEffectsLeft");
		yield break;
	}

	IEnumerator ShowWaterfallsRight ()
	{
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowWaterEffectsRight");
		yield break;
	}

	/// <summary>
	/// Declared as IEnumerator, like the other swipe handlers.
	/// </summary>
	IEnumerator CloseRedSea ()
	{
		// The 5f argument is passed to ShowWaterFromGround, the counterpart of the
		// ShowMiddleWaterToGround call made during Initializing.
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowWaterFromGround", 5f);
		yield break;
	}

	IEnumerator ShowLighting ()
	{
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowLightningAtSea");
		yield break;
	}

	/// <summary>
	/// Swipe reset: puts the guards back at the "Start" points of RedSeaMiddle, sends them on to
	/// "End", hides both water effects and turns lightning back on, so the closing can be swiped
	/// again from a known state.
	/// </summary>
	IEnumerator ResetClosingRedSea ()
	{
		CameraFollow.CamFollow (true, nickname: "Moses");
		CameraMovement.CamMoveDir (Vector3.left * 100, 20);
		// The guards are placed back on the "Start" points before MoveThem, so each retry starts
		// their walk to "End" from the same positions.
		MoveManager.SetCharacterPosRot (spotArrayScenario: "RedSeaMiddle", nicknameThem: "Guard", spotArray: "Start");
		MoveManager.MoveThem (delay: 0, nickname: "Guard", spotScenario: "RedSeaMiddle", spot: "End");
		ScenarioManager.SetPropActive ("RedSeaMiddle", "WaterEffects/Left", on: false);
		ScenarioManager.SetPropActive ("RedSeaMiddle", "WaterEffects/Right", on: false);
		WeatherManager.SetLighting (true);
		yield break;
	}
}
