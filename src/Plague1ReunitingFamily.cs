using UnityEngine;
using System.Collections;

/// <summary>
/// Scripted chapter: Initializing places Moses, Miriam and Aarao and sets the camera, then Staging
/// runs dialogue, guided walks and the river turning to blood, strictly in order since every step
/// is yielded.
/// </summary>
public class Plague1ReunitingFamily : Stage
{
    // Inform where the story is starting in the world if Child class is a chunk provider.
    public override string StartChunk { get { return "PharaohHall"; } }

    // Inform if the story start at first person or third person mode, if child class is a more dynamic scenario, choose depending by the composition of the each story chunk.
    public override CamViewMode startCamViewMode { get { return CamViewMode.ThirdPerson; } }

    // Inform the storie title that appears in the menu.
    public override DataLocalized GetTitle { get { return new DataLocalized("Primeira Praga", "The First Plague"); } }

    // Inform a short resume of what the player will do in the storie.
    public override DataLocalized GetAbout { get { return new DataLocalized(
        "Deus se demonstra seu poder com a Primeira Praga do Egito", 
        "God demonstrate your power for the first time to egyptians"); } }

    // OPTIONAL: Called before the staging to define who characters will appear in the story how is going to the be the scenario background.
    public override IEnumerator Initializing()
    {
        // Spawn the characters of the story and set up the camera.
        CharacterManager.Spawn(null, string.Empty, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default, null, string.Empty, "MiddleWest", "HebrewVillage", string.Empty, string.Empty, string.Empty, default,
            string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            default, default, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            default, string.Empty, null, string.Empty, true, default, 1f, false, false);

        // Miriam and Aarao share the "Beach" spot in "HebrewBeach"; the two Vector2 entries pair
        // with the names by index, so Miriam stays at the spot and Aarao is placed 5 units along
        // -x.
        CharacterManager.SpawnMultiple(string.Empty, string.Empty, new string[] { "Miriam", "AaraoWithStaff" }, string.Empty, string.Empty, false, null, string.Empty, null,
            string.Empty, 0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "HebrewBeach", string.Empty,
            new Vector3(0f, 30f, 0f), null, new Vector2[] { new Vector2(0f, 0f), new Vector2(-5f, 0f) }, default, 0f, 0f, false, false,
            null, Vector3.forward, null, default, string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 0, 1, -1, default);

        // Runs after both spawns so the camera settings apply with the characters already placed.
        CameraManager.SetCamSettings(-1f, -1f, false, false, false);
        // Gives the spawns half a second to settle before Staging begins.
        yield return Waiting(0.5f);
    }

    // MANDATORY: Called after the initialization and what the player gonna feature.
    public override IEnumerator Staging()
    {
        yield return DialogManager.Saying("Moses", "Preciso ir falar com meus irmãos hebreus.", "I need to talk with the hebrews");

        // Yielded, so the chapter waits here until the player walks Moses within 8 units of the
        // target; the chunk list limits where that walk can trigger this part.
        yield return MoveManager.GameplayMoving(
            0f, null, "Moses", null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            new string[] { "HebrewVillage", "Beach", "HebrewBeach" } /* chunks available to walk for trigger this story part */,
            default, Vector3.forward * 30f,
            null, null, null, string.Empty, string.Empty, null, string.Empty, null, null,
            8f, "Vá para seus irmãos hebreus Miriam e Aarão", "Go to your hebrew simblings Miriam and Aarao", // This parameter is the message that will show up in the UI of the player.
            true);
        
        // Make the character look at another character.
        MoveManager.Look(null, "Moses", null, string.Empty, string.Empty, null, null, string.Empty, default, null, false, null, "Miriam");

        // Entries come in threes: speaker, Portuguese line, English line; adding a line needs all
        // three or every later entry shifts.
        yield return DialogManager.SayingSequence(new string[]{
                "Miriam", "Moisés! você voltou!", "Moses! You are back!",
                "Aarao", "Bem vindo de volta irmão!", "Welcome brother!",
                "Aarao", "Queria poder te oferecer mais que esse pão duro e essa água suja.", "I wanted to offer more than this old bread and dirty water.",
                "Moses", "Irmãos obrigado pela acolhida, mas venho com boas notícias.", "Thank you brother, things are going to change.",
                "Moses", "Nosso Deus veio nos libertar dessa prisão dos egípicios.", "Our lord have listened to our praise.",
                "Moses", "Venham para rio, lhe mostrarei uma coisa.", "Come to the river with me, I will show Lord's power.",
            });

        // move character again.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, string.Empty, string.Empty, string.Empty, "Beach", "HebrewBeach", string.Empty, null, default, default,
            null, null, null, string.Empty, string.Empty, null, string.Empty, null, null,
            8f, "Mova próximo a beira do rio Nilo da vila dos hebreus", "Move near beach of river", true);

