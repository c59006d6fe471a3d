/*
 * Scripts a stage in which Moses returns to the Pharaoh's palace, delivers his demand, wins a
 * staff-and-snake contest against two wizards and is then sent off to search for a scroll. The
 * Stage overrides supply the starting chunk, a localized title and description, a setup coroutine
 * that spawns Moses, and a staging coroutine that yields through moves, dialog, camera shots and
 * two player-driven segments in sequence. Every step addresses characters by name or nickname
 * through static managers, so later steps depend on the names that earlier spawns register.
 */
using UnityEngine;
using System.Collections;

public class MosesFirstTalkPharaoh : Stage {

	/// <summary>
	/// The chunk name returned here is the same one used later as the scenario for the NearPharaoh
	/// spot and the guards' scenario.
	/// </summary>
	public override string StartChunk { get {return "PharaohPalace";}}

	public override DataLocalized GetTitle
	{
		// DataLocalized takes the Portuguese text first and the English text second, the same
		// order the dialog calls below use.
		get { return new DataLocalized ("Moisés se encontra com o Faraó", "Moses Encounters the Pharaoh"  ); }
	}

	public override DataLocalized GetAbout
	{
		get { 
			return new DataLocalized (
                "Moisés volta ao egito para liberar o povo hebreu para a terra prometida",
                "Moses come back to the egypt to save the hebrew people"); 
		}
	}

	/// <summary>
	/// Spawns Moses, then yields a 0.1 second wait, so this setup coroutine does not finish in the
	/// same frame it starts.
	/// </summary>
	public override IEnumerator Initializing()
	{
		{
			// This places Moses for the stage: at the ToPharaohPalace spot of PharaohHall, 25 units
			// back, facing forward, with the camera following him at once.
			CharacterManager.Spawn(recipe: "Moses", spot: "ToPharaohPalace", spotScenario: "PharaohHall", offset: Vector3.back * 25f, look: Vector3.forward, camFollowInstant: true);
		}

		yield return Waiting (0.1f);
	}

	public override IEnumerator Staging()
	{
		// Like the dialog calls, the narrative takes the Portuguese line and then the English
		// line.
		yield return NarrativeManager.Narrative (
            "Moisés volta pra o Egito para resgatar o povo das mãos do Faraó.",
            "Moses comes back to Egypt to plea freedom of his people", string.Empty, 1f, 5f);

		//MOSES MOVING TO PHARAOH ROOM
		{
			{
				// Among the many positional arguments, only the character name "Moses", a
				// world-space offset of five units forward and the value 2 differ from their empty
				// defaults. The later Moving calls reuse this same argument layout with other
				// targets and offsets.
				yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", default(Vector3), null, null, string.Empty, null,
					string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
					default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, Vector3.forward * 5f, Space.World,
					null, null, false, false, false, 2f, false, string.Empty, null, default(Vector3), false, false);
			}

			// Each Saying call takes the speaker's name, then the Portuguese line, then the
			// English line.
			yield return DialogManager.Saying ("Moses", "Muito tempo se passou...E eu aqui novamente.", "Many years have passed...And here I am again.");

			// Hands control to the player, with the two objective strings as the localized prompt.
			// Because the routine is yielded, the scene continues only after it ends, with Moses
			// meant to reach the NearPharaoh spot in PharaohPalace.
			yield return MoveManager.GameplayMoving(0f, null, "Moses", null, string.Empty, string.Empty, string.Empty, "NearPharaoh", "PharaohPalace", string.Empty, null, default(Vector3), default(Vector3), null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 8f, "Vá para falar com o Faraó", "Move near the pharaoh", true, string.Empty, false);

			{
				// Unlike the first walk, this offset uses Space.Self. The eight units forward are
				// therefore measured along Moses's own facing rather than the world axis.
				yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", default(Vector3), null, null, string.Empty, null,
					string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
					default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, 8 * Vector3.forward, Space.Self,
					null, null, false, false, false, 2f, false, string.Empty, null, default(Vector3), false, false);
			} 

