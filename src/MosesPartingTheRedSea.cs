/*
 * Builds the Red Sea crossing scene. Initializing spawns Moses and several groups of animals and
 * Israelites, all at "Beach" in chunk "RedSeaEgypt" with the same Vector3.left * 20 vector. It
 * then sets a night sky, lighting, rain and ocean sound at once. Staging is a fixed chain of
 * steps: narration, a wait, dialog, a camera sweep, and a player-driven climb to "MountTop". Next
 * come scenario loading, scripted moves for Moses, a camera path, the parting action, farewell
 * lines and a final call into RedSeaMiddle. Apart from the camera path and the last scenario call,
 * every step is yielded and runs in order.
 */
using System.Collections;
using UnityEngine;
public class MosesPartingTheRedSea : Stage
{
    /// <summary>
    /// The stage starts in RedSeaMiddle, although all actors are spawned in RedSeaEgypt.
    /// </summary>
    public override string StartChunk => "RedSeaMiddle";
    public override DataLocalized GetTitle => new DataLocalized("Moisés partindo o Mar Vermelho", "Moses Parting The Red Sea");
    /// <summary>
    /// The about text is empty in both languages.
    /// </summary>
    public override DataLocalized GetAbout => new DataLocalized(string.Empty, string.Empty);
    public override IEnumerator Initializing()
    {
        //People
        CharacterManager.Spawn(null, string.Empty, "Moses", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
            string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), null, string.Empty, "Beach", "RedSeaEgypt", string.Empty, string.Empty, string.Empty,
            default(Vector3), string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
            Vector3.left * 20, default(Vector2), 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true,
            default(Vector3), string.Empty, null, string.Empty, true, default(Vector3), 1f, false, false);
        // In the sheep, horse, donkey and HebrewSlave calls the name goes in the second argument.
        // In the HebrewMan, HebrewBoy and HebrewWoman calls it goes in the eighth argument, with
        // the second left empty. Besides the name, the integer after the false near the end is the
        // only value that differs between these group calls.
        CharacterManager.SpawnMultiple(string.Empty, "Sheep", null, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 4, 1, -1, default(Vector3));
        // This call is the same as the sheep call except for the name and that integer, which is 2
        // here instead of 4.
        CharacterManager.SpawnMultiple(string.Empty, "Horse", null, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 2, 1, -1, default(Vector3));
        CharacterManager.SpawnMultiple(string.Empty, "Donkey", null, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 2, 1, -1, default(Vector3));
        // Israelites
        CharacterManager.SpawnMultiple(string.Empty, string.Empty, null, string.Empty, string.Empty, false, null, "HebrewMan", null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 3, 1, -1, default(Vector3));
        // The integer here is 2, compared with 3 for HebrewMan and HebrewWoman.
        CharacterManager.SpawnMultiple(string.Empty, "HebrewSlave", null, string.Empty, string.Empty, false, null, string.Empty, null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 2, 1, -1, default(Vector3));
        CharacterManager.SpawnMultiple(string.Empty, string.Empty, null, string.Empty, string.Empty, false, null, "HebrewBoy", null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 2, 1, -1, default(Vector3));
        CharacterManager.SpawnMultiple(string.Empty, string.Empty, null, string.Empty, string.Empty, false, null, "HebrewWoman", null, string.Empty, 0f,
            string.Empty, null, null, string.Empty, string.Empty, string.Empty, "Beach", "RedSeaEgypt", string.Empty, Vector3.left * 20, null, null,
            default(Vector3), 15f, 0f, false, false, null, Vector3.right, null, default(Vector3), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 3, 1, -1, default(Vector3));
        // A duration of 0f is passed to the sky, lighting and rain calls, so the night mood is set
        // right away with no visible fade.
        WeatherManager.FadeSky("SoftNight", 0f);
        WeatherManager.SetLighting(true, false, false, true, 0f);
        WeatherManager.SetRain(true, 0f);
        SoundManager.PlayBackground("Ocean");
        // This short yield is the only pause in Initializing, and it comes after all the spawns
        // and the weather setup.
        yield return Waiting(0.1f);
    }
    public override IEnumerator Staging()
    {
        // Each narrative and dialog call takes the Portuguese text first and the English text
        // second.
        yield return NarrativeManager.Narrative("E o povo permaneceu diante o Mar Vermelho esperando pacientemente.",
                                                "And the people kept waiting near the Red Sea");
        yield return Waiting(3);
        yield return DialogManager.Saying("Hebrew", "Eu nunca vi tanta água em um só lugar",
                                                    "I never have seen so much water!");
        // The camera moves to "Beach" in RedSeaSimDesert with a vector of (0, 50, 0), using linear
        // easing both ways. Because this call is yielded, the dialog below waits until the camera
        // has gone out and come back.
        yield return CameraMovement.CamMovingAndBack(default(Vector3), false, string.Empty, "Beach", "RedSeaSimDesert",
            new Vector3(x: 0, y: 50, z: 0), -1f, 30f, -1f, 60f, iTween.EaseType.linear, iTween.EaseType.linear);
        // The array is read as flat triples of speaker, Portuguese line and English line. This one
        // holds four triples, so the lines alternate between Hebrew and Moses.
        yield return DialogManager.SayingSequence(
            new string[] {
                            "Hebrew", "Os Egípicios estão chegando!", "The egyptians are arriving!",
                            "Moses","É hora de irmos", "It is time to go",
                            "Hebrew", "Mas para onde?", "Go?! Where?!",
                            "Moses", "Verás...", "You will see..."
            });
        // This step is played by the user and asks them to take Moses to MountTop in RedSeaEgypt.
        // The lines that follow run only after this coroutine ends.
        yield return MoveManager.GameplayMoving(delay: 0, nickname: "Moses",
            spot: "MountTop", spotScenario: "RedSeaEgypt", helpbra:
            "Suba a rocha para ver todo o Mar Vermelho.", helpusa:
            "Climb the rock to see all the Red Sea.");
        // Chunk updating is stopped before RedSeaMiddle and RedSeaSimDesert are loaded by name.
        // RedSeaMiddle must be loaded because the last line of Staging calls a scenario method on
        // it.
        ChunkController.StopChunkUpdating();
        ScenarioManager.LoadScenario(chunkName: "RedSeaMiddle");
        ScenarioManager.LoadScenario(chunkName: "RedSeaSimDesert");
        // A scripted move sends Moses to the same MountTop spot in RedSeaEgypt that the gameplay
        // step targeted, passing 2f among its settings.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", default(Vector3), null, null, string.Empty, null,
            "MountTop", "RedSeaEgypt", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            default(Vector3), string.Empty, string.Empty, string.Empty, string.Empty, -1, default(Vector3), 0f, default(Vector3), Space.World,
            null, null, false, true, false, 2f, false, string.Empty, null, default(Vector3), false, false);
        // Moses turns toward Vector3.forward in world space, with 0.5f passed as the timing value.
        yield return MoveManager.Looking(null, string.Empty, "Moses", null, string.Empty, null, string.Empty, null, string.Empty,
            default(Vector3), null, null, string.Empty, null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, default(Vector3), Vector3.forward, null, false, Space.World, 0f, 0.5f, false);
        // Camera Return Movement
        CameraFollow.CamStopFollow();
        // Following is stopped just above, before the camera settings change and the path starts,
        // so the path is not pulling against the follow.
        CameraManager.SetCamSettings(-1f, 0.1f, false, false, null, null);
        // This call is not yielded, so Staging goes straight on to the PartingRedSea action
        // without waiting for the path to finish.
        CameraMovement.MovePath(null, null, "CameraPathMosesBack", "RedSeaEgypt", true, 20f, 20f, false, default(Vector3));
        yield return CharacterManager.Actioning("action", "PartingRedSea");
        // Two triples, both spoken by Moses.
        yield return DialogManager.SayingSequence(
            new string[] {"Moses", "Vamos meu povo!", "Lets go my people!",
                "Moses", "Ficarei aqui até todos passarem!", "I will stay after everyone cross The Sea!",});
        // This is the last step and it is not yielded, so Staging ends as soon as the call
        // returns. It names the RedSeaMiddle scenario loaded earlier and passes 3f with the method
        // name.
        ScenarioManager.ScenarioMethod("RedSeaMiddle", "StopWaterEffects", 3f);
    }
}
