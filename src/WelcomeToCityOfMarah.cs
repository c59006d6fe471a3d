using UnityEngine;
using System.Collections;

/// <summary>
/// Story stage at the Marah city entrance: spawns the four leaders, walks them in, then has the
/// player guide Joshua to the wanderer and back to Moses.
/// </summary>
public class WelcomeToCityOfMarah : Stage {

	public WelcomeToCityOfMarah() {

	}

	public override string StartChunk {
		get {
			// Chunk name must match the location passed to every Spawn in Initializing.
			return "MarahCityEntrance";
		}
	}

	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("Cidade de Mara", "The City of Marah");
		}
	}

	public override DataLocalized GetAbout {
		get {
			return new DataLocalized("Chegando em um cidade no meu do deserto.", "Arriving in a city is middle of desert.");
		}
    }

	public override IEnumerator Initializing() {

		// All four face Vector3.right and start at x between -9 and -6, spread along z so they do
		// not overlap.
		CharacterManager.Spawn(name: "Moses", rotation: Vector3.right, position: Vector3.left * 8, location: "MarahCityEntrance");

		CharacterManager.Spawn(name: "Aarao", rotation: Vector3.right, position: Vector3.left * 7 + Vector3.forward * 3, location: "MarahCityEntrance");

		CharacterManager.Spawn(name: "Miriam", rotation: Vector3.right, position: Vector3.left * 9 + Vector3.back * 3, location: "MarahCityEntrance");

		CharacterManager.Spawn(name: "Joshua", rotation: Vector3.right, position: Vector3.left * 6 + Vector3.back * 6, location: "MarahCityEntrance");

		// Short wait before Staging starts, after all four spawns.
		yield return Waiting(0.2f);

	}

	public override IEnumerator Staging() {

		string[] init_characters = new string[] { "Moses", "Aarao", "Miriam", "Joshua" };

		// Not awaited, so the 3 second wait below starts the dialog while the 5 second walk is
		// still running.
		MoveManager.MoveThem(characters: init_characters, destination: MoveManager.MoveToRandDistination(Vector3.forward * 15f, 0f), overTime: 5f);

		yield return Waiting(3f);

		// Flat array of groups of three: speaker, Portuguese line, English line.
		yield return DialogManager.SayingSequence(new string[] { "Miriam", "Moisés, estamos caminhando 3 dias" , "Several days already! walking we need to rest!", "Aarao", "Precisamos descansar e repor nossa água", "We need to resupply water and bread", "Moses", "Josué você que é jovem vá na frente", "Joshua you are young, go ahead  for us", "Moses", "Tente achar um lugar e água para podermos acampar", "Try to find some water and a good place for us to rest","Joshua","Sim, senhor!", "Yes Sir!"});

		yield return MoveManager.GameplayMoving("Joshua", new string[] { "Middle", "Wanderer" }, delayed_start: 0, center: "MarahCitySquare", from_distance: 8f, help_text: "Vá encontrar alguém para explicar que lugar é esse", "Go find someone to explain where is this place");

		// Places Joshua 4 back and 4 left of the wanderer, 2 units of tolerance, so the two can
		// face each other.
		yield return MoveManager.Moving("Joshua", "Wanderer", Vector3.back * 4 + Vector3.left * 4,delta_distance:2f);

		MoveManager.Look("Wanderer","Joshua");

		// Moves the other three leaders to Vector3.right * 120, not awaited, during the dialog
		// that follows.
		MoveManager.MoveThem(characters: new string[] { "Moses", "Aarao", "Miriam" }, destination: Vector3.right * 120, overTime: 5f);

		yield return DialogManager.SayingSequence(new string[] { "Joshua", "Olá! que lugar é esse? onde posso achar água?", "Hi! What place is this? Where I can get water?", "Wanderer", "Bem vindo a Cidade de Mara!", "Welcome to Marah City!", "Wanderer", "Tem um poço aqui e um lago ao lado", "There is a well here and a lake near", "Joshua", "Obrigado", "Thank you!" });

		// Center is an empty string here, unlike the "MarahCitySquare" used for the first guided
		// walk.
		yield return MoveManager.GameplayMoving("Joshua" , "Moses" , delayed_start:0 , center:"" , from_distance:8f , help_text:"Volte para contas as novidades para Moisés", "Come back to tell the news to Moses", dont_wait_inplace:false);

		yield return DialogManager.SayingSequence(new string[] { "Joshua", "É a cidade de Mara logo a frente", "It is the marah city ahead" , "Joshua", "tem um lago e bastante água para todos!", "There is a lake and well with plenty of water!", "Moses", "Ótimo! vamos levar nosso povo para lá", "Great! Lets go there to see it"});
	}
}
