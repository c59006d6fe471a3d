/*
 * Plays a short scene in the Pharaoh's public room. Initializing places two townspeople and the
 * helper Adara, and Staging shows the lice effect and the townspeople's panic before starting a
 * counted mission. The mission refers to Helping only through the string "Helping", so renaming
 * that method means changing the string too. After the mission ends, Adara closes the stage with
 * one line.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Plague3Lices : Stage {
	public override string StartChunk {
		get { return "PharaohPublicRoom"; }
	}
	public override bool allowScenarioCharacters {
		get { return false; }
	}
	public override DataLocalized GetTitle {
		get { return new DataLocalized ("Piolhos","Lices"); }
	}
	public override DataLocalized GetAbout {
		// The About text is empty in both languages.
		get { return new DataLocalized (string.Empty,string.Empty); }
	}
	public override IEnumerator Initializing () {
		// Both townspeople are placed on the room's "Points" markers; the helper comes in ten
		// units to the right of the entrance.
		CharacterManager.SpawnMultiple (
			recipes: new String[]{"EgyptianMan","EgyptianWoman"},
			spotArray: "Points",
			spotArrayScenario: "PharaohPublicRoom");
		CharacterManager.Spawn (
			prefab: "Adara",
			spot: "Entrance",
			spotScenario: "PharaohPublicRoom",
			offset: Vector3.right * 10f,
			look: Vector3.right);
		yield return Waiting (0.1f);
	}
	public override IEnumerator Staging () {
		EffectManager.SpawnEffect ("Lices", point: Vector3.zero);
		// nicknameThem targets the group nickname "Egyptian", while the dialog lines below address
		// single townspeople as Egyptian_0 and Egyptian_1.
		CharacterManager.GestureStart (nicknameThem: "Egyptian", gesture: "IsProtectingHead");
		yield return DialogManager.Saying ("Egyptian_0", "O que está acontecendo!","I can't believe it... a wave of lices coming!");
		
		yield return MoveManager.Looking (nicknameThem: "Egyptian", toNickname: "", dir: Vector3.right);
		// The array is read in triples of speaker, Portuguese line and English line, so Egyptian_1
		// speaks twice here.
		yield return DialogManager.SayingSequence(new string[]{ "Egyptian_1","Uma infestação que horror!!", "An infestation!!", "Egyptian_1","Aaaaa","Ahhhh" });
		yield return DialogManager.Saying ("Adara","Eu posso ajudar!","I can help!");

		// The counted mission runs Helping at each townsperson and finishes only when all
		// are reached.
		yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects (
			nickname:"Adara",
			charactersWithNickname: "Egyptian",
			labelbra: "Egípicio",
			labelusa: "Egyptian",
			iconId: "Talk",
			oncompletecoroutine: "Helping",
			helpbra: "Avise as pessoas sobre a praga.",
			helpusa: "Warn people about the plague.",
			showCounter: true
		);
		yield return DialogManager.Saying ("Adara","Todos estão organizados","All are organized");
	}
	IEnumerator Helping(){
		// The speaker of the thank-you line below is also chosen by nearness to Adara, with an
		// empty speaker name.
		yield return MoveManager.Looking (nickname:"Adara", toNearest:true);
		yield return DialogManager.Saying ("Adara","Está tendo uma praga de piolhos!","A plague of lices came to egypt!");
		yield return DialogManager.Saying ("Adara", "Vá para os hebreus eles ajudarão a lhe tratar!", "Go to the hebrews they will help you!");
		yield return DialogManager.Saying ("", "Obrigado!", "Thank you!", nearestTo: "Adara");
		// Move is not awaited, so Adara starts walking while the one-second wait runs, and then
		// the mission resumes.
		MoveManager.Move (nickname: "Adara", spot: "Entrance",spotScenario: "PharaohPublicRoom");
		yield return Waiting (1f);
	}

}
