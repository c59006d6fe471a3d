/*
 * Stages the boils scene in the HousesRiverSide chunk as Unity coroutines driven by the Stage base
 * class. Initializing places a diseased group of Egyptian men, Aziza and a Hebrew woman around the
 * Corner anchor. Staging then plays narration and dialog, shows the disease on the Egyptians and
 * marks them dead, walks Aziza and the Hebrew up to Egyptian_0, and hands control to a gameplay
 * task in which the Hebrew gathers the sick. Staging finds characters by names such as "Aziza",
 * "Hebrew" and "Egyptian_0", so it depends on Initializing having spawned them first. Helping
 * scripts one carry of a body to the Tables anchor.
 */
using UnityEngine;

#pragma warning disable 0219
public class Plague6Boils : Stage
{
    public Plague6Boils() { }

    /// <summary>
    /// Names the chunk the stage opens in; the Corner and Tables anchors used below are looked up
    /// inside this same chunk.
    /// </summary>
    public override string StartChunk
    {
        get { return "HousesRiverSide"; }
    }

    public override DataLocalized GetTitle
    {
        get { return new DataLocalized("Tumores", "Boils"); }
    }

    public override DataLocalized GetAbout
    {
        get { return new DataLocalized(string.Empty, string.Empty); }
    }

    /// <summary>
    /// Returning false turns off the scenario's own characters for this stage, so the scene holds
    /// only what Initializing spawns.
    /// </summary>
    public override bool allowScenarioCharacters
    {
        get { return false; }
    }

