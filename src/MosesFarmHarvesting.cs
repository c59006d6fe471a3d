/*
 * Runs a harvest stage in the JetroYard chunk. Initializing spawns Moses, Zippora and Jetro, shows
 * PlantsToHarvest and hides SmallPlants. Staging then plays dialogue, queues interaction lines and
 * turns Moses. It next waits on a multi-task gameplay step over the PlantsToHarvest objects, then
 * ends with a line from Moses. The task call is given the name of the Harvesting coroutine, which
 * walks Moses to a plant, runs an action bar and hides plant children. Staging relies on the
 * characters and props that Initializing sets up.
 */
using UnityEngine;
using System.Collections;

public class MosesFarmHarvesting : Stage {

	public MosesFarmHarvesting(){}

	public override string StartChunk{
		get{ return "JetroYard"; }
	}
	
	public override DataLocalized GetTitle{
		/// This is the title of the Stage that will appears in main menu of the game in mobile and PC
		get{ return new DataLocalized ("Moisés Colhendo em Midiã",
			"Moses Harvesting");
		}
	}
	
	public override DataLocalized GetAbout{
		/// This is the about text of the Stage that will appears in main menu of the game in mobile and PC
		get{ return new DataLocalized ("Hora de colher os frutos na fazenda de Jetro!",
			"Time to harvest the plants!");
		}
	}
	
	public override IEnumerator Initializing(){
		
		// The name, offset and facing arrays line up by index. Moses is at (0,0) facing left,
		// while Zippora at (-3,2) and Jetro at (-3,-2) both face right. All three are placed using
		// the Middle and JetroYard arguments.
		CharacterManager.SpawnMultiple ("", "", new string[3]{"Moses","Zippora", "Jetro"}, "", "", false, null, "", null, "", 0f, "", null, null, "", "", "", "Middle", "JetroYard", "", Vector3.zero, null, new Vector2[3]{Vector2.zero, new Vector2(-3,2),new Vector2(-3,-2) }, Vector3.zero, 0f, 0f, false, false, null, Vector3.zero, new Vector3[3]{Vector3.left,Vector3.right,Vector3.right}, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 0, Vector3.zero);

		// The grown plants are shown and the SmallPlants prop that the planting stage fills is
		// hidden, so only the harvestable versions appear.
		ScenarioManager.SetPropActive ("JetroYard", "PlantsToHarvest", null, "", "", "", false, null, true, Vector3.zero);
		ScenarioManager.SetPropActive ("JetroYard", "SmallPlants", null, "", "", "", false, null, false, Vector3.zero);
		
		yield return Waiting (0.1f);
	}
	
	public override IEnumerator Staging(){


		// Entries are flat triples of speaker, Portuguese line and English line. Jetro speaks the
		// first pair and Zippora the second, so the array length must stay a multiple of three.
		yield return DialogManager.SayingSequence (new string[]{"Jetro", "Bem as plantas cresceram! Tempo para a parte divertida da plantação!","The Haverting!","Zippora","A Colheita!","The harvesting is ready!"});

		// Not yielded, so the stage goes straight on to the next step.
		InteractionManager.AddInteractionSequence (new string[]{"Zippora", "Colhemos as frutas e vendemos para um viajante!", "We sell the extra food to a traveller",
			"Zippora", "Viajante do Egito, Terras distantes!", "He is from Egypt! Distant Lands!"});


		
		yield return MoveManager.Looking (null, "", "Moses", null, "", null, "", null, "", Vector3.zero, null, null, "", null, false, -1, "", "", "", "", "", "", Vector3.zero, Vector3.right, null, false, Space.World, 0f, 0.5f, false);

		// Blocks until the task step over PlantsToHarvest in JetroYard ends. It passes the 2.0f
		// value, the Plant icon, "Harvesting" (the name of the coroutine below) and the objective
		// text as a Portuguese/English pair.
		yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects ("Moses", null, Vector3.zero, "", "", null, null, null, null, "", "", "", "", "PlantsToHarvest", "JetroYard", null, "", "", "Plantas", "Plants", 2.0f, "Plant", true, true, true, true, null, "Harvesting", null, "", 10, null, "", "", "", "", false, true, true, "Colha todas plantas da fazenda de jetro.", "Harvest all the plants of Jetro's Farm.", false, true);


		
		yield return DialogManager.SayingSequence (new string[]{"Moses",
			"A Colheita está pronta!",
			"The harvesting is ready!"});

	}
	
	/// <summary>
	/// Per-plant routine: Moses moves to PlantsToHarvest offset by 1.5 units along Vector3.left,
	/// faces it and starts TouchGround. After the Plant action bar finishes, the prop's children
	/// are switched off.
	/// </summary>
	IEnumerator Harvesting(){

		yield return MoveManager.Moving (0f, null, false, "", "", "Moses", Vector3.zero, null, null, "", null, "", "", "", "PlantsToHarvest", "JetroYard", "", "", "", "", Vector3.zero, "", "", "", "", -1, Vector3.left*1.5f, 0f, Vector3.zero, Space.World, null, null, false, false, false, 2f, false, "", null, Vector3.zero, false, false);

		yield return MoveManager.Looking (null, "", "Moses", null, "", null, "", null, "", Vector3.zero, null, null, "", null, false, -1, "PlantsToHarvest", "JetroYard", "", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World, 0f, .5f, false);

		CharacterManager.GestureStart ("Moses", null, "", "", null, null, null, "TouchGround", false, -1f, -1f, 0f);

		yield return ActionBarController.GameplayActionBar ("", "Plant", 0, .08f, 0, 1, -1, 200, 200, null, null, "", "", "", false, null, null, new Color (), new Color (), false, 1f, "Plant");

		// false switches children off, the mirror of the Planting routine passing true for
		// SmallPlants.
		ScenarioManager.SetPropChildrenActive ("JetroYard", "PlantsToHarvest", false, -1, "Moses");

		// Ends the TouchGround gesture started before the bar, so the pose does not carry over.
		CharacterManager.GestureStop ("Moses", null, "", "", null, "", null, null, false, "TouchGround");

		yield return Waiting (0.5f);

		
	}
}