        // Offsets pair with the names by index: Miriam ends 3 units along +x, Moses on the spot
        // and Aarao 3 units along +z.
        yield return MoveManager.MovingThem(
            0f, string.Empty, string.Empty, string.Empty, 5f,
            null, 
            new string[] { "Miriam", "Moses", "Aarao" },
            null, null, default, default,
            new Vector3[] { new Vector3(3f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 3f) },
            null, null, string.Empty, "Beach", "HebrewBeach", string.Empty, string.Empty, string.Empty, -1, string.Empty,
            string.Empty, string.Empty, string.Empty, default, string.Empty, default, null, Space.World, 0f, false, false, false, 1f, false,
            5f, null, default, null, false);

        // Look back.
        MoveManager.Look(null, "Moses", null, string.Empty, string.Empty, null, null, string.Empty, new Vector3(0f, 0f, 0f), null, false, null, string.Empty, string.Empty, string.Empty, string.Empty, default, new Vector3(0f, 0f, -1f));

        // Write the dialog box on screen.
        yield return DialogManager.Saying("Moses", 
            "Assim diz o Senhor: Nisto saberás que Eu sou o Senhor!", 
            "Thus saith the LORD By this shall ye know that I am the Lord.");

        // Play the plague sequence.
        yield return The10Plagues.GameplayPlagues(0);

        // Spoken after the plague sequence has finished, because that sequence is yielded.
        yield return DialogManager.Saying("Moses", 
            "Ferirei com esse cajado ás aguas e elas se transformarão em sangue!",
            "I will strike the water with my staff and it will be changed to blood as our Lord said");

        // Move the character a little back.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", default, null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, default, string.Empty, string.Empty, string.Empty, string.Empty,
            -1, default, 0f, 3f * Vector3.back, Space.World, null, null, false, false, false, 2f, false, string.Empty, null, default, false, false);

        // Character gesture
        CharacterManager.GestureStart("Moses", null, string.Empty, string.Empty, null, null, null, "TouchGround", false, -1f, -1f, 0f);
        // One second lets the TouchGround gesture start before the sound and the river change.
        yield return Waiting(1f);
        SoundManager.PlayAudio("Confirm");
        SoundManager.PlayBackground("DarkTheme");
        // The prop calls below address "HebrewBeach", so they wait until that chunk is loaded.
        yield return ScenarioManager.WaitingToLoad("HebrewBeach");

        // Turning the river to blood
        ScenarioManager.SetPropActive("HebrewBeach", "RedRiver", null, string.Empty, string.Empty, string.Empty, false, null, true, default);
        // RedRiver grows to 80 times unit scale over 30 seconds, but only 6 seconds are waited, so
        // the growth is still running when the fish appear.
        ScenarioManager.ScaleProp("HebrewBeach", "RedRiver", 80 * Vector3.one, 30f);
        yield return Waiting(6f);
                
        // Finish character action
        CharacterManager.GestureStop("Moses", null, string.Empty, string.Empty, null, string.Empty, null, null, false, "TouchGround");

        // Fishes death.        
        ScenarioManager.SetPropActive("HebrewBeach", "Fishes", null, string.Empty, string.Empty, string.Empty, false, null, true, default);
        // The Fishes group rises 0.5 units over 2 seconds.
        ScenarioManager.MoveProp("HebrewBeach", "Fishes", Vector3.up * 0.5f, 2f, "linear");
        // The 2.1 second value is just past the 2 second rise above, so the children drift 30
        // units along -x and 0.5 up only after the group has lifted.
        ScenarioManager.MovePropChildren("HebrewBeach", "Fishes", (Vector3.left * 30) + (Vector3.up * 0.5f), 0f, 1f, "linear", 2.1f);

        // Yielded, so the closing wait starts only after the player has gone through all four
        // lines.
        yield return DialogManager.SayingSequence(new string[]{ 
                "Miriam", "Os peixes estão morrendo...", "Fishes are dying...",
                "Aarao", "Está cheirando mal também.", "It smell very bad too.",
                "Aarao", "Os egípcio não terão como beber água do rio.", "The egyptians wont be able to drink this water.",
                "Miriam", "Acredito que o faraó voltará atrás com isso", "I believe pharaoh will give up on his hardned heart after seeing this.",
            });

        // Wait before the next story part.
        yield return Waiting(2f);
    }
}
