/*
 * Stages Moses' part of the sixth plague in the EgyptPlantations chunk as Unity coroutines run by
 * the Stage base class. Initializing spawns the five-member exodus group around the Middle anchor,
 * each member with its own offset and facing. Staging then runs in a fixed order: narration and
 * Hebrew dialog, a scroll search, a walk back to Aarao, the plague gameplay, and a closing gesture
 * with sound. Each yielded call finishes before the next step starts.
 */
using UnityEngine;

#pragma warning disable 0219
public class Plague6Moses : Stage
{
    public Plague6Moses() { }

    public override string StartChunk
    {
        get { return "EgyptPlantations"; }
    }

    public override DataLocalized GetTitle
    {
        get { return new DataLocalized("A Sexta Praga", "The Sixth Plague"); }
    }

    public override DataLocalized GetAbout
    {
        get { return new DataLocalized(string.Empty, string.Empty); }
    }

    public override System.Collections.IEnumerator Initializing()
    {
        // A common pattern is to associate characters in groups
        // then use those groups to actually spawn each character from a single method
        string[] exodusGroup = new string[] {
            "Moses",
            "Miriam",
            "AaraoWithStaff",
            "HebrewSlave",
            "HebrewSlave"
        };
        // Passed as the shared look direction for the group.
        Vector3 look = Vector3.left;
        // XZ offsets pair by index with exodusGroup and lookArray, so all three arrays must keep
        // the same length, five here.
        Vector2[] offsetsXZ = new Vector2[]
        {
            Vector2.zero,
            new Vector2(0, -4),
            new Vector2(-3, 4),
            new Vector2(3, 0),
            new Vector2(5, 3)
        };

        // Moses, Miriam and AaraoWithStaff face left and the two HebrewSlave entries face right;
        // the look value passed beside this array serves as the shared direction for the whole
        // group.
        Vector3[] lookArray = new Vector3[]
        {
            Vector3.left,
            Vector3.left,
            Vector3.left,
            Vector3.right,
            Vector3.right
        };

        //This creates characters and positions them all looking at a direction.
        CharacterManager.SpawnMultiple(string.Empty, string.Empty, exodusGroup, string.Empty,
            string.Empty, false, null, string.Empty, null, string.Empty, 0f, string.Empty,
            null, null, string.Empty, string.Empty, string.Empty, "Middle", "EgyptPlantations",
            string.Empty, Vector3.zero, null, offsetsXZ, Vector3.zero, 0f, 0f, false, false,
            null, look, lookArray, Vector3.zero, string.Empty, null, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, true, true, true, 1f, false, 0, 1, 0, Vector3.zero);

        yield return Waiting(0.1f);
    }

    public override System.Collections.IEnumerator Staging()
    {
        //Starting Story
        yield return NarrativeManager.Narrative("Faraó ainda permance com seu coração obstinado.",
            "Pharaoh is still obstinate.");

        // Hebrew_0 and Hebrew_1 are the indexed names of the two HebrewSlave entries spawned by
        // Initializing.
        yield return DialogManager.SayingSequence(
            "Hebrew_0", "Bem acabamos de recolher todos animais mortos.", "Well we finished recovering some animals.",
            "Hebrew_1", "Ainda sobraram alguns.", "There are still some.",
            "Hebrew_0", "Todos estão preocupados.", "All people are worried about it.",
            "Hebrew_0", "A cada dia piora com essas pragas.", "Each day things get worse, will the Pharaoh give it up?");

        yield return Waiting(2f);

        yield return DialogManager.Saying(
            "Moses", "Preciso achar o pergaminho da Sexta Praga!", "I need to find the scroll for the Sixth plague!");

        // Moses must find the "Plague6" item, placed relative to the Middle anchor with a
        // Vector3.back * 12 offset; the stage waits here until the search ends.
        yield return FindItem.GameplayFindItem("Moses", "Plague6", true, true, "Middle", "EgyptPlantations",
            Vector3.back * 12f, Vector3.zero, null,
            "Ache o pergaminho da Sexta Praga na Plantação do Faraó.", "Find the scroll for the Sixth Plague at Phraoh's Plantations.");

        yield return DialogManager.Saying(
            "Moses", "Estou Pronto!", "I am ready!");

        // Sends the player back toward the character "Aarao", with 8 as the distance argument,
        // before the plague command is narrated.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, "Aarao", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            null, Vector3.zero, Vector3.zero, null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 8f,
            "Volte para seus irmãos Aarão e Miriam.", "Comeback to your simblings Aarao and Miriam.");

        yield return NarrativeManager.Narrative("Moisés, tomai a mão cheia de cinza de forno e espalhe para os céus diante de Faraó.",
            "Take handfuls of soot from a furnace and have Moses toss it into the air.");

        yield return DialogManager.Saying(
            "Moses", "Sim, meu senhor!", "Alright");

        yield return Waiting(2f);

        // Runs the plague gameplay with argument 5 and waits for it, so the raised hand and the
        // sounds come only after it finishes.
        yield return The10Plagues.GameplayPlagues(5);

        CharacterManager.GestureStart("Moses", null, string.Empty, string.Empty, null, null, null, "RaiseHand");
        yield return Waiting(2f);

        // The confirm sound at half volume and the switch to the DarkTheme background come during
        // the final two-second wait.
        SoundManager.PlayAudio("Confirm", null, 0.5f);
        SoundManager.PlayBackground("DarkTheme");

        yield return Waiting(2f);
    }
}
#pragma warning restore 0219
