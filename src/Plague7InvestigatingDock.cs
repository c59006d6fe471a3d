/*
 * Defines a scripted story stage that starts in the NiloRiverEntrance chunk and supplies its title
 * and description as paired Portuguese and English text. Initializing spawns a guard at the river
 * entrance and two named villagers on the dock, then pauses briefly. Staging then plays the scene
 * in order: the storm weather starts, the player walks the guard to the dock, the villagers are
 * warned, the boats rock, everyone runs off and the camera shows the large boat capsizing. Staging
 * addresses the characters as "Guard_0", "Abasi" and "Bast", the last two being the names given in
 * the spawn calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Plague7InvestigatingDock : Stage
{
    public override string StartChunk
    {
        get
        {
            return "NiloRiverEntrance";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            // Each DataLocalized here is built from the Portuguese text first and the English text
            // second.
            return new DataLocalized("Investigando Porto", "Investigating Docks");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("A Sétima Praga com chuvas de granizo e fogo", "The seventh  Plague with storms, hails and fire");
        }
    }

    public override IEnumerator Initializing()
    {
        // The guard gets the "Guard" model and no explicit name, and is placed at the "BridgeEnd"
        // point of NiloRiverEntrance, away from the dock where the other two appear.
        CharacterManager.Spawn(
              null, string.Empty, "Guard", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
              string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
              string.Empty, string.Empty, Vector3.zero, null, string.Empty, "BridgeEnd", "NiloRiverEntrance", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
              Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true, Vector3.zero, string.Empty, null, string.Empty, true, Vector3.zero, 1f, false, false);

        // Bast is placed at the "DockSea" point with offset Vector3.back * 5 + Vector3.left * 3 =
        // (-3, 0, -5), facing Vector3.right.
        CharacterManager.Spawn(
              null, string.Empty, "EgyptianMan", string.Empty, "Bast", string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
              string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
              string.Empty, string.Empty, Vector3.zero, null, string.Empty, "DockSea", "NiloRiverDock", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
              Vector3.back * 5f + Vector3.left * 3f, Vector2.zero, 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true, Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        // Abasi uses the same anchor with offset (2, 0, -5), so the two villagers stand 5 units
        // apart on the x axis, both facing right.
        CharacterManager.Spawn(
              null, string.Empty, "EgyptianWoman", string.Empty, "Abasi", string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
              string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
              string.Empty, string.Empty, Vector3.zero, null, string.Empty, "DockSea", "NiloRiverDock", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false,
              Vector3.back * 5f + Vector3.right * 2f, Vector2.zero, 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true, Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);
        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        // Yielding each dialog line makes the scene wait for it to finish before continuing.
        yield return DialogManager.Saying("Guard_0", "Os barcos precisam ser avisados!", "The boats! I need to warn them!");
        MoveManager.Look(null, "Guard_0", null, string.Empty, string.Empty, null, null, string.Empty, Vector3.zero, null, false, null, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, Vector3.forward);
        // The sky fade, lighting and rain calls are not yielded, so the weather changes while the
        // next dialog line plays; all three receive the same value, 10.
        WeatherManager.FadeSky("SoftNight", 10);
        WeatherManager.SetLighting(true, false, false, true, 10);
        WeatherManager.SetRain(true, 10);
        yield return DialogManager.Saying("Guard_0", "Temporal está chegando...", "Storm is coming...");
        // Hands control to the player, who must move Guard_0 across the four listed chunks and
        // reach the dock; the objective text is given in both languages.
        yield return MoveManager.GameplayMoving(0, null, "Guard_0", null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, Vector3.zero, Vector3.zero, null, null, null, string.Empty, string.Empty, null, string.Empty,
              new string[] { "Middle", "NiloRiverEntrance", "DockSea", "NiloRiverDock" }, null, 8, "Vá avisar os barcos da tempestade.", "Go warn the boats of the storm");
        // The sequence array is read in groups of three: speaker, Portuguese line, English line.
        // Six entries therefore give two spoken lines.
        yield return DialogManager.SayingSequence(new string[] { "Guard_0", "Uma tempestade está vindo! procure abrigo!", "Storm is coming, seek shelter!",
              "Abasi", "Há anos não acontece um tempestade...", "Years we dont have a storm..."});
        // Turns all three characters toward Vector3.left together, toward where the camera pans
        // next.
        MoveManager.Look(null, string.Empty, null, string.Empty, string.Empty, new string[] { "Abasi", "Bast", "Guard_0" }, null, string.Empty, Vector3.zero, null, false, null, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, Vector3.left);
        yield return Waiting(2);
        // Adds a 30 degree roll about the forward axis to every child of the "Boats" prop, lasting
        // 0.6 s with a ping-pong loop, so the boats rock back and forth without stopping.
        ScenarioManager.AnimatePropChildren("RotateAdd", "Boats", "NiloRiverDock", new object[] { "amount", Vector3.forward * 30f, "time", 0.6f, "looptype", "pingPong", "easetype", "easeInBounce" }, false);
        yield return CameraMovement.CamMovingDir(Vector3.left * 40f, -1f, 4f);
        yield return DialogManager.Saying("Guard_0", "Correee!!", "Get ouuut!");
        // Not yielded, so the three characters run toward "Entrance" while the camera work below
        // begins. The three names are passed with three offsets, (10, 2), (5, -3) and zero, so
        // they do not end up in one spot.
        MoveManager.MoveThem(0f, string.Empty, string.Empty, 5f, new string[] { "Abasi", "Bast", "Guard_0" }, string.Empty, null, Vector3.zero, null, Vector3.zero, null, new Vector2[] { new Vector2(10, 2), new Vector2(5, -3), Vector2.zero },
              string.Empty, "Entrance", "NiloRiverDock", string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty,
              Vector3.zero, Space.World, 0f, true, false, 1f, false, false, null, Vector3.zero, false);
        Vector3 euler = new Vector3();
        CameraMovement.RotateWithAngles(euler, Vector3.zero, "CamShowLargeBoat", "NiloRiverDock", 40f, -1f, false);
        // Chunk updates and camera following are stopped before the scripted camera move to the
        // large boat.
        ChunkController.StopChunkUpdating();
        CameraFollow.CamStopFollow();
        yield return CameraMovement.CamMoving(new Vector3(), "CamShowLargeBoat", "NiloRiverDock", string.Empty, Vector3.zero, false, 40f, -1f, iTween.EaseType.linear);
        SoundManager.PlayAudio("FallBoat", null, 0.5f, -1f);
        // The 3 s slide of 20 units to the right is not awaited. The 5 s tilt of 80 degrees on the
        // next line is awaited, so that yield covers both animations.
        ScenarioManager.AnimateProp("MoveAdd", null, "LargeBoat", "NiloRiverDock", new object[] { "amount", Vector3.right * 20f, "time", 3f, "easetype", "linear" });
        yield return ScenarioManager.AnimatingProp("RotateAdd", null, "LargeBoat", "NiloRiverDock", new object[] { "amount", Vector3.back * 80f, "time", 5f, "easetype", "linear" });
        yield return Waiting(2);
    }
}
