/*
 * Defines the Stage in which Moses warns Pharaoh of locusts, finds the Plague8 scroll and then
 * sets off the plague. Initializing places Moses, Miriam and AaraoWithStaff together at FarPharaoh
 * and applies camera settings. Staging then chains yielded steps, namely a walk to NearPharaoh,
 * the dialog, a scenario action, a find-item task, a walk to Aarao and
 * The10Plagues.GameplayPlagues, and each one finishes before the next starts. The stage ends on
 * Aarao's RaiseHand gesture and a Confirm sound.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using IEnumerator = System.Collections.IEnumerator;
using IEnumerable = System.Collections.IEnumerable;
using UnityEngine.UI;

public class Plague8Moses : Stage
{
	public override string StartChunk
	{
		get
		{
			return "PharaohPalace";
		}
	}

	public override DataLocalized GetTitle
	{
		get
		{
			return new DataLocalized ("A Oitava Praga", "The Eighth Plague");
		}
	}

	public override DataLocalized GetAbout
	{
		get
		{
			return new DataLocalized ("Depois da Sétima Praga O faraó não aceita a paz", "After the Seventh Plague Pharaoh yet does not accept peace");
		}
	}

	public override IEnumerator Initializing ()
	{
		// The recipe array and the Vector2 array line up by index, so Moses gets Vector2.zero,
		// Miriam (3, 0) and AaraoWithStaff (-3, -2); both arrays must keep the same length when
		// characters are added.
		CharacterManager.SpawnMultiple 
		(
			"", "", new string[] { "Moses", "Miriam", "AaraoWithStaff" }, "", "", false, null, "", null, "",
			0f, "", null, null, "", "", "", "FarPharaoh", "PharaohPalace", "",
			new Vector3 (), null, new Vector2[] { Vector2.zero, new Vector2 (3f, 0f), new Vector2 (-3f, -2f) }, new Vector3 (), 0f, 0f, false, false, null, Vector3.forward,
			null, new Vector3 (), "", null, "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", true,
			true, true, 1f, false, 0, 1, 0, new Vector3 ());

		CameraManager.SetCamSettings 
		(
			-1f, 
			-1f, 
			false, 
			false, 
			false, 
			null);

		yield return Waiting (0.2f);
	}

	public override IEnumerator Staging ()
	{
		yield return NarrativeManager.Narrative ("Vai ter com Faraó Moisés", "Go talk with Pharaoh Moses!", "", 1f, 5f);

		// The player has to bring Moses to NearPharaoh, and because the call is yielded the dialog
		// waits for him to arrive.
		yield return MoveManager.GameplayMoving 
		(
			0f, null, "Moses", null, "", "", "", "NearPharaoh", "PharaohPalace", "", 
			null, default(Vector3), default(Vector3), null, null, null, "", "", null, "", 
			null, null, 8f,
			"Vá falar com o Faraó", 
			"Go talk with the Pharaoh",
			true,
			"",
			false);

		// Moses turns to face Pharaoh, who is not among the characters spawned in Initializing.
		yield return MoveManager.Looking (null, "", "Moses", null, "", null, "", null, "", default(Vector3), null, null, "Pharaoh", null, false, -1, "", "", "", "", "", "", default(Vector3), default(Vector3), null, false, Space.World, 0f, 0.5f, false);

		yield return DialogManager.SayingSequence 
		(
			"Moses", "Até quando recusarás a humilhar-te perante mim?", "How long will you refuse to humble yourself before me?",
			"Moses", "Deixa o meu povo ir para adorar nosso Deus.", "Let my people go!",
			"Pharaoh", "Não!", "No!",
			"Pharaoh", "Não posso perder tempo com isso!", "I have others problems to deal with it!",
			"Moses", "Se recusar trarei gafanhotos sobre todo o território...", "I will bring locusts into your country tomorrow.");

		// The MovingGuardsNearPharaoh action of PharaohPalace runs between Moses's threat and his
		// final line, and is awaited so that the line follows the guards' move.
		yield return ScenarioManager.Executing ("PharaohPalace", "MovingGuardsNearPharaoh");

		yield return DialogManager.Saying ("Moses", "E comerão o resto que sobrou da saraiva!", "They will devour what little you have left after the hail.");

		yield return Waiting (2f);

		yield return DialogManager.Saying ("Moses", "Preciso achar o pergaminho da Oitava Praga!", "I need to find the scroll for the Eight plague!");

		// The find-item task for Plague8 is searched at RightHall in PharaohPalace with
		// Vector3.back * 15f as one offset, and Staging resumes only once it returns.
		yield return FindItem.GameplayFindItem 
		(
			"Moses", 
			"Plague8", 
			true, 
			true,
			"RightHall",
			"PharaohPalace", 
			Vector3.back * 15f, 
			new Vector3 (), 
			null, 
			"Ache o pergaminho da Oitava Praga na Plantação do Faraó.", 
			"Find the scroll for the Eight Plague at Phraoh's Plantations.");

		yield return DialogManager.Saying ("Moses", "Estou Pronto!", "I am ready!");

		// The target given here is Aarao, not the AaraoWithStaff recipe name used in Initializing.
		yield return MoveManager.GameplayMoving 
		(
			0f, null, "Moses", null, "Aarao", "", "", "", "", "", 
			null, default(Vector3), default(Vector3), null, null, null, "", "", null, "", 
			null, null, 8f,
			"Mova próximo a Aarão", 
			"Move near Aarao", 
			true,
			"",
			false);

		// The plague sequence starts only after Moses has reached Aarao, and the camera moves to
		// Aarao once the sequence returns.
		yield return The10Plagues.GameplayPlagues (7);

		CameraFollow.CamFollow (false, null, "Aarao");

		// RaiseHand on Aarao is started but is not stopped anywhere in this stage.
		CharacterManager.GestureStart ("Aarao", null, "", "", null, null, null, "RaiseHand");

		yield return Waiting (2f);

		// Confirm plays between two Waiting(2f) calls, so the stage ends two waits after the
		// gesture begins.
		SoundManager.PlayAudio ("Confirm", null, 0.5f);

		yield return Waiting (2f);
	}
}
