/*
 * Defines a story stage at "PharaohHall" in which the well water has turned to blood. The title
 * and description come back as new DataLocalized pairs, with the Portuguese text first and the
 * English text second. Initializing spawns four characters tied to "Well" and "PharaohHall" and
 * changes the "Well/RedRiver" prop. Staging then plays narration, dialog, a scenario action and
 * movement in a fixed order. Staging refers to characters by the names given at spawn ("Dalilah",
 * "Asim"), so those names must match in both coroutines.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// História do Plague1BloodRivers
/// </summary>
public class Plague1BloodRivers : Stage
{
    public Plague1BloodRivers()
    { }

    /// <summary>
    /// Staging passes this value to ScenarioManager.Executing for "ShowingRedWater", so changing it
    /// here also changes which chunk that action runs in.
    /// </summary>
    public override string StartChunk
    {
        get
        {
            return "PharaohHall";
        }
    }

    /// <summary>
    /// A new DataLocalized is built on every read, so each caller gets its own object.
    /// </summary>
    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Praga águas viram sangue", "The Blood Rivers Plague");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("A primeira praga as águas do rio nilo viram sangue", "On the first plague moses touches the water and it become blood");
        }
    }

    public override IEnumerator Initializing()
    {
        // This is the first of four Spawn calls that differ mainly in the character type, an
        // optional name (empty here, then "Asim", "Dalilah" and "Chione"), one vector expression
        // and one direction vector. Here the vector is Vector3.back * 9f, which is (0, 0, -9), and
        // the direction is Vector3.back.
        CharacterManager.Spawn(null, string.Empty, "HebrewSlave", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Well", "PharaohHall", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.back * 9f, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        // Vector3.back * 9f + Vector3.left * 4f works out to (-4, 0, -9), offset by 4 on x from
        // the first spawn's (0, 0, -9).
        CharacterManager.Spawn(null, string.Empty, "EgyptianMan", string.Empty, "Asim", string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Well", "PharaohHall", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.back * 9f + Vector3.left * 4f, Vector2.zero, 0f, 0f, 0f, null, Vector3.left, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        // The vector here is (-3, 0, 7). This call alone passes true in the boolean just before
        // the last Vector3.zero; the other three pass false there.
        CharacterManager.Spawn(null, string.Empty, "EgyptianWoman", string.Empty, "Dalilah", string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Well", "PharaohHall", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.forward * 7f + Vector3.left * 3f, Vector2.zero, 0f, 0f, 0f, null, Vector3.right, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, true, Vector3.zero, 1f, false, false);

        // The vector is (3, 0, -12). Across the four calls the direction vectors run back, left,
        // right and forward.
        CharacterManager.Spawn(null, string.Empty, "EgyptianWoman", string.Empty, "Chione", string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            Vector3.zero, null, string.Empty, "Well", "PharaohHall", string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
            string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.back * 12f + Vector3.right * 3f, Vector2.zero, 0f, 0f, 0f, null, Vector3.forward, false, true, true, 1f, true,
            Vector3.zero, string.Empty, null, string.Empty, false, Vector3.zero, 1f, false, false);

        // Passes false for the "Well/RedRiver" prop in the "PharaohHall" chunk. Staging later runs
        // "ShowingRedWater" in that same chunk.
        ScenarioManager.SetPropActive("PharaohHall", "Well/RedRiver", null, string.Empty, string.Empty, string.Empty, false, null, false, Vector3.zero);
        // Initializing finishes only when this wait is resumed, so all spawns and the prop change
        // happen before that point.
        yield return Waiting(0.5f);
    }

    public override IEnumerator Staging()
    {
        yield return NarrativeManager.Narrative("O povo tinha que economizar sua água para não beber a água transformada de sangue.", "People had to rationalize water to not drink the blood from the river.", string.Empty, 1f, 5f);
        // Dalilah is addressed by the name given to her in Initializing, so that spawn must run
        // first.
        yield return DialogManager.Saying("Dalilah", "Tem algo estranho acontecendo com a água!", "There is something strange in the water!");
        yield return ScenarioManager.Executing(StartChunk, "ShowingRedWater");
        CameraFollow.CamStopFollow();
        // The flat array is read in triples of speaker, Portuguese line and English line, the same
        // order Saying takes. Its 12 entries make four lines: two for Dalilah, then two for Asim.
        yield return DialogManager.SayingSequence(new string[] { "Dalilah", "A fonte tem sangue!", "There is blood in it!", "Dalilah", "Ah que noojoooo", "Ahh disgusting", "Asim", "O que vamos beber?!", "What will we drink?!", "Asim", "Ahhhhhh !!", "Ahhhhhh !!" });
        // Move is not yielded, so Staging does not pause for it. Asim's move, with 40f *
        // Vector3.forward (that is, (0, 0, 40)) in Space.Self, starts while the Guard's line is
        // already being awaited.
        MoveManager.Move(0f, null, string.Empty, "Asim", Vector3.zero, null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, Vector3.zero, 0f, 40f * Vector3.forward, Space.Self, null, true, false, false, 2f, false, null, Vector3.zero, false, false);
        yield return DialogManager.Saying("Guard", "Vou guardar toda água que tenho!", "I am going to keep mine in my home!");
        // This is the same call as Asim's with "Guard" as the target. The following Waiting(1f) is
        // the only pause before Dalilah speaks again.
        MoveManager.Move(0f, null, string.Empty, "Guard", Vector3.zero, null, null, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, Vector3.zero, 0f, 40f * Vector3.forward, Space.Self, null, true, false, false, 2f, false, null, Vector3.zero, false, false);
        yield return Waiting(1f);
        yield return DialogManager.Saying("Dalilah", "Cadê o Faraó para nos ajudar?!", "Where is the pharaoh to help us?!");
        string[] who = new string[2] { "Dalilah", "Asim" };
        // MoveThem takes both names from the who array in one call. Because it is not yielded, the
        // closing Waiting(2f) is what keeps Staging from ending at once.
        MoveManager.MoveThem(0f, string.Empty, string.Empty, 5f, who, string.Empty, null, Vector3.zero, null, Vector3.zero, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, 40f * Vector3.forward, Space.Self, 0f, true, false, 1f, false, false, null, Vector3.zero, false);
        yield return Waiting(2f);
    }
}
