using System.Collections;
using UnityEngine;

public class EgyptiansArrivingAtRedSea : Stage
{
	public override string StartChunk => "RedSeaMiddle";

	public override DataLocalized GetTitle { get { return new DataLocalized("Egípicios chegam ao Mar Vermelho", "Egyptians Arriving At Red Sea"); } }
	public override DataLocalized GetAbout { get { return new DataLocalized("Moisés parte o Mar Vermelho através do poder do senhor", "Moses parts the Red Sea by the power of God"); } }
	public override IEnumerator Initializing ()
	{
		CharacterManager.Spawn (unitName: "Moses", target: Vector3.right, flipX: false, start: "Start", chunk: "RedSeaMiddle", runTo: Vector3.right * 80);
		WeatherManager.FadeSky ("SoftNight");
		WeatherManager.SetLighting (true);
		WeatherManager.SetRain (true);
		SoundManager.PlayBackground ("Ocean");
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowWaterfalls");
		// Lowering the middle water starts after a 0.1-second delay, matching the wait below so
		// Initializing does not finish before it runs.
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowMiddleWaterToGround", 0.1f);
		yield return Waiting (0.1f);
	}

	public override IEnumerator Staging ()
	{
		yield return CameraMovement.CamMovingDir(Vector3.left * 80, 30);
		yield return DialogManager.SayingSequence ("Moses", "Os Egípicios chegarão a qualquer momento", "Egyptians will arrive anytime now", "Moses", "Tenho que ir já!", "I have to run!");
		yield return MoveManager.GameplayMoving(name: "Moses", time: 8, from: "Middle", chunk: "RedSeaMiddle", playerInstruction: "Fuja dos egípicios e atrevesse o Mar Vermelho.", playerInstructionEN: "Escape from egyptians and cross the Red Sea.");
		// The camera is set to follow Moses before the guards spawn and the camera pans left by 60
		// to show them.
		CameraFollow.CamFollow (false, name: "Moses");
		yield return MoveManager.Looking (name: "Moses", target: Vector3.left);
		CharacterManager.SpawnMultiple (unitName: "Guard", start: "Start", chunk: "RedSeaMiddle", lineHeight: 6, lineDistribution: 1, addOrderInLayer: -1, runTo: Vector3.right);
		yield return Waiting (2.0f);
		yield return CameraMovement.CamMovingDir (Vector3.left * 60, 30);
		yield return DialogManager.SayingSequence ("Guard_0", "O que está acontecendo aqui!?", "What is happening here?", "Guard_1", "Eles atravessaram o mar!", "They are crossing the Red Sea", "Guard_2", "Vamos atravessar também e matar todos!", "Lets cross and kill them all!");
		// Time 0 starts the guards at once from "Middle" at velocity 5 while the dialogue has
		// finished.
		MoveManager.MoveThem (time: 0, priority: 0, characters: "Guard", velocity: 5, chunk: "RedSeaMiddle", from: "Middle");
		yield return Waiting (1.0f);
		yield return CameraMovement.CamMovingDir (Vector3.right * 40, 40);

		// The chase runs from "Beach" to "RedSeaSimDesert" for 30 seconds with 10 rockets
		// introduced at 20; "Guard_0" fires and the "Guard" group releases.
		yield return ChaseController.ChaseGameplay("Moses", "Beach", "RedSeaSimDesert", "Middle", "RedSeaMiddle",
			rockets: 10, 
			time: 30, rocketIntro: 20, 
			playerInstruction: "Fuja dos egípicios e atrevesse o Mar Vermelho.",
			playerInstructionEN: "Escape from egyptians and cross the Red Sea.",
			bulletText: "Os Egípicios Alcançaram os hebreus",
			bulletTextEN: "Egyptians got near Moses!",
			characterReleasingBullet: "Guard_0",
			releaserCharacter: "Guard",
			startChunk: "Start",
			startChunkName: "RedSeaMiddle",
			startChunkTime: 10,
			endChunk: "End",
			endChunkName: "RedSeaMiddle",
			endChunkTime: 10);

		// Follow is set again after the chase, before the walk to "RedSeaSimDesert".
		CameraFollow.CamFollow (false, name: "Moses");

		yield return MoveManager.Moving (0, name: "Moses", chunkFrom: "Beach", chunkGoingTo: "RedSeaSimDesert", speed: 2, stopNextTo: false);

		yield return MoveManager.Looking (name: "Moses", target: Vector3.left);
		yield return ClosingTheSea ();
		yield return DialogManager.Saying ("Moses", "Está feito", "It is done");
		// Following stops before the last move so Moses walks 30 units right out of frame.
		CameraFollow.CamStopFollow ();
		MoveManager.Move (0, name: "Moses", target: Vector3.right * 30, speed: 2, stopNextTo: false);
		yield return Waiting (2f);
	}

	IEnumerator ClosingTheSea ()
	{
		CharacterManager.GestureStart ("Moses", gesture: "RaiseHand");
		yield return Waiting (3);

		// The five handlers are passed by method name, so renaming any of the methods below must
		// be matched in these strings; the swipe lasts 10 seconds.
		yield return SwipeController.GameplaySwipe (10, resetSwipeMethod: "ResetClosingRedSea", holdingSwipeMethod: "ShowLighting",
			holdingSwipeMethodTwo: "ShowWaterfallsRight", holdingSwipeMethodThree: "ShowWaterfallsLeft", holdingSwipeMethodFour: "CloseRedSea");

		// The guards are hidden only once the swipe sequence has completed, so they stay visible
		// for every reset and retry.
		CharacterManager.SetActiveCharacter (unitName: "Guard", active: false);
		yield return CameraFollow.CamFollowing (false, name: "Moses");

		// Lightning is switched off before the sky fades to "Sunny" over 3 seconds; rain stops
		// only after a further 3-second wait, so the storm clears in stages.
		WeatherManager.SetLighting (false);
		WeatherManager.FadeSky ("Sunny", 3);
		CharacterManager.GestureStop ("Moses", gesture: "RaiseHand");
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "HideWaterfalls");

		yield return Waiting (3);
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
	/// Declared as IEnumerable, unlike the other swipe handlers, which return IEnumerator.
	/// </summary>
	IEnumerable CloseRedSea ()
	{
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowWaterFromGround", 5);
		yield break;
	}

	IEnumerator ShowLighting ()
	{
		ScenarioManager.ScenarioMethod ("RedSeaMiddle", "ShowLightningAtSea");
		yield break;
	}

	/// <summary>
	/// Swipe reset: puts the guards back at the "Start" point of RedSeaMiddle, sends them on from
	/// "End", hides both water effects and turns lightning back on, so the closing can be swiped
	/// again from a known state.
	/// </summary>
	IEnumerator ResetClosingRedSea ()
	{
		CameraFollow.CamFollow (true, name: "Moses", playLoop: true, setAsCameraFocus:true);
		CameraMovement.CamMoveDir (Vector3.left * 100, 20);
		MoveManager.SetCharacterPosRot (chunk: "RedSeaMiddle", name: "Guard", start: "Start", point: 1);
		MoveManager.MoveThem (time: 0, characters: "Guard", velocity: 5, chunk: "RedSeaMiddle", from: "End");
		ScenarioManager.SetPropActive ("RedSeaMiddle", "WaterEffects/Left", false);
		ScenarioManager.SetPropActive ("RedSeaMiddle", "WaterEffects/Right", false);
		WeatherManager.SetLighting (true);
		yield break;
	}
}