			// When character is close, will force him to look the Pharaoh
			MoveManager.Look (null, "Moses", null, string.Empty, string.Empty, null, null, string.Empty, default(Vector3), null, false, null, "Pharaoh", string.Empty, string.Empty, string.Empty, default(Vector3), default(Vector3), null, false, Space.World, 0.5f, false);
			// CamFollow is not yielded, so the camera switches to the Pharaoh at once. The
			// following two second wait is what gives the half-second look turn time to play
			// before the Pharaoh speaks.
			CameraFollow.CamFollow (false, null, "Pharaoh", null, 0f, false, false, false);

			yield return Waiting (2f);

			yield return DialogManager.Saying ("Pharaoh", "Olá Moisés!", "Moses!");            

			// The array is read in groups of three: speaker, Portuguese line, English line. Here
			// 21 entries make seven lines, and entries 0 to 2 give the Pharaoh's first line. An
			// array whose length is not a multiple of three would leave a group without a speaker
			// or a translation.
			yield return DialogManager.SayingSequence(new string[]
			{
				"Pharaoh",
				"Longo tempo que não te vejo!",
				"Long time no see!",
				"Moses",
				"Venho trazer uma importante mensagem Faraó.",
				"Pharaoh! I come with an important message.",
				"Moses",
				"Faraó, o Eu Sou me enviou a vós!",
				"The Lord have sent me here..",
				"Moses",
				"Para que você deixe o povo livre",
				"To free my people of slavery and let them go",
				"Moses",
				"Para ir a uma terra que emana leite e mel.",
				"to the promised land with good milk and honey!",
				"Pharaoh",
				"Não venha com bobagens Moisés.",
				"Don't say such silly words!",
				"Moses",
				"Irei te mostrar os sinais.",
				"I am going to show you the signs",
			});

			//CHARACTER CAMERA GLANCE
			yield return CameraFollow.CamFollowing (false, null, "Moses", null, string.Empty, string.Empty, default(Vector3), default(Vector3), 1f, false, false, false);

			//STAFF TAKES OVER
			yield return ItemManager.Throwing ("Moses", true, null, string.Empty, string.Empty, null, null, null, "Staff", default(Vector3), 0f, 2f, -1f, 3f, 1f, -1f, false, true, null);

			{
				// This spawns Moses's snake from the staff he owns, in the green variation. Later steps
				// refer to it by its nickname SnakeMoses. Unlike the opening spawn, it has no position or
				// spot; only the item and its owner are set.
				CharacterManager.Spawn(prefab: "Snake", nickname: "SnakeMoses", variation: "green", itemPos: "Staff", itemOwner: "Moses", stickToMoveArea: false);
			}

			// Twelve entries in the same speaker, Portuguese, English grouping give four lines.
			yield return DialogManager.SayingSequence (new string[] {
				"Wizard_0",
				"Faraó! É Mentira!", 
				"Pharaoh! He is a liar!",
				"Wizard_0","Provavelmente ele tem um truque em seu cajado!", 
				"Probably a trick inside his staff!",
				"Moses",
				"Então jogue o seu cajado e verás.",
				"Then throw your staff wizard and you will see the truth.",
				"Wizard_0", "Tolo.. vamos jogar nosso cajado e mostrar essa farsa.",
				"Fool.. Let's throw our staff and catch the lie."
			});

			//CHARACTER CAMERA GLANCE
			yield return CameraFollow.CamFollowing (false, null, "Wizard_0", null, string.Empty, string.Empty, default(Vector3), default(Vector3), 1f, false, false, false);

			//STAFF TAKES OVER
			yield return ItemManager.Throwing ("Wizard_0", true, null, string.Empty, string.Empty, null, null, null, "Staff", default(Vector3), 0f, 2f, -1f, 3f, 1f, -1f, false, true, null);

			{
				// This spawns the first wizard snake from Wizard_0's staff, in the red variation. It
				// shares its nickname with the next spawn, and later steps address the two snakes as
				// SnakeWizard_0 and SnakeWizard_1.
				CharacterManager.Spawn(prefab: "Snake", nickname: "SnakeWizard", variation: "red", itemPos: "Staff", itemOwner: "Wizard_0", stickToMoveArea: false);
			}

