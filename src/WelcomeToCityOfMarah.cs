/*
 * Scripts an arrival scene that uses the MarahCityEntrance chunk as its reference point.
 * Initializing spawns Moses, Aarao, Miriam and Joshua at offsets from that chunk. Staging moves
 * those same nicknames and plays dialogs between the walks. The walks that Staging awaits are
 * guided, with a help text in each language, and the walks it starts without awaiting run while
 * the dialogs play.
 */
using UnityEngine;
using System.Collections;

public class WelcomeToCityOfMarah : Stage {

	public WelcomeToCityOfMarah() {

	}

	/// <summary>
	/// This is the same chunk that every spawn and both MoveThem calls use as their position.
	/// </summary>
	public override string StartChunk {
		get {
			return "MarahCityEntrance";
		}
	}

	public override DataLocalized GetTitle {
		get {
			// Portuguese text comes before English, the same order used in the dialog arrays and
			// the helpbra/helpusa pairs.
			return new DataLocalized("Cidade de Mara", "The City of Marah");
		}
	}

	public override DataLocalized GetAbout {
		get {
			return new DataLocalized("Chegando em um cidade no meu do deserto.", "Arriving in a city is middle of desert.");
		}
    }

	public override IEnumerator Initializing() {

		// The offsets stagger the group behind the chunk position: Moses is 8 left, Aarao 7 left
		// and 3 forward, Miriam 9 left and 3 back, and Joshua 6 left and 6 back. All four face
		// right.
		CharacterManager.Spawn(recipe: "Moses", look: Vector3.right, offset: Vector3.left * 8, chunkPos: "MarahCityEntrance");

		CharacterManager.Spawn(recipe: "Aarao", look: Vector3.right, offset: Vector3.left * 7 + Vector3.forward * 3, chunkPos: "MarahCityEntrance");

		CharacterManager.Spawn(recipe: "Miriam", look: Vector3.right, offset: Vector3.left * 9 + Vector3.back * 3, chunkPos: "MarahCityEntrance");

		CharacterManager.Spawn(recipe: "Joshua", look: Vector3.right, offset: Vector3.left * 6 + Vector3.back * 6, chunkPos: "MarahCityEntrance");

		yield return Waiting(0.2f);

	}

	public override IEnumerator Staging() {

		string[] init_characters = new string[] { "Moses", "Aarao", "Miriam", "Joshua" };

		// Not awaited, so the 3 second wait below starts the dialog while the walk is still
		// running.
		MoveManager.MoveThem(nicknames: init_characters, toChunkPosition: "MarahCityEntrance", offset: Vector3.forward * 15f, randomOffsetRange: 0f);

		yield return Waiting(3f);

		// The array is read in triples of speaker nickname, Portuguese line and English line, so
		// these 15 strings make five lines of dialog.
		yield return DialogManager.SayingSequence(new string[] { "Miriam", "Moisés, estamos caminhando 3 dias" , "Several days already! walking we need to rest!", "Aarao", "Precisamos descansar e repor nossa água", "We need to resupply water and bread", "Moses", "Josué você que é jovem vá na frente", "Joshua you are young, go ahead  for us", "Moses", "Tente achar um lugar e água para podermos acampar", "Try to find some water and a good place for us to rest","Joshua","Sim, senhor!", "Yes Sir!"});

		// Joshua's walk passes the "Middle" and "Wanderer" spots of MarahCitySquare, with a
		// destArea of 8.
		yield return MoveManager.GameplayMoving(nickname: "Joshua", spots: new string[] { "Middle", "Wanderer" }, delay: 0, spotsScenario: "MarahCitySquare", destArea: 8f, helpbra: "Vá encontrar alguém para explicar que lugar é esse", helpusa: "Go find someone to explain where is this place");

		// Joshua ends 4 back and 4 left of Wanderer and stops within 2 units.
		yield return MoveManager.Moving(nickname: "Joshua", toNickname: "Wanderer", offset: Vector3.back * 4 + Vector3.left * 4,stoppingDistance:2f);

		// Wanderer is turned to face Joshua before they speak.
		MoveManager.Look(nickname: "Wanderer",toNickname: "Joshua");

		// Moves the other three leaders 120 right of the chunk position, not awaited, during the
		// dialog that follows.
		MoveManager.MoveThem(nicknames: new string[] { "Moses", "Aarao", "Miriam" }, toChunkPosition: "MarahCityEntrance", offset: Vector3.right * 120);

		yield return DialogManager.SayingSequence(new string[] { "Joshua", "Olá! que lugar é esse? onde posso achar água?", "Hi! What place is this? Where I can get water?", "Wanderer", "Bem vindo a Cidade de Mara!", "Welcome to Marah City!", "Wanderer", "Tem um poço aqui e um lago ao lado", "There is a well here and a lake near", "Joshua", "Obrigado", "Thank you!" });

		// The spots scenario is an empty string here, unlike the "MarahCitySquare" used for the
		// first guided walk.
		yield return MoveManager.GameplayMoving(nickname:"Joshua" , toNickname:"Moses" , delay:0 , spotsScenario:"" , destArea:8f , helpbra:"Volte para contas as novidades para Moisés", helpusa:"Come back to tell the news to Moses");

		// This closing dialog of three triples is the last step of the scene.
		yield return DialogManager.SayingSequence(new string[] { "Joshua", "É a cidade de Mara logo a frente", "It is the marah city ahead" , "Joshua", "tem um lago e bastante água para todos!", "There is a lake and well with plenty of water!", "Moses", "Ótimo! vamos levar nosso povo para lá", "Great! Lets go there to see it"});
	}
}
