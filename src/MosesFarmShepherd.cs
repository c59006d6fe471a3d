/*
 * Runs a herding stage in the JetroSheepherd chunk. Initializing spawns Moses, Jetro and Zippora
 * around MiddleInside and applies camera settings. Staging shows a narration, queues two hints and
 * plays dialogue. It then spawns sheep at four named points and blocks on a multi-task step over
 * those same points, which is given the name of the Shepherd coroutine. Afterwards the player must
 * walk Moses back to Jetro, the camera follows Jetro, and both thank Moses. Shepherd raises Moses'
 * hand, plays sounds and sends the nearby sheep toward the Middle point.
 */
using UnityEngine;
using System.Collections;

public class MosesFarmShepherd : Stage {

	public MosesFarmShepherd(){}

	public override string StartChunk{
		get{ return "JetroSheepherd"; }
	}

	public override DataLocalized GetTitle{
		/// This is the title of the Stage that will appears in main menu of the game in mobile and PC
		get{ return new DataLocalized ("Moisés Pastor",
			"Moses Shepherd");
		}
	}

	public override DataLocalized GetAbout{
		/// This is the about text of the Stage that will appears in main menu of the game in mobile and PC
		get{ return new DataLocalized ("Tempo de pastorar em midiã na fazenda de Jetro!",
			"Time to shepherd in Midian near Jetro's Farm");
		}
	}

	public override IEnumerator Initializing(){

		// Offsets and facings pair by index with the name array. Moses is at (3,0) facing left,
		// while Jetro at (-3,-3) and Zippora at (-3,1) face right.
		CharacterManager.SpawnMultiple ("", "", new string[3]{"Moses","Jetro","Zippora"}, "", "", false, null, "", null, "", 0f, "", null, null, "", "", "", "MiddleInside", "JetroSheepherd", "", Vector3.zero, null, new Vector2[3]{new Vector2(3,0),new Vector2(-3,-3),new Vector2(-3,1) }, Vector3.zero, 0f, 0f, false, false, null, Vector3.zero, new Vector3[3]{Vector3.left,Vector3.right,Vector3.right}, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 0, Vector3.zero);

		CameraManager.SetCamSettings (-1f, -1f, false, false, false, null);

		yield return Waiting (0.1f);
	}

	public override IEnumerator Staging(){

		// Narration shows the Portuguese text then the English, with 1f and 5f as the last two
		// arguments.
		yield return NarrativeManager.Narrative ("Depois de muitos anos Moisés virou pastor em Midiã",
			"After several years Moses works as shepherd in Midian", "", 1f, 5f);

		// Single hints are queued without yielding, one for Zippora and one for Jetro.
		InteractionManager.AddInteraction ("Zippora", "Procure grupos de ovelhas e traga elas para cá",
		               "Search for sheeps and bring them here Moses");

		InteractionManager.AddInteraction ("Jetro", "Chegue perto das ovelhas e aperte o botão de ovelhas no canto direito",
		               "Get near of sheeps and press action to guide them near Zippora");


		// Two speaker/Portuguese/English triples, for Jetro then Zippora.
		yield return DialogManager.SayingSequence (new string[]{"Jetro", "As ovelhas estão espalhadas pelo cerco", "The sheeps are resting around"
		                  ,"Zippora", "Moisés poderia recolher elas","Moses, could you bring them to us?"});

		// The sheep spawn at MiddleRight, MiddleLeft, UpLeft and DownRight. The 4 near the end
		// matches that count, and the same four names go to the task below, so both lists must
		// change together.
		CharacterManager.SpawnMultiple ("Sheep", "", null, "Sheep", "", true, null, "", null, "", 0f, "", null, new string[4]{"MiddleRight","MiddleLeft","UpLeft","DownRight"}, "JetroSheepherd", "", "", "", "", "", Vector3.zero, null, null, Vector3.zero, 5f, 0f, false, true, null, Vector3.zero, null, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 4, -1, Vector3.zero);

		// Each of the four points is a task target, checked against the 4.0f value. The "Shepherd"
		// string names the coroutine at the end of this class.
		yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects ("Moses", null, Vector3.zero, "", "", null, new string[4]{"MiddleRight","MiddleLeft","UpLeft","DownRight"}, null, null, "", "JetroSheepherd", "", "", "", "", null, "", "", "Ovelhas", "Shepherds", 4.0f, "Sheep", true, true, true, true, null, "Shepherd", null, "", 10, null, "", "", "", "", false, true, true, "Ache grupos de ovelhas e guie elas de volta para o cerco.","Find groups of sheeps and guide them back to the siege.", false, true);

		yield return DialogManager.Saying ("Moses","Pronto! Só voltar para Jetro e Zípora","Finished! Just go back to Jetro and Zippora", "", "", "", "", null, false, null, 0f, 0f, null, "", false, true, "", "", "", "", "", "", "", "");

		// Blocks while the player moves Moses to Jetro, with the objective text given as a
		// Portuguese/English pair.
		yield return MoveManager.GameplayMoving (0, null, "Moses", null, "Jetro", "","","","","",null,Vector3.zero,Vector3.zero,null,null,null,"","",null,"",null,null,8,"Volte para junto a Jetro e Zípora","Comeback near Jetro and Zippora", true,"",true);

		yield return DialogManager.Saying ("Moses","Todas ovelhas estão juntas!","All sheeps are here!", "", "", "", "", null, false, null, 0f, 0f, null, "", false, true, "", "", "", "", "", "", "", "");

		// The camera is switched to Jetro before the closing thanks, which each address Moses.
		CameraFollow.CamFollow (false, null, "Jetro", null, 0f, false, false, false);

		yield return Waiting (1f);

		yield return DialogManager.SayingTo ("Jetro","","Moses","Obrigado Moisés!","Thanks Moses!", false, null, null, true);
		yield return DialogManager.SayingTo ("Zippora","","Moses","Obrigado Querido!","Thanks You!", false, null, null, true);

	}

	/// <summary>
	/// Plays the confirm and sheep sounds and starts the RaiseHand gesture. After Moses' line,
	/// MoveThem is called without yielding, so the 1-second waits overlap the sheep moving toward
	/// Middle in JetroSheepherd.
	/// </summary>
	IEnumerator Shepherd(){
		SoundManager.PlayAudio ("Confirm", null, 0.5f, -1f);
		CharacterManager.GestureStart ("Moses", null, "", "", null, null, null, "RaiseHand", false, -1f, -1f, 0f);

		SoundManager.PlayAudio ("Sheep", null, 0.5f, -1f);

		yield return DialogManager.Saying ("Moses", "Vamos! Vamos!", "Go Sheps!", "", "", "", "", null, false, null, 0f, 0f, null, "", false, true, "", "", "", "", "", "", "", "");


		MoveManager.MoveThem (0, "", "Moses", 10, null, "", null, Vector3.zero, null, Vector3.zero, null, null, "", "Middle", "JetroSheepherd", "", "", "", -1, "", "", "", "", Vector3.zero, "", Vector3.zero, Space.World, 5, false, true, 4f, false, true, null, Vector3.zero, false);

		yield return Waiting (1f);

		// The gesture ends only after the first wait. The second wait holds the routine open while
		// the movement continues.
		CharacterManager.GestureStop ("Moses", null, "", "", null, "", null, null, false, "RaiseHand");

		yield return Waiting (1f);
	}
}