			// The second wizard throws with the same settings as the first, but without a camera
			// glance of its own beforehand.
			yield return ItemManager.Throwing ("Wizard_1", true, null, string.Empty, string.Empty, null, null, null, "Staff", default(Vector3), 0f, 2f, -1f, 3f, 1f, -1f, false, true, null);

			{
				// Each spawn comes right after its owner's throw, so this snake is placed on
				// Wizard_1's staff.
				CharacterManager.Spawn(prefab: "Snake", nickname: "SnakeWizard", variation: "red", itemPos: "Staff", itemOwner: "Wizard_1", stickToMoveArea: false);
			}

			// Twenty-one entries make seven lines, five spoken by Moses and two by the Pharaoh.
			yield return DialogManager.SayingSequence (new string[] {
				"Moses",
				"Precisas libertar meu povo hebreu.",
				"Free my people I ask Pharaoh.",
				"Moses",
				"Sendo uma ordem direta de nosso Deus único e salvador.",
				"It is the desire  of the Lord of our people.",
				"Pharaoh",
				"Libertar meus escravos? Nunca!",
				"Free the slaves? Never!",
				"Moses",
				"O Senhor o Deus dos hebreus me enviou a vós dizendo: deixa o meu povo ir.",
				"The Lord, the God of the Hebrews, sent me to you, saying, Let my people go.",
				"Moses",
				"para que me sirva no deserto! porém até agora não me tens ouvido!",
				"to serve me in the wilderness! but you have not heard me so far!",
				"Moses",
				"Assim diz o Senhor! nisto saberás que eu sou o Senhor, com esta vara ferirei o Egito...",
				"Thus saith the Lord! In this you will know that I am the Lord, with this rod I will smite Egypt ...",
				"Pharaoh",
				"De Nada me importa essa tolice!",
				"Nothing on what you are saying matters to me!",
			});

			// The camera and the magnifier both fix on Moses's snake, and they stay on it while
			// the snake goes after each wizard snake in turn.
			CameraFollow.CamFollow (false, null, "SnakeMoses", null, 0f, false, false, false);

			// The magnifier is placed three units below the target and remains shown until
			// MagnifierHide is called after both encounters.
			MagnifierManager.MagnifierShow(10f, "SnakeMoses", string.Empty, null, null, Vector3.down * 3f, -1f);

