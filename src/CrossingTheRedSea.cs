/*
 * Scripts a playable Red Sea crossing scene as a Stage subclass, with every line given in
 * Portuguese first and English second. Initializing fills the "RedSeaMiddle" area with Miriam, a
 * Hebrew group and animal herds, then sets the sound, sky, rain, water and camera. Staging plays
 * the scene: a camera pan, opening dialogue and narration, a gameplay task where Miriam must reach
 * and talk to members of the "HebrewsCrossingRedSea" group, a walk to the beach and a closing
 * exchange. Dialoguing is the per-person conversation that the task runs by name. The methods
 * share no fields and coordinate only through string ids such as "Miriam",
 * "HebrewsCrossingRedSea", "Beach" and "RedSeaMiddle", so those strings must match across the
 * calls.
 */
using System.Collections;
using UnityEngine;

public class CrossingTheRedSea : Stage
{
    /// <summary>
    /// The same "RedSeaMiddle" string is passed to every spawn and scenario call in Initializing,
    /// so changing it here means changing it there too.
    /// </summary>
    public override string StartChunk => "RedSeaMiddle";

    public override bool allowScenarioCharacters => false;

    public CrossingTheRedSea()
    {
    }

    /// <summary>
    /// DataLocalized takes the Portuguese text first and the English second, the same pairing every
    /// dialog and narrative call in this class uses.
    /// </summary>
    public override DataLocalized GetTitle =>
        new DataLocalized("A Travessia ao Mar Vermelho", "Crossing The Red Sea");

    public override DataLocalized GetAbout =>
        new DataLocalized("Moisés parte o Mar Vermelho através do poder do senhor", "Moses parts the Red Sea by the power of God");

    /// <summary>
    /// Builds the scene before play: the spawns come first, then the sound, weather, scenario and
    /// camera settings, and a short wait closes the coroutine.
    /// </summary>
    public override IEnumerator Initializing()
    {
        /* Start Global Settings */

        CharacterManager.Spawn(null, string.Empty, "Miriam", string.Empty, string.Empty, string.Empty, string.Empty, null,
            string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), null, string.Empty, "Start", "RedSeaMiddle", string.Empty, string.Empty, string.Empty,
            default(Vector3), string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false,
            default(Vector3), default(Vector2), 0f, 0f, 0f, null, Vector3.right,
            false, true, true, 1f, true, default(Vector3), string.Empty, null, string.Empty, true,
            Vector3.right * 60f, 1f, false, false);

        // Spawns the Hebrew men and women with the group id "HebrewsCrossingRedSea", offset by
        // Vector3.left * 3; that id is what Staging later repositions and hands to the talk task.
        CharacterManager.SpawnMultiple(string.Empty, string.Empty, null, string.Empty, string.Empty, false, null, string.Empty,
            new string[] { "HebrewMan", "HebrewWoman" },
            string.Empty, 0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty,
            "Start", "RedSeaMiddle", string.Empty, Vector3.left * 3f, null, null,
            default(Vector3), 6f, 0f, false, false, null, Vector3.right, null, default(Vector3),
            string.Empty, null, "HebrewsCrossingRedSea",
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 6, 1, -1, default(Vector3));

        // The sheep, donkey and horse herds use the same call shape with no group id, and their
        // offsets of 5, 10 and zero to the left keep the herds apart.
        CharacterManager.SpawnMultiple(string.Empty, "Sheep", null, string.Empty, string.Empty, false, null, string.Empty,
            null,
            string.Empty, 0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty,
            "Start", "RedSeaMiddle", string.Empty, Vector3.left * 5f, null, null,
            default(Vector3), 6f, 0f, false, false, null, Vector3.right, null, default(Vector3),
            string.Empty, null, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 3, 1, -1, default(Vector3));

        CharacterManager.SpawnMultiple(string.Empty, "Donkey", null, string.Empty, string.Empty, false, null, string.Empty,
            null,
            string.Empty, 0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty,
            "Start", "RedSeaMiddle", string.Empty, Vector3.left * 10f, null, null,
            default(Vector3), 6f, 0f, false, false, null, Vector3.right, null, default(Vector3),
            string.Empty, null, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 2, 1, -1, default(Vector3));

        CharacterManager.SpawnMultiple(string.Empty, "Horse", null, string.Empty, string.Empty, false, null, string.Empty,
            null,
            string.Empty, 0f, string.Empty, null, null, string.Empty, string.Empty, string.Empty,
            "Start", "RedSeaMiddle", string.Empty, default(Vector3), null, null,
            default(Vector3), 6f, 0f, false, false, null, Vector3.right, null, default(Vector3),
            string.Empty, null, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 2, 1, -1, default(Vector3));

