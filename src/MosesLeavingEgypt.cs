/*
 * Defines one stage with its start chunk, a bilingual title and a bilingual description.
 * Initializing spawns three characters: Aarao, young Moses and a donkey, the last two placed
 * relative to Aarao. Staging then drives the scene with these ids. It moves the group, starts an
 * unawaited donkey move, hands Moses to gameplay movement with a prompt, and follows him with the
 * camera. It then asks a destination choice and sends Moses and the donkey off to the right.
 * Awaited steps run in sequence, while Move, Look and MoveThem return at once and run alongside
 * the steps after them.
 */
using System.Collections;
using UnityEngine;

public class MosesLeavingEgypt : Stage
{
    /// <summary>
    /// "ExitMiddle" is also the chunk name passed in Aarao's spawn, the donkey's Move, both ends of
    /// the GameplayMoving chunk array and Moses's Moving call.
    /// </summary>
    public override string StartChunk => "ExitMiddle";

    /// <summary>
    /// Expression-bodied, so each read builds a new DataLocalized. Portuguese comes first and
    /// English second, the same order as Aarao's dialogue and the GameplayMoving prompt.
    /// </summary>
    public override DataLocalized GetTitle => new("Exílio de Moisés", "Exile of Moses");
    public override DataLocalized GetAbout=> new("O Exílio de moisés para o deserto", "After the crime moses exit the Egypt city.");

    /// <summary>
    /// Spawns run in order, so Aarao exists before the other two are given "Aarao" as their
    /// reference. The coroutine ends after a 0.2 second wait.
    /// </summary>
    public override IEnumerator Initializing()
    {
        {
            // Aarao is the only one of the three given dialogue text and chunk names
            // ("ToHebrewVillage", "ExitMiddle"). His offset is (0, 0, 20).
            CharacterManager.Spawn(null, string.Empty, "Aarao", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null, "Moisés pegue essas moedas para ajudar na sua jornada.", "Take these coins to help your journey.", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), null, string.Empty, "ToHebrewVillage", "ExitMiddle", string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false, 20f * Vector3.forward, new Vector2(), 0f, 0f, 0f, null, new Vector3(), false, true, true, 1f, true, new Vector3(), string.Empty, null, string.Empty, false, new Vector3(), 1f, false, false);
            // Called right after Aarao's spawn, pairing the "CoinSilver" item with the same
            // "Aarao" id.
            InteractionManager.ThrowItemAfterFirstTalk(null, "Aarao", "CoinSilver");
        }