			// SnakeWizard_0 is passed in the target-character slot and no offset is given, so
			// Moses's snake moves toward that wizard snake rather than by a fixed distance.
			yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "SnakeMoses", default(Vector3), null, null, "SnakeWizard_0", null,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, default(Vector3), Space.World,
				null, null, false, false, false, 0.5f, false, string.Empty, null, default(Vector3), false, false);

			SoundManager.PlayAudio ("Snake", null, 0.5f, -1f);
			// The snake sound plays, and SnakeWizard_0 is passed to SetActiveCharacter with false
			// as soon as Moses's snake arrives. The two second wait that follows keeps the result
			// on screen.
			CharacterManager.SetActiveCharacter (string.Empty, "SnakeWizard_0", string.Empty, null, null, false);

			yield return Waiting (2f);

			// This repeats the same move, sound and SetActiveCharacter call for the second wizard
			// snake, in the same order.
			yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "SnakeMoses", default(Vector3), null, null, "SnakeWizard_1", null,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, default(Vector3), Space.World,
				null, null, false, false, false, 0.5f, false, string.Empty, null, default(Vector3), false, false);

			SoundManager.PlayAudio ("Snake", null, 0.5f, -1f);
			CharacterManager.SetActiveCharacter (string.Empty, "SnakeWizard_1", string.Empty, null, null, false);

			yield return Waiting (2f);

			// The magnifier is closed before the next line, so the wizard's reaction is shown
			// without it.
			MagnifierManager.MagnifierHide (0.3f, true);

			yield return Waiting (2f);

			yield return DialogManager.Saying ("Wizard_0", "Nosso cajado!", "Our staff!");

			// The staff is shown at SnakeMoses before that snake goes through SetActiveCharacter,
			// because the staff is placed at the snake's position. Recovering then returns the
			// staff to Moses.
			ItemManager.ShowItemAt ("Moses", "Staff", default(Vector3), "SnakeMoses");
			CharacterManager.SetActiveCharacter (string.Empty, "SnakeMoses", string.Empty, null, null, false);

			yield return ItemManager.Recovering ("Moses", null, null, string.Empty, null, "Staff", null, default(Vector3), default(Vector3), 1f, false, true);

			{

				// It will sit, but the char position must be set
				{
					// The SitDown gesture starts first, and the position and rotation are then set
					// so the Pharaoh sits facing world forward.
					CharacterManager.GestureStart("Pharaoh", null,string.Empty,string.Empty,null,null,null,"SitDown", false,-1f,-1f,0.0f);

					MoveManager.SetCharacterPosRot (
						"Pharaoh", string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null,
						default(Vector3), default(Vector3), Vector3.forward, 1f, default(Vector3), default(Vector3),
						string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false,
						default(Vector3), 0f, 0f, null, false, false
					);
				}

				yield return DialogManager.Saying ("Pharaoh", "Guardas!", "Guards!");

				{
					// Moses steps three units back and then turns to face world forward, so he is
					// facing the hall when the guards arrive.
					yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", default(Vector3), null, null, string.Empty, null,
						string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
						default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, Vector3.back * 3f, Space.World,
						null, null, false, false, false, 2f, false, string.Empty, null, default(Vector3), false, false);

					yield return MoveManager.Looking (null, string.Empty, "Moses", null, string.Empty, null, string.Empty, null, string.Empty, default(Vector3), null, null, string.Empty, null, false, -1,
						string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), Vector3.forward, null, false, Space.World, 0f, 0.5f, false);
				}

				// The camera switches back to Moses, and the half-second wait lets it settle
				// before the guards' scenario runs.
				CameraFollow.CamFollow (false, null, "Moses", null, 0f, false, false, false);

				yield return Waiting (0.5f);

				// Runs the MovingGuardsNearPharaoh scenario in PharaohPalace. Because it is
				// yielded, the Pharaoh's order to leave waits until that scenario ends.
				yield return ScenarioManager.Executing("PharaohPalace","MovingGuardsNearPharaoh");

				yield return DialogManager.SayingSequence (new string[] {
					"Pharaoh",
					"Saia daqui!",
					"Quit already!",
					"Pharaoh",
					"Vá para o povo hebreu Moisés!",
					"Go to the hebrew people Moses!"
				});

				// Moses leaves the Pharaoh room
				{
					// The twenty unit world-space move backward takes Moses out of the room before
					// he speaks again.
					yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", default(Vector3), null, null, string.Empty, null,
						string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
						default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, Vector3.back*20f, Space.World,
						null, null, false, false, false, 2f, false, string.Empty, null, default(Vector3), false, false);

				}
					
				yield return DialogManager.Saying ("Moses", "Preciso achar o pergaminho da Primeira Praga!", "I need to find the scroll for the first plague!");

				// This changes the camera before the free search: the view no longer turns panoramic
				// when a move ends, and -1 leaves the field of view and the clip planes as they are.
				CameraManager.SetCamSettings (-1f, -1f, false, false, false, null);

				// Starts a player search for the Plague1 item at the MiddleWest spot of
				// HebrewVillage, with zero offsets and a localized objective. The yield holds the
				// stage here until the search routine ends.
				yield return FindItem.GameplayFindItem("Moses", "Plague1", true, true, "MiddleWest","HebrewVillage", Vector3.zero, Vector3.zero, null, 
					"Ache o pergaminho da Primeira Praga na vila dos hebreus.",
					"Find the scroll for the First Plague at Hebrew's Village."

				);  	            

				// This is the last step, so Staging ends once Moses says this line.
				yield return DialogManager.Saying ("Moses", "Estou pronto!", "I am ready!");

			}
		}
	}
}
