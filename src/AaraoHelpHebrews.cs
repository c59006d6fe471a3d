/*
 * Scripts a story stage. Initializing spawns Aarao in the StartChunk area and runs a scenario
 * method there. Staging then plays the stage as one coroutine whose yields set the order of play.
 * Aarao speaks, the player walks him to the village, villagers are spawned, a near-object task has
 * the player talk to them, and a last walk leads to the beach. Dialoguing is a private coroutine
 * holding a villager's thanks, a coin throw and a walk away; its name matches the "Dialoguing"
 * string given to the talk task.
 */
using System.Collections;
using UnityEngine;

public class AaraoHelpHebrews : Stage
{
    /// <summary>
    /// Spawn reads this property, but ScenarioMethod and the first GameplayMoving call use the
    /// literal "ExitMiddle", so a change here must be copied to those literals.
    /// </summary>
    public override string StartChunk => "ExitMiddle";

    /// <summary>
    /// Each localized pair holds the Portuguese text first and the English text second, the same
    /// order the dialog and narrative calls use.
    /// </summary>
    public override DataLocalized GetTitle =>
        new DataLocalized("Aarão Ajuda os Hebreus", "Aarao Help The Hebrews");

    public override DataLocalized GetAbout =>
        new DataLocalized("Um bebê é salvo pelos seus irmãos Miriam e Aarão", "One baby is saved by his simblings");

    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(null, "", "Aarao", "", "", "", "", null, "", null,
            "", "", null, null, null, null, null, null, "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", Vector3.zero, null, "", "", "", StartChunk, "", "",
            Vector3.zero, "", "", "", -1, false, "", "", "", "",
            false, Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true,
            true, 1f, true, Vector3.zero, "", null, "", true, Vector3.zero, 1f,
            false, false);

        ScenarioManager.ScenarioMethod("ExitMiddle", "BlockDesertPlantationsWithGuards");

        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        yield return DialogManager.Saying("Aarao", "Tenho que avisar o povo hebreu!",
            "I have to warn the Hebrew people.");

        CameraManager.SetCamSettings(-1, -1, false, false, false);

        // The player walks Aarao to ToHebrewVillage in ExitMiddle; arrival counts within an 8 unit
        // destination area.
        yield return MoveManager.GameplayMoving(0f, null, "Aarao", null, "", "", "",
            "ToHebrewVillage", "ExitMiddle", "", null, Vector3.zero, Vector3.zero, null, null, null,
            "", "", null, "", null, null, 8f,
            "Vá avisar o povo hebreu e sua irmã Miriam!",
            "Go warn the hebrew people and your sister Miriam.",
            true, "", true);

        // Runs only after the player's walk ends, because the GameplayMoving call above is
        // yielded.
        CameraFollow.CamFollow(false, null, "Aarao");

        // Vector3.back * 15 is (0, 0, -15) and is applied in Space.World below, so the step runs
        // along world -Z whichever way Aarao faces.
        var dir = Vector3.back * 15;
        // Move is not yielded, so the narrative and the villager spawn run while it proceeds;
        // Staging rejoins it at the MoveManager.WaitingToMove yield for Aarao.
        MoveManager.Move(0f, null, "", "Aarao", Vector3.zero, null, null, "", null, "",
            "", "", "", "", -1, "", "", "", "", Vector3.zero,
            "", Vector3.zero, 0f, dir, Space.World, null, false, false, false, 2f,
            false, null, Vector3.zero, false, false);

        yield return NarrativeManager.Narrative("Converse com os personagens no caminho tocando no balão de diálogo transparente.",
           "Talk with Hebrew people by pressing in the dialog button in the way.",
            transitionTime: 1, duration: 5);

        // The HebrewMan and HebrewWoman kinds are spawned at the HouseEntrances points in
        // HebrewVillage with the "HebrewHabitant" string, which the talk task below also receives.
        CharacterManager.SpawnMultiple("", "", null, "", "", false, null, "", new string[] { "HebrewMan", "HebrewWoman" }, "",
            0f, "", null, null, "", "HouseEntrances", "HebrewVillage", "", "", "",
            Vector3.zero, null, null, Vector3.zero, 0f, 0f, true, false, null, Vector3.zero,
            null, Vector3.zero, "", null, "HebrewHabitant", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", true,
            true, true, 1f, false, 0, 1, -1, Vector3.zero);

        yield return MoveManager.WaitingToMove("Aarao");

        // Repeats the settings applied before the first walk; between the two calls
        // CameraFollow.CamFollow retargeted the camera at Aarao.
        CameraManager.SetCamSettings(-1, -1, false, false, false);
        // Staging waits here until the talk task ends; the task gets the "HebrewHabitant" string,
        // the 4f and "Talk" values and the "Dialoguing" name, which ties the spawned villagers to
        // Dialoguing.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects("Aarao", null, Vector3.zero, "", "",
            null, null, null, null, "", "", "", "", "", "", null, "", "HebrewHabitant", "", "",
            4f, "Talk", true, true, true, true, null, "Dialoguing", null, "",
            10f, null, "", "", "", "", false, true, true,
            "Ache pessoas no caminho e converse com elas para atravessar o Mar!",
            "Find people on the way and talk to them to cross the Sea!",
            false, true);

        yield return DialogManager.Saying("Aarao", "Agora avisar minha irmã Miriam !",
            "I have to warn my sister Miriam !");

        // A forward offset of 25 from the Beach spot.
        var offset = Vector3.forward * 25;

        // Differs from the first walk only in its target (Beach in HebrewBeach), the offset and
        // its last argument; Staging ends when this walk returns.
        yield return MoveManager.GameplayMoving(0f, null, "Aarao", null, "", "", "",
            "Beach", "HebrewBeach", "", null, Vector3.zero, offset, null, null, null,
            "", "", null, "", null, null, 8f,
            "Vá avisar o povo hebreu e sua irmã Miriam!",
            "Go warn the hebrew people and your sister Miriam.",
            true, "", false);
    }

    IEnumerator Dialoguing()
    {
        CameraManager.SetCamSettings(fov: 0.9f);
        yield return DialogManager.SayingTo("", "Aarao", "Aarao", "Obrigado por avisar Aarão! ",
            "Thanks Aarao!");

        yield return DialogManager.Saying("", "Receba essa moeda por favor!", "Receive this coin as gift please!",
            "", "", "", "", null, false, null, 0f, 0f, null, "Aarao");
        // The CoinSilver throw toward Aarao is yielded, so interaction is switched off only after
        // the throw finishes.
        yield return ItemManager.Throwing("", true, null, "Aarao", "CoinSilver", null, null, null, "", Vector3.zero,
            0f, 2f, -1f, 3f, 1f, -1f, false, false, null);
        // Comes after the coin throw and before the turn and walk, for the character nearest
        // Aarao.
        DialogManager.SetAllowInteraction(nearestTo: "Aarao", on: false);
        yield return MoveManager.Looking(toNickname: "Aarao");

        // Vector3.forward * 20 in Space.Self is 20 units along the mover's own forward axis, which
        // the Looking call just set; the call isn't yielded, so Dialoguing ends while the move
        // runs.
        MoveManager.Move(0f, null, "Aarao", "", Vector3.zero, null, null, "", null, "",
            "", "", "", "", -1, "", "", "", "", Vector3.zero,
            "", Vector3.zero, 0f, Vector3.forward * 20, Space.Self, null, true, false, false, 2f,
            false, null, Vector3.zero, true, false);
    }

}