        // Spawned 5 units left of Aarao, who is 20 forward of his spot, and the donkey 5 right of
        // him, so the three do not overlap.
        CharacterManager.Spawn(null, string.Empty, "MosesYoung", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), null, "Aarao", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.left * 5f, new Vector2(), 0f, 0f, 0f, null, Vector3.forward, false, true, true, 1f, true, new Vector3(), string.Empty, null, string.Empty, true, new Vector3(), 1f, false, false);

        // This id must equal the "Donkey" entries Staging passes to MovingThem, Move and MoveThem.
        var charDonkeyId3 = "Donkey";
        // Apart from the id and the right-hand offset, this call differs from Moses's spawn in two
        // arguments: new Vector3() instead of Vector3.forward, and false instead of true near the
        // end.
        CharacterManager.Spawn(null, string.Empty, charDonkeyId3, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, string.Empty, string.Empty, null, null, null, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), null, "Aarao", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, -1, false, string.Empty, string.Empty, string.Empty, string.Empty, false, Vector3.right * 5f, new Vector2(), 0f, 0f, 0f, null, new Vector3(), false, true, true, 1f, true, new Vector3(), string.Empty, null, string.Empty, false, new Vector3(), 1f, false, false);

        yield return Waiting(0.2f);
    }

    /// <summary>
    /// Only the awaited calls hold this coroutine, so each following step waits for them.
    /// </summary>
    public override IEnumerator Staging()
    {
        // These ids must match spawned characters; "Moses" here differs from the "MosesYoung" id
        // used at spawn.
        // Awaited, so the group finishes moving 10 units forward before the donkey leaves.
        yield return MoveManager.MovingThem(0.0f, string.Empty, string.Empty, string.Empty, 5f, null, new string[] { "Donkey", "Aarao", "Moses" }, null, null, new Vector3(), new Vector3(), null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, Vector3.forward * 10f, null, Space.World, 0f, false, false, false, 1f, false, 5f, null, new Vector3(), null, false);

        // An int literal converted to float; only the donkey's Move uses it.
        float delay = 3;

        var nickname = "Donkey";
        // Works out to (-15, 0, -4): fifteen units left and four back.
        var offset = Vector3.back * 4f + Vector3.left * 15f;

        // The donkey's move starts after a 3 second delay, running alongside the player's control
        // of Moses because it is not awaited.
        MoveManager.Move(delay, null, string.Empty, nickname, new Vector3(), null, null, string.Empty, null, "ToMiddleDesert", "ExitMiddle", string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, offset, 0f, new Vector3(), Space.World, null, false, true, false, 4f, false, null, new Vector3(), false, false);

        // The start and end entries are both "ExitMiddle", with "ToMiddleDesert" between them.
        string[] chunksPosAndSpotScenario = { "ExitMiddle", "ToMiddleDesert", "ExitMiddle" };
        // The offset Vector3.left * 15f matches the donkey's x offset, so both end on the same
        // side before the choice.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, chunksPosAndSpotScenario, new Vector3(), Vector3.left * 15f, null, null, null, string.Empty, string.Empty, null, string.Empty, null, null, 8f, "Vá rumo o deserto ao extremo leste", "Go to the desert at east", true, string.Empty, false);
        // Starts only after GameplayMoving completes, so the camera follows "Moses" from wherever
        // the player left him.
        CameraFollow.CamFollow(false, null, "Moses", default, 0.0f, false, false, false);
        // Awaited, and uses the same chunk pair and the same 15-unit left offset as the donkey, so
        // Moses ends level with it on x.
        yield return MoveManager.Moving(0f, null, false, string.Empty, string.Empty, "Moses", new Vector3(), null, null, string.Empty, null, "ToMiddleDesert", "ExitMiddle", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, string.Empty, string.Empty, string.Empty, -1, Vector3.left * 15f, 0f, new Vector3(), Space.World, null, null, false, false, false, 2f, false, string.Empty, null, new Vector3(), false, false);

        // Not awaited; turns Moses toward Vector3.right over 0.5 while the two-second wait runs.
        MoveManager.Look(null, "Moses", null, string.Empty, string.Empty, null, null, string.Empty, new Vector3(), null, false, null, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), Vector3.right, null, false, Space.World, 0.5f, false);

        yield return Waiting(2f);
        // The prompt is given English first here, the reverse of the DataLocalized order. Display
        // names and ids pair by position: "Canaã" with "Canaa", "Mari" with "Mari" and "Midiã"
        // with "Midian".
        yield return ChoiceController.GameplayChoice("Choose the next destination where Moses went.", "Escolha o caminho que o Moisés faz ao sair do Egito.", 2, new string[] { "Canaã", "Mari", "Midiã" }, new string[] { "Canaa", "Mari", "Midian" }, null, 0.3f);
        // Runs only after the choice coroutine returns, so the camera keeps following Moses during
        // the choice.
        CameraFollow.CamStopFollow();

        string[] nicknames = { "Donkey", "Moses" };
        // Both move 30 units right in world space. The call is not awaited, so the next wait is
        // what keeps the stage running while they move.
        MoveManager.MoveThem(0f, string.Empty, string.Empty, 5f, nicknames, string.Empty, null, new Vector3(), null, new Vector3(), null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(), string.Empty, Vector3.right * 30f, Space.World, 0f, false, true, 1f, false, false, null, new Vector3(), false);
        // Three seconds is the only time this coroutine gives the unawaited MoveThem before it
        // ends.
        yield return Waiting(3f);
    }
}
