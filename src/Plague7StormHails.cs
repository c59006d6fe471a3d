/*
 * Stages the seventh plague. Initializing spawns a guard and two townspeople at the river entrance
 * and sets the camera, night sky and lighting. Staging then plays the hailstorm scene as a
 * coroutine. It awaits the dialogue, narration, the action and the player-controlled walk in
 * order. Calls such as MoveThem and Move are not awaited, so their movement overlaps whatever step
 * follows. Every character is addressed by a nickname string.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plague7StormHails : Stage
{
    public override string StartChunk => "NiloRiverDock";

    public override DataLocalized GetTitle => new DataLocalized("Granizos", "Hails");

    public override DataLocalized GetAbout => new DataLocalized("A Sétima Praga com chuvas de granizo e fogo", "The seventh  Plague with storms, hails and fire");

    public override System.Collections.IEnumerator Initializing()
    {
        #region CHARACTERS
        // All three spawn at the same spot, and only their offsets separate them: Bast is 3 back
        // and Abasi 2 forward, so they do not overlap.
        CharacterManager.Spawn(recipe: "Guard", position: Vector3.right, spot: "ToNiloRiverDock", spotScenario: "NiloRiverEntrance");
        CharacterManager.Spawn(recipe: "EgyptianMan", nickname: "Bast", position: Vector3.right, spot: "ToNiloRiverDock", spotScenario: "NiloRiverEntrance", offset: 3 * Vector3.back);
        CharacterManager.Spawn(recipe: "EgyptianWoman", nickname: "Abasi", position: Vector3.right, spot: "ToNiloRiverDock", spotScenario: "NiloRiverEntrance", offset: 2 * Vector3.forward);
        #endregion

        CameraManager.SetCamSettings(fov: -1, clipPlaneModifier: 0.5f);
        WeatherManager.FadeSky("SoftNight");
        WeatherManager.SetLighting(true);

        yield return Waiting(0.2f);
    }

    public override System.Collections.IEnumerator Staging()
    {
        // Intro
        #region First Stage scene -> The storm reaches the river dock
        yield return DialogManager.Saying("Guard_0", "Acho que agora estamos bem...", "I think we are fine now...");

        // This is awaited, so the falling-trees action in the entrance chunk finishes before the
        // camera is released and the hail begins.
        yield return CharacterManager.Actioning("action", "LightingTrees", "chunk", "NiloRiverEntrance", "propChildren", "TreesToFall");
        // The camera is released here and stays put through the panic. It only follows Guard_0
        // again after the narration below.
        CameraFollow.CamStopFollow();
        WeatherManager.SetHail(true);
        WeatherManager.SetRain(false);

        yield return DialogManager.SayingSequence(
            "Abasi", "Está caindo pedras!", "Hails!",
            "Abasi", "Corre se proteja!", "Run protect yourselves!",
            "Bast", "Fogooo?!", "Fireee?!");

        // This is not awaited, so Abasi and Bast run 50 units to the right while the guard's next
        // line plays.
        MoveManager.MoveThem(0, string.Empty, string.Empty, 5f, new string[] { "Abasi", "Bast" }, dir: Vector3.right * 50);

        yield return DialogManager.Saying("Guard_0", "Ei! Esperem por mim!", "Hey! Wait for me!");
        #endregion

        yield return NarrativeManager.Narrative("Ache um abrigo das pedras e fogo!", "Find shelter and a way out of the storm!");
        CameraFollow.CamFollow(false, nickname: "Guard_0");

        // Blocks the scene until the guard reaches "Middle" and then "Entrance" in the entrance
        // chunk, within a destination area of 8, with the on-screen objective.
        yield return MoveManager.GameplayMoving(character: null, nickname: "Guard_0", spots: new string[] { "Middle", "Entrance" }, spotsScenario: "NiloRiverEntrance", destArea: 8, helpbra: "Vá para entrada da cidade do Faraó.", helpusa: "Run to the entrance of Pharaoh's City.");

        yield return DialogManager.Saying("Guard_0", "Faráó precisa parar com essas pragas!", "Pharaoh need to finish with these plagues!");
        // This is not awaited; the 2-second wait that follows lets the guard start toward the hall
        // spot before Staging returns.
        MoveManager.Move(character: null, nickname: "Guard_0", spot: "ToEntranceHall", spotScenario: "NiloRiverEntrance", offset: Vector3.forward * 20);
        yield return Waiting(2f);
    }
}