    public override System.Collections.IEnumerator Initializing()
    {
        // Offset of the diseased group, ten units right of the corner anchor; offsetIndexed adds
        // twelve more units right for each further villager.
        Vector3 offset = Vector3.right * 10f;
        Vector3 offsetIndexed = Vector3.right * 12f;

        string egyptianmanName = "EgyptianMan";
        // Aziza uses the Egyptian woman recipe; the spawn below gives her the "Aziza" nickname,
        // and later calls find her by that nickname.
        string recipe = "EgyptianWoman";

        // Spawn Egyptian
        CharacterManager.SpawnMultiple(string.Empty, egyptianmanName, null,
            string.Empty, string.Empty, false, null, string.Empty, null,
            "diseased", 0f, string.Empty, null, null,
            string.Empty, string.Empty, string.Empty, "Corner",
            "HousesRiverSide", string.Empty, offset, null,
            null, offsetIndexed, 3f, 0f, false, true,
            null, Vector3.zero, null, Vector3.zero, string.Empty, null, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1f, false, 4, 1, -1, Vector3.zero);

        // Spawn Aziza
        CharacterManager.Spawn(null, string.Empty, recipe, string.Empty, "Aziza", string.Empty, string.Empty, null,
            string.Empty, null, string.Empty, string.Empty, null, null, null, null,
            null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Corner", "HousesRiverSide",
            string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty,
            string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty,
            string.Empty, false, new Vector3(3f, 0f, 3f), Vector2.zero,
            0f, 0f, 0f, null, Vector3.zero, true, true, true, 1f, true, Vector3.zero,
            string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        // Passed in the random-recipe slot, unlike Aziza, whose recipe goes in the fixed-recipe
        // slot.
        string randomRecipeWith = "HebrewWoman";

        // Spawn Hebrew
        CharacterManager.Spawn(null, randomRecipeWith, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null,
            string.Empty, null, string.Empty, string.Empty, null, null, null, null,
            null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Corner", "HousesRiverSide",
            string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty,
            string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty,
            string.Empty, false, Vector3.left * 3f, Vector2.zero,
            0f, 0f, 0f, null, Vector3.zero, true, true, true, 1f, true, Vector3.zero,
            string.Empty, null, string.Empty, true, Vector3.zero, 1f, false, false);

        // A short wait lets the spawned characters settle before the base class moves on to
        // Staging.
        yield return Waiting(0.1f);
    }

    public override System.Collections.IEnumerator Staging()
    {
        yield return NarrativeManager.Narrative("Os magos não podiam permanecer na presença de Moisés " +
            " por causa dos tumores.",
            "Festering boils will break out on men and animals throughout the land.");

        yield return DialogManager.Saying("Egyptian_0", "Estou um pouco tonto...", "I am bit weak...");
        // The action is passed as key/value pairs: ShowDisease, aimed at characters nicknamed
        // "Egyptian", with a range count of 2.
        yield return CharacterManager.Actioning("action", "ShowDisease", "nicknameThem", "Egyptian", "getRangeCount", 2);

        // The two-second waits on either side of SetDeath give the disease display time to play
        // before the group is marked, and give the death time to show before anyone walks in.
        yield return Waiting(2f);
        CharacterManager.SetDeath(string.Empty, string.Empty, null, "Egyptian");
        yield return Waiting(2f);

        // Nicknames and offsets pair by index: Aziza gets (-5,0,6) and Hebrew gets (-6,0,-3),
        // both taken around Egyptian_0.
        string[] nicknames = new string[] { "Aziza", "Hebrew" };
        Vector3[] offsetArray = new Vector3[] { new Vector3(-5f, 0f, 6f), new Vector3(-6f, 0f, -3f) };
        // Because this is yielded, Staging waits until both walkers reach their offsets near
        // Egyptian_0 before the look and the dialog begin.
        yield return MoveManager.MovingThem(0f, string.Empty, string.Empty, string.Empty, 5f,
            null, nicknames, null, null, Vector3.zero, Vector3.zero, offsetArray, null,
            null, "Egyptian_0", string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, string.Empty, Vector3.zero, null, Space.World, 0f, true, false, false, 2f, false, 5f);

        // Look is not yielded, so Aziza turns toward Egyptian_0 in half a second while the dialog
        // already starts.
        MoveManager.Look(null, "Aziza", null, string.Empty, string.Empty, null, null,
            string.Empty, Vector3.zero, null, false, null, "Egyptian_0", string.Empty, string.Empty, string.Empty,
            Vector3.zero, Vector3.zero, null, false, Space.World, .5f, false);
        yield return DialogManager.SayingSequence(
            "Aziza", "Meus Deuses!", "The Gods!",
            "Hebrew", "Meu Senhor!", "Lord!");

        yield return Waiting(2f);

        // The Hebrew turns toward Egyptian_1, a second member of the diseased group, before the
        // next exchange.
        MoveManager.Look(null, "Hebrew", null, string.Empty, string.Empty, null, null,
            string.Empty, Vector3.zero, null, false, null, "Egyptian_1", string.Empty, string.Empty, string.Empty,
            Vector3.zero, Vector3.zero, null, false, Space.World, .5f, false);
        yield return DialogManager.SayingSequence(
            "Aziza", "Alguém chama curandeiro por favor!", "Call the healer!",
            "Hebrew", "Eu! Vamos juntar eles por ali!", "I am! We need to help them",
            "Aziza", "Ah não eles estão estranho... vão sujar meu vestido!", "I can't they are going to trash my clothes!");

        // The arguments come in groups marked by the inline comments: the Hebrew is the acting
        // character, the nearby-objects group names the "Egyptian" targets with the label
        // "Doentes"/"People", the value 4 and the "DiseasePerson" entry, and the two long strings
        // are the Portuguese and English task prompts. Staging resumes only after this coroutine
        // ends.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
            //Character            
            "Hebrew", null, Vector3.zero,
            //Animation
            string.Empty, string.Empty,
            //Events
            null, null, null, null,
            //Text in Game            
            string.Empty, string.Empty,
            //Limited time countods, (will need to fail level if time goes out)
            string.Empty, string.Empty, string.Empty,
            string.Empty,
            //Other nearby objects required
            null, "Egyptian", string.Empty,
            "Doentes", "People", 4f, "DiseasePerson",
            //Arrow unique param
            true, true, true,
            true, null,
            //Tutorial text 
            "Helping",
            null, string.Empty, 10f, null,
            string.Empty, string.Empty, string.Empty, string.Empty,
            false, true, true,
            "Carregue as pessoas para perto da fonte de água para pode tratá-los.",
            "Take the diceased people near the well so you can take care of them.",
            false, true);

        // Runs only after the gathering task ends, so this line and the closing narration end the
        // stage.
        yield return DialogManager.Saying("Hebrew", "Todos estão juntos! Agora posso tratar eles!", "Everyone is taken care of");

        yield return NarrativeManager.Narrative("Apesar do esforço do povo pra enfrentar as Pragas o Faraó continuava com coração endurecido.",
            "Despite of people struggles the pharaoh remained with hardned heart.");
    }

