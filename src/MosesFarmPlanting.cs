/*
 * Runs a planting stage in the JetroYard chunk. Initializing spawns the same three characters in
 * the same layout as the harvest stage and shows SmallDirts. Staging plays dialogue, queues
 * interaction lines and turns Moses. It then blocks on a multi-task step over SmallPlants that is
 * given the name of the Planting coroutine, and ends with a line from Moses. Planting walks Moses
 * to the target, runs an action bar and switches SmallPlants children on. This is the state that
 * the harvest stage later hides.
 */
using UnityEngine;
using System.Collections;

public class MosesFarmPlanting : Stage {

	public MosesFarmPlanting(){}

	public override string StartChunk{
		get{ return "JetroYard"; }
	}
	
	public override DataLocalized GetTitle{
		/// This is the title of the Stage that will appears in main menu of the game in mobile and PC
		get{ return new DataLocalized ("Moisés Plantando",
			"Moses Planting");
		}
	}
	
	public override DataLocalized GetAbout{
		/// This is the about text of the Stage that will appears in main menu of the game in mobile and PC
		get{ return new DataLocalized ("Ajude Jetro a plantar no jardim da fazenda",
			"Help Jetro to plant on his garden");
		}
	}
	
	public override IEnumerator Initializing(){
		
		CharacterManager.SpawnMultiple ("", "", new string[3]{"Moses","Zippora", "Jetro"}, "", "", false, null, "", null, "", 0f, "", null, null, "", "", "", "Middle", "JetroYard", "", Vector3.zero, null, new Vector2[3]{Vector2.zero, new Vector2(-3,2),new Vector2(-3,-2) }, Vector3.zero, 0f, 0f, false, false, null, Vector3.zero, new Vector3[3]{Vector3.left,Vector3.right,Vector3.right}, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 0, Vector3.zero);

		// Only the dirt spots are activated here. SmallPlants stays as the scene holds it until
		// Planting switches its children on.
		ScenarioManager.SetPropActive ("JetroYard", "SmallDirts", null, "", "", "", false, null, true, Vector3.zero);
		
		// 0.2 seconds here against 0.1 in the other two stages.
		yield return Waiting (0.2f);
	}
	
	public override IEnumerator Staging(){


		// Nine entries make three speaker/Portuguese/English triples, for Jetro, Zippora and
		// Moses.
		yield return DialogManager.SayingSequence (new string[]{"Jetro", "Preciso de sua ajuda para plantar as mudas dessas novas plantas.","I need your help Moses."
			, "Zippora","É só se aproximar do local e plantar a muda no chão.","Plant these seeds at those spots",
			"Moses","Entendi.","Right."
		});

		// Twelve entries make four triples, two for Zippora and two for Jetro. It is not yielded,
		// so staging continues at once.
		InteractionManager.AddInteractionSequence (new string[]{"Zippora", "Para colhermos no futuro presisamos plantar agora", "For us to harvest in the future we have to plant the good seeds now.",
			"Zippora", "E na vida isso não é diferente!", "Life is no different!",
			"Jetro", "Tanto tempo passou desde que você chegou Moisés.", "Many years you live here with us Moses",
			"Jetro", "Conseguimos melhorar muito a fazenda graças a sua ajuda!", "I am glad with your help all this time."});
		
		yield return MoveManager.Looking (null, "", "Moses", null, "", null, "", null, "", Vector3.zero, null, null, "", null, false, -1, "", "", "", "", "", "", Vector3.zero, Vector3.right, null, false, Space.World, 0f, 0.5f, false);

		// Blocks until the task over SmallPlants in JetroYard ends. "Planting" names the coroutine
		// below, and the last text pair is the on-screen objective.
		yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects ("Moses", null, Vector3.zero, "", "", null, null, null, null, "", "", "", "", "SmallPlants", "JetroYard", null, "", "", "Plantas", "Plants", 2.0f, "Plant", true, true, true, true, null, "Planting", null, "", 10, null, "", "", "", "", false, true, true, "Plante nos locais com terra chegando próximo a eles e apertando a ação da planta","Plant in the dirt by getting near ir and pressing the action button.", false, true);

		yield return DialogManager.Saying ("Moses",
			"A Colheita está pronta!",
			"The planting is done!", "", "", "", "", null, false, null, 0f, 0f, null, "", false, true, "", "", "", "", "", "", "", "");

	}
	
	/// <summary>
	/// Moses moves beside SmallPlants at 1.5 units along Vector3.left and turns to it. While the
	/// TouchGround gesture plays, the Plant action bar runs.
	/// </summary>
	IEnumerator Planting(){

		yield return MoveManager.Moving (0f, null, false, "", "", "Moses", Vector3.zero, null, null, "", null, "", "", "", "SmallPlants", "JetroYard", "", "", "", "", Vector3.zero, "", "", "", "", -1, Vector3.left*1.5f, 0f, Vector3.zero, Space.World, null, null, false, false, false, 2f, false, "", null, Vector3.zero, false, false);
		
		yield return MoveManager.Looking (null, "", "Moses", null, "", null, "", null, "", Vector3.zero, null, null, "", null, false, -1, "SmallPlants", "JetroYard", "", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World, 0f, .5f, false);
		
		CharacterManager.GestureStart ("Moses", null, "", "", null, null, null, "TouchGround", false, -1f, -1f, 0f);
		
		yield return ActionBarController.GameplayActionBar ("", "Plant", 0, .08f, 0, 1, -1, 200, 200, null, null, "", "", "", false, null, null, new Color (), new Color (), false, 1f, "Plant");
		
		// true switches children on, the reverse of the false passed for PlantsToHarvest in the
		// harvest stage.
		ScenarioManager.SetPropChildrenActive ("JetroYard", "SmallPlants", true, -1, "Moses");
		
		// The gesture stops only after the bar and prop change.
		CharacterManager.GestureStop ("Moses", null, "", "", null, "", null, null, false, "TouchGround");
		
		// A half-second pause before the routine returns.
		yield return Waiting (0.5f);

		
	}
}
