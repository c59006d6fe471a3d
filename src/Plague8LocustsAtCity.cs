/*
 * Defines a Stage that fills the market with grasshoppers and plays it out as coroutines.
 * Initializing spawns HebrewSlave holding Funda, random townspeople and four grasshopper effects,
 * and starts the Grasshoppers sound. Staging then runs the narration and dialog, waits on a task
 * over those same four effect spots, and ends with the townspeople's thanks. Defeating is a
 * further coroutine; the only reference to its name in this class is the "Defeating" string passed
 * to that task call.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using IEnumerator = System.Collections.IEnumerator;
using IEnumerable = System.Collections.IEnumerable;
using UnityEngine.UI;

public class Plague8LocustsAtCity : Stage
{

	public override string StartChunk
	{
		get
		{
			return "MarketHall";
		}
	}

	public override DataLocalized GetTitle
	{
		get
		{
			// Every localized text in this stage gives Portuguese first and English second,
			// including narration, dialog lines and task instructions.
			return new DataLocalized ("Insetos na Cidade", "Locusts in the village");
		}
	}

	public override DataLocalized GetAbout
	{
		get
		{
			return new DataLocalized ("Gafanhotos e insetos destroem e atormentam todos na cidade.", "Locusts terroize citiziens");
		}
	}

	public override bool allowScenarioCharacters
	{
		get
		{
			return false;
		}
	}

	public override IEnumerator Initializing ()
	{
		// The Spawn call below is the only user of offset and look; the townspeople call writes
		// Vector3.back * 10f inline instead of reusing offset.
		Vector3 
			offset = (Vector3.back * 10f),
			look = Vector3.left;

		// The one HebrewSlave character is placed at NearWell in MarketHall, the same chunk that
		// StartChunk returns.
		CharacterManager.Spawn
		(
			null, "", "HebrewSlave", "", "", "", "", null, "", null,
			"Funda", "", null, null, null, null, null, null, "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", new Vector3 (), null, "", "NearWell", "MarketHall", "", "", "",
			new Vector3 (), "", "", "", -1, false, "", "", "", "",
			false, offset, new Vector2 (), 0f, 0f, 0f, null, look, false, true,
			true, 1f, true, new Vector3 (), "", null, "", true, new Vector3 (), 1f,
			false, false);

		// The townspeople are drawn at random from the EgyptianMan and EgyptianWoman recipes and
		// placed at NearWell in MarketHall, the same point as the boy.
		CharacterManager.SpawnMultiple 
		(
			"", "", null, "", "", false, new string[]{"EgyptianMan", "EgyptianWoman"}, "", null, "",
			0f, "", null, null, "", "", "", "NearWell", "MarketHall", "",
			Vector3.back * 10f, null, null, Vector3.back * 2f, 6f, 3f, false, true, null, new Vector3 (),
			null, new Vector3 (), "", null, "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", true,
			true, true, 1f, false, 4, 1, -1, new Vector3 ());

		// The Grasshoppers sound started here is stopped only in Staging, after the task coroutine
		// returns, so the two names must match.
		SoundManager.PlayAudio("Grasshoppers", null, 0.5f, -1f);

		// Each of the four effects takes one index across the offset, point and chunk arrays:
		// index 0 pairs Vector2.left * 12f, which is (-12, 0), with Well in MarketHall, and index
		// 3 pairs (10, 0) with Middle in CityMiddle. The task in Staging is given the same three
		// arrays, so any change here has to be made there too.
		EffectManager.SpawnMultiple
		(
			"Grasshopper",
			new Vector3(), 
			Vector3.up * 1f,
			null,
			new Vector2[]
			{ 
				Vector2.left * 12f,
				Vector2.right * 12f,
				Vector2.left * 10f,
				Vector2.right * 10f
			},
			null,
			"",
			"", 
			new string[]{"Well", "Well", "Middle", "Middle"},
			new string[]{"MarketHall", "MarketHall", "CityMiddle", "CityMiddle"}, 
			"", 
			"", 
			-1, 
			null,
			"",
			0
		);

		// TouchGround starts on characters selected by Egyptian, and a GestureStop for TouchGround
		// comes near the end of Staging.
		CharacterManager.GestureStart("", null, "Egyptian", "", null, null, null, "TouchGround", false, -1f, -1f, 0f);

		yield return Waiting (0.2f);
	}

	public override IEnumerator Staging ()
	{
		yield return NarrativeManager.Narrative ("Insetos invadiram as cidades e aterrorizaram os habitantes", "Inects took over the city and terrorize its habitants.", "", 1f, 5f);

		// SayingSequence takes speaker, Portuguese and English triples, so these nine strings make
		// three lines spoken in order.
		yield return DialogManager.SayingSequence(
			"Egyptian_1", "Esses insetos estão em todo lugar!", "These insects are everywhere!",
			"Hebrew", "Meu pai me deu essa funda...", "My father gave this slinger",
			"Hebrew", "Acho que pode ser bem útil agora!", "I think it is very useful now!");

		// Funda gets StartSpinning before the task and StopSpinning only after the Waiting(2f)
		// that follows it, so the spin lasts through the whole task.
		ItemManager.SendItem ("Hebrew", null, "Funda", "StartSpinning");

		yield return Waiting (1f);

		// Yielding holds Staging until the task returns. The point, chunk and offset arrays must
		// stay in step with the EffectManager call in Initializing, and because "Grasshopper" and
		// "Defeating" are passed as plain strings, renaming that effect or the Defeating method
		// means changing these strings as well.
		yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects 
		(
			"Hebrew", null, new Vector3(), "", "", null,
			new string[]{"Well", "Well", "Middle", "Middle"},
			new string[]{"MarketHall", "MarketHall", "CityMiddle", "CityMiddle"},
			new Vector2[]
			{ 
				Vector2.left * 12f,
				Vector2.right * 12f,
				Vector2.left * 10f,
				Vector2.right * 10f
			},
			"", "", "", "", "", "", null, "", "",
			"Focus", "Focus", 6f, "Grasshopper", true, true, true, true, null, "Defeating", null, "",
			10f, null, "", "", "", "", false, true, true, 
			"Ache os focos de insetos e mate todos com sua raquete.", 
			"Find focus of insects and kill them with yout racket.",
			false, true);

		SoundManager.StopAudio ("Grasshoppers");

		yield return Waiting (2f);

		ItemManager.SendItem ("Hebrew", null, "Funda", "StopSpinning");

		// Hebrew turns to Vector3.back before asking whether everyone is safe; the call is
		// yielded, so the question waits for the turn.
		yield return MoveManager.Looking (null, "", "Hebrew", null, "", null, "", null, "", default(Vector3), null, null, "", null, false, -1, "", "", "", "", "", "", default(Vector3), Vector3.back, null, false, Space.World, 0f, 0.5f, false);

		yield return DialogManager.Saying("Hebrew", "Todos estão bem?", "Everyone is safe?");

		CharacterManager.GestureStop("", null, "", "", null, "Hebrew", null, null, false, "TouchGround");

		// The Egyptian characters turn toward Hebrew without being awaited, so the closing dialog
		// starts while they are still turning.
		MoveManager.Look (null, "", null, "Egyptian", "", null, null, "", new Vector3 (), null, false, null, "Hebrew", "", "", "", new Vector3 (), new Vector3 (), null, false, Space.World, 0.5f, false);

		yield return DialogManager.SayingSequence(
			"Egyptian_1", "Obrigado hebreu!", "Thank you!",
			"Egyptian_0", "Quase que eles acabam com a feira da cidade!", "Almost it destroy the city!");
	}

	/// <summary>
	/// Moves Hebrew to the Grasshopper effect, then has Hebrew look around and ends in a shooting
	/// game on Grasshopper targets. The camera, effect and SpawnGrasshoppers calls are not awaited,
	/// while every other step is yielded and finishes before the next begins.
	/// </summary>
	IEnumerator Defeating()
	{
		yield return MoveManager.Moving
		(
			0f, null, false, "", "", "Hebrew", new Vector3 (), null, null, "",
			null, "", "", "", "", "", "", "", "", "",
			new Vector3 (), "", "Grasshopper", "", "", -1, new Vector3 (), 0f, new Vector3 (), Space.World,
			null, null, false, false, false, 1f, false, "", null, new Vector3 (),
			false, false);

		CameraFollow.CamFollow (false, null, "Hebrew");
		EffectManager.SetActiveEffect ("", "Grasshopper", "", null, null, "Hebrew");
		yield return DialogManager.Saying ("Hebrew", "Cadê?", "Where?!");

		// These two yielded calls run one after the other, turning Hebrew to the left and then to
		// the right.
		yield return MoveManager.Looking (null, "", "Hebrew", null, "", null, "", null, "", default(Vector3), null, null, "", null, false, -1, "", "", "", "", "", "", default(Vector3), Vector3.left, null, false, Space.World, 0f, 0.5f, false);
		yield return MoveManager.Looking (null, "", "Hebrew", null, "", null, "", null, "", default(Vector3), null, null, "", null, false, -1, "", "", "", "", "", "", default(Vector3), Vector3.right, null, false, Space.World, 0f, 0.5f, false);

		CharacterManager.Action ("action", "SpawnGrasshoppers");

		yield return ShootTargetController.GameplayShootTarget
		(
			"Insetos", 
			"Insects", 
			null, 
			20,
			"Grasshopper",
			"Atire nos insetos tocando na tela!",
			"Shoot at grasshoppers touching the screen!",
			"Hebrew", 
			null, 
			true, 
			null, 
			true);
	}
}