    /// <summary>
    /// Scripts one rescue: the Hebrew walks, bends down, picks up a body, carries it to the Tables
    /// anchor, lays it down and says "One more!".
    /// </summary>
    private System.Collections.IEnumerator Helping()
    {
        yield return MoveManager.Moving(0f, null, true, string.Empty, string.Empty, "Hebrew", Vector3.zero, null, null,
            string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty,
            -1, Vector3.zero, 0f, Vector3.zero, Space.World, null, null, false, false, false, 2f, false, string.Empty,
            null, Vector3.zero, false, false);

        // The TouchGround gesture runs for half a second, while the pickup takes place, before it
        // is stopped.
        CharacterManager.GestureStart("Hebrew", null, string.Empty, string.Empty, null, null, null, "TouchGround");
        yield return Waiting(0.5f);

        // Sets the Hebrew's active flag to false during the pickup; the same call with true after
        // the body is laid down turns it back on.
        CharacterManager.SetActiveCharacter("Hebrew", string.Empty, string.Empty, null, null, false);
        // The item has to be added before SendItem can pass the SpawnDeadBody message to it, with
        // the key/value pair prefab = EgyptianMan.
        ItemManager.AddItem("Hebrew", null, "CarriedBody");
        ItemManager.SendItem("Hebrew", null, "CarriedBody", "SpawnDeadBody", new string[] { "prefab", "EgyptianMan" });
        CharacterManager.GestureStop("Hebrew", null, string.Empty, string.Empty, null, string.Empty, null, null, false, "TouchGround");
        yield return Waiting(0.5f);

        // Gives the player control to walk the Hebrew to the Tables anchor, with a target offset
        // of (0,0,1.5) and a Portuguese and English prompt.
        yield return MoveManager.GameplayMoving(0f, null, "Hebrew", null, string.Empty, "Tables", "HousesRiverSide", string.Empty, string.Empty, string.Empty,
            null, Vector3.zero, new Vector3(0f, 0f, 1.5f), null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 2f,
            "Leve o corpo para mesa de cuidados.", "Take the body near the well.");

        // The camera follows the Hebrew for the scripted walk that finishes the carry.
        CameraFollow.CamFollow(false, null, "Hebrew", null, 0f, false, false, false);
        // Moves the Hebrew to two units forward of the Tables anchor at speed 1, so she ends at a
        // fixed spot.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Hebrew", Vector3.zero, null, null,
            string.Empty, null, string.Empty, string.Empty, string.Empty, "Tables", "HousesRiverSide", string.Empty,
            string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty,
            -1, Vector3.forward * 2f, 0f, Vector3.zero, Space.World, null, null, false, false, false, 1f, false, string.Empty,
            null, Vector3.zero, false, false);

        // Turns the Hebrew to face Vector3.back over half a second before the body is set down.
        yield return MoveManager.Looking(null, string.Empty, "Hebrew", null, string.Empty, null, string.Empty, null, string.Empty,
            Vector3.zero, null, null, string.Empty, null, false, -1, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, Vector3.zero, Vector3.back, null, false, Space.World, 0f, 0.5f, false);

        yield return Waiting(0.5f);

        CharacterManager.SetActiveCharacter("Hebrew", string.Empty, string.Empty, null, null, true);
        CharacterManager.SetDeath(string.Empty, "Hebrew", null, string.Empty);
        // Places the Hebrew's target at the Tables anchor, raised two units by Vector3.up * 2.
        MoveManager.SetCharacterPosRot(string.Empty, "Hebrew", null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null,
            Vector3.zero, Vector3.zero, Vector3.zero, 1f, Vector3.zero, Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty,
            "Tables", "HousesRiverSide", true, Vector3.up * 2f, 0f, 0f, null, false, false);
        // Removing the carried item and stopping the IsCarrying gesture together end the carry,
        // leaving the Hebrew free for the next body.
        ItemManager.DestroyItem("Hebrew", "CarriedBody");
        CharacterManager.GestureStop("Hebrew", null, string.Empty, string.Empty, null, string.Empty, null, null, false, "IsCarrying");
        yield return DialogManager.Saying("Hebrew", "Mais um!", "One more!");
    }
}
#pragma warning restore 0219