        /* End Global Settings */

        SoundManager.PlayBackground(id: "Ocean"); 

        // The night sky and lighting are set together on one line, and rain is switched on next to
        // give the storm the narration describes.
        WeatherManager.FadeSky(skyId: "SoftNight"); WeatherManager.SetLighting(enable: true, rays: false); 

        WeatherManager.SetRain(on: true);

        // Both scenario methods target the "RedSeaMiddle" area; only ShowMiddleWaterToGround
        // receives an argument, 0.1f.
        ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowWaterfalls", null);
        ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowMiddleWaterToGround", 0.1f);

        // Sets the camera for the intro. The call in Staging differs by passing true as its fifth
        // argument.
        CameraManager.SetCamSettings(-1f, -1f, false, false, false, false);
        
        // A 0.1 second wait ends the coroutine, giving the spawns and scenario changes a moment
        // before Staging begins.
        yield return Waiting(0.1f);
    }

    /// <summary>
    /// Runs the whole playable sequence. Each yield return blocks until its step ends, while calls
    /// made without yield return start and let the script continue at once.
    /// </summary>
    public override IEnumerator Staging()
    {
        // Pans the camera by Vector3.left * 60 at speed 15 and waits for the pan to finish before
        // Miriam moves.
        yield return (CameraMovement.CamMovingDir(Vector3.left * 60, 15f));

        // Moves Miriam to "Middle" without yield return, so the dialogue below starts while the
        // move is still under way.
        MoveManager.MoveThem(0f, string.Empty, string.Empty, 5f, null, "Miriam", null, default(Vector3), null, default(Vector3),
            null, null, string.Empty, "Middle", "RedSeaMiddle", string.Empty, string.Empty, string.Empty, -1,
            string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, default(Vector3),
            Space.World, 0f, false, false, 1f, false, false, null, default(Vector3), false);

        // Arguments come in triples of speaker, Portuguese line and English line; adding a line
        // needs all three values in that order.
        yield return DialogManager.SayingSequence(
            "Miriam", "É um milagre!", "It is a miracle!",
            "Miriam", "Senhor é poderoso!", "God is powerful",
            "Miriam", "Não tenham medo!", "Do not be afraid"
        );

        // Narration takes pairs of Portuguese and English text, with no speaker.
        yield return NarrativeManager.NarrativeSequence(
            "O povo atravessava O Mar com a tempestade e paredes de água ao seu lado", "People would cross the Red Sea under heavy storm and water walls",
            "Mas algumas pessoas estavam com medo!", "But some of them were afraid to walk through it",
            "Ajude elas a atravessar o caminho", "Help them to cross the Red Sea"
            );

        yield return DialogManager.Saying("Miriam", "Ninguém ficará para trás!!", "No one will be left behind!");

        // Places the donkeys, sheep and horses at "Beach" in "RedSeaSimDesert" right away, so they
        // do not walk with Miriam during the task.
        MoveManager.SetCharacterPosRot(string.Empty, string.Empty, null, string.Empty, string.Empty,
            new string[] { "Donkey", "Sheep", "Horse" }, null, string.Empty, string.Empty, null,
            default(Vector3), default(Vector3), default(Vector3), 1f, default(Vector3), default(Vector3),
            string.Empty, "Beach", "RedSeaSimDesert", string.Empty, string.Empty, string.Empty, false,
            default(Vector3), 10f, 0f, null, false, true);

        // Repositions the Hebrew group around "Start" in "RedSeaMiddle", using the group id set by
        // the spawn in Initializing.
        MoveManager.SetCharacterPosRot(string.Empty, string.Empty, null, "HebrewsCrossingRedSea", string.Empty,
            null, null, string.Empty, string.Empty, null,
            Vector3.right * 8f, default(Vector3), default(Vector3), 1f, default(Vector3), default(Vector3),
            string.Empty, "Start", "RedSeaMiddle", string.Empty, string.Empty, string.Empty, false,
            Vector3.right * 5f, 4f, 2f, null, false, true);

        ChunkController.SetChunkSettings(150f, 0f);

        ScenarioManager.SetScenarioSettings(false);

        // Blocks until Miriam has finished the talk task with the "HebrewsCrossingRedSea" group.
        // Each interaction runs the coroutine named by the "Dialoguing" string, and the Portuguese
        // and English objective text is shown while the task lasts.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects("Miriam", null, default(Vector3),
            string.Empty, string.Empty, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null,
            string.Empty, "HebrewsCrossingRedSea", string.Empty, string.Empty, 4f,
            "Talk", true, true, true, true, null, "Dialoguing", null, string.Empty, 10f, null,
            string.Empty, string.Empty, string.Empty, string.Empty, false, true, true,
            "Ache pessoas no caminho e converse com elas para atravessar o Mar!", "Find people on the way and talk to them to cross the Sea!",
            false, true);

        // Pauses two seconds after the task ends so the last conversation can settle before Miriam
        // declares everyone safe.
        yield return Waiting(2);

        yield return DialogManager.Saying("Miriam", "Todos estão salvos!", "All people saved");

        CameraManager.SetCamSettings(-1f, -1f, false, false, true);

        // Unlike the earlier Move call, this one is yielded, so the closing dialogue waits until
        // the player has moved Miriam to the "Beach" of "RedSeaSimDesert".
        yield return MoveManager.GameplayMoving(0f, null, "Miriam", null, string.Empty, string.Empty, string.Empty,
            "Beach", "RedSeaSimDesert", string.Empty, null, default(Vector3), default(Vector3), null, null, null,
            string.Empty, string.Empty, null, string.Empty, null, null, 8f,
            "Mova para o a praia do deserto de Sim", "Move to the Desert Sim Beach",
            true, string.Empty, false);

        yield return Waiting(2);

        // Turns a character toward Miriam before she speaks, with 0.5f passed as the final float.
        MoveManager.Look(null, string.Empty, null, string.Empty, string.Empty, null, null, "HebrewCrossing",
            default(Vector3), null, false, null, "Miriam", string.Empty, string.Empty, string.Empty,
            default(Vector3), default(Vector3), null, false, Space.World, 0.5f, false);

        // The exchange ends on Miriam noticing the Egyptians, and the look that follows passes
        // Vector3.left, the side the camera panned toward at the start.
        yield return DialogManager.SayingSequence(
            "Miriam", "Todos estão aqui e bem?", "Is everyone here and ok?",
            "Hebrew", "Sim, estamos ótimos! Conseguimos atravessar! Incrível!", "Yes, we are good!",
            "Miriam", "Ah ótimo!", "Great!",
            "Miriam", "Ué cadê Moisés!?", "Where is Moses!",
            "Miriam", "Os Egípicios!", "The Egyptians!"
            );

        yield return MoveManager.Looking(null, string.Empty, "Miriam", null, string.Empty, null, string.Empty, null,
            string.Empty, default(Vector3), null, null, string.Empty, null, false, -1,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), Vector3.left, null, false, Space.World, 0f, 0.5f, false);
    }

    /// <summary>
    /// No direct caller in this class runs this method. Its name appears only as the "Dialoguing"
    /// string passed to the talk task in Staging, so renaming one means renaming the other.
    /// </summary>
    private IEnumerator Dialoguing()
    {
        // Turns the approached character toward Miriam and waits for the turn to finish before
        // anyone speaks.
        yield return MoveManager.Looking(null, "Miriam", string.Empty, null, string.Empty, null, string.Empty, null,
            string.Empty, default(Vector3), null, null, "Miriam", null, false, -1,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), default(Vector3), null, false, Space.World, 0f, 0.5f, true);

        // The speaker slot is left empty and "Miriam" is passed as the last argument, so the line
        // comes from the person being talked to rather than from Miriam.
        yield return DialogManager.Saying(string.Empty, "Estou com medo!", "I am afraid!", string.Empty, string.Empty,
            string.Empty, string.Empty, null, false, null, 0f, 0f, null, "Miriam");

        yield return DialogManager.Saying("Miriam", "Tenha Fé!", "Have Faith");

        // The confirm sound falls between Miriam's reply and the thanks, marking the moment the
        // person is persuaded.
        SoundManager.PlayAudio(id: "Confirm");

        yield return DialogManager.Saying(string.Empty, "Obrigado Miriam!", "Thank you Miriam!", string.Empty, string.Empty,
            string.Empty, string.Empty, null, false, null, 0f, 0f, null, "Miriam");

        // Sends the character toward "Beach" in "RedSeaSimDesert" without yield return, so this
        // coroutine ends right away and the task can move to the next person while this one is
        // still walking.
        MoveManager.Move(0f, null, "Miriam", string.Empty, default(Vector3), null, null, string.Empty, null,
            "Beach", "RedSeaSimDesert", string.Empty, string.Empty, string.Empty, -1,
            string.Empty, string.Empty, string.Empty, string.Empty, default(Vector3), string.Empty, default(Vector3),
            6f, default(Vector3), Space.World, null, true, true, false, 2f, false, null, default(Vector3), false, false);

        /* Ends Dialoging */
    }
}
