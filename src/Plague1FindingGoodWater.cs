/*
 * Defines a story stage starting at "HebrewBeach" where Miriam must gather clean water from wells.
 * Initializing spawns a HebrewSlave and Miriam with a "CarriedBasketWithWater" item, marks the
 * basket empty, loads "HebrewVillage" and changes the beach's "RedRiver" prop. Staging plays two
 * lines of dialog and then waits on a task controller that targets "Wells" in "HebrewVillage". The
 * controller is given the name of the private Collecting coroutine, which walks Miriam to a well
 * and sends SetEmpty with false.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// História do Plague1FindingGoodWater
/// </summary>
public class Plague1FindingGoodWater : Stage
{
    public Plague1FindingGoodWater()
    { }

    public override string StartChunk
    {
        get
        {
            return "HebrewBeach";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Procura de água pura", "Searching for pure water");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("Ainda existe água limpa e ela precisa ser guardada!", "There is yet clean water to be kept.");
        }
    }

    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(null, string.Empty, "HebrewSlave", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Beach", "HebrewBeach", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.forward * 9f, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        CharacterManager.Spawn(null, string.Empty, "Miriam", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, "CarriedBasketWithWater", string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Beach", "HebrewBeach", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, true, Vector3.zero, 1f, false, false);

        // Sends SetEmpty with { "empty", true }, the reverse of the call in Collecting. In this
        // class, only Collecting sets the basket back to not empty.
        ItemManager.SendItem("Miriam", null, "CarriedBasketWithWater", "SetEmpty", new object[2] { "empty", true });
        ScenarioManager.LoadScenario("HebrewVillage");
        // Unlike the "Well/RedRiver" call in Plague1BloodRivers, this call passes true and
        // Vector3.one * 80f, which is (80, 80, 80).
        ScenarioManager.SetPropActive("HebrewBeach", "RedRiver", null, string.Empty, string.Empty, string.Empty, false, null, true, Vector3.one * 80f);
        yield return Waiting(0.5f);
    }

    public override IEnumerator Staging()
    {
        // The speaker argument is empty, and "Miriam" is passed as the last argument instead.
        yield return DialogManager.Saying(string.Empty, "E como beberemos água?", "And how we will drink water now?", string.Empty, string.Empty, string.Empty, string.Empty, null, false, null, 0f, 0f, null, "Miriam");
        yield return DialogManager.Saying("Miriam", "Se procurarmos bem tenho certeza que acharemos", "If we search I am sure we can find some");
        // The closing line waits for this to finish. "Collecting" matches the private coroutine
        // below, which has no direct call in this class, and "Wells" with "HebrewVillage" match
        // the target Collecting moves Miriam to.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects("Miriam", null, Vector3.zero, string.Empty, string.Empty, null, null, null, null, string.Empty, string.Empty, "Wells", "HebrewVillage", string.Empty, string.Empty, null, string.Empty, string.Empty, "Fontes", "Waters", 8f, "CollectWater", true, true, true, true, null, "Collecting", null, string.Empty, 10f, null, string.Empty, string.Empty, string.Empty, string.Empty, false, true, true, "Ache fontes pura de água para os hebreus beberem.", "Find pute water in wells for hebrews to drink.", false, true);
        yield return DialogManager.Saying("Miriam", "Pronto tem água pra todos hebreus!", "Alright, there is water for everyone!");
    }

    /// <summary>
    /// Moves Miriam to "Wells" in "HebrewVillage", then holds the "TouchGround" gesture through the
    /// water sound and a Waiting(1f), sending SetEmpty with false in between.
    /// </summary>
    private IEnumerator Collecting()
    {
        // Moving is yielded, so the gesture starts only after the move completes.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Miriam", Vector3.zero, null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Wells", "HebrewVillage", string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.zero, 0f, Vector3.zero, Space.World, null, null, false, true, false, 4f, false, string.Empty, null, Vector3.zero, false, false);
        CharacterManager.GestureStart("Miriam", null, string.Empty, string.Empty, null, null, null, "TouchGround", false, -1f, -1f, 0);
        // PlayingMultipleAudio gets "WaterCurrent" and 3. Because it is yielded, the basket change
        // waits until it finishes.
        yield return SoundManager.PlayingMultipleAudio("WaterCurrent", 3);
        ItemManager.SendItem("Miriam", null, "CarriedBasketWithWater", "SetEmpty", new object[2] { "empty", false });
        yield return Waiting(1f);
        // The stop names the same "TouchGround" gesture passed to GestureStart, so renaming one of
        // them means renaming both.
        CharacterManager.GestureStop("Miriam", null, string.Empty, string.Empty, null, string.Empty, null, null, false, "TouchGround");
    }
}
