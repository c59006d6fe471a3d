/*
 * Stages the flies plague in the city. Initializing places the guards and a Hebrew slave in
 * PharaohHall, two townsfolk near the Middle spot of CityMiddle, and four fly effects around that
 * same spot, then starts the dark theme and a looping-sounding fly sound. Staging then runs the
 * scene in order: the townsfolk scream and flee, the guards try and fail, the Hebrew character
 * steps in, and a player task is run over the fly spots. The private GuardsTrying and Defeating
 * coroutines are never called directly; their names are passed as strings to
 * StageManager.Executing and to the task controller.
 */
using UnityEngine;
using System.Collections;

public class Plague4Insects: Stage
{
    public override string StartChunk { get { return ChunkManager.Key.PharaohHall.ToString(); } }
    public override bool allowScenarioCharacters { get { return false; } }

    /// <summary>
    /// Each DataLocalized here and in the dialogue calls takes the Portuguese text first and the
    /// English text second.
    /// </summary>
    public override DataLocalized GetTitle { get { return new DataLocalized("Insetos", "Insects"); } }
    public override DataLocalized GetAbout { get { return new DataLocalized("Moscas tomam conta das ruas e casas.", "Flies take over the streets."); } }

    // ------------------------------------------------------------
    public override IEnumerator Initializing()
    {
        string recipe = "Guard";
        Vector3[] lookArray = new Vector3[] { Vector3.left, Vector3.right };

        // Spawns the "Guards" group in PharaohHall as "Guard" instances; left and right are the
        // look directions handed to them.
        CharacterManager.SpawnMultiple("", recipe, null, "", "", false, null, "", null, "", 0f, "", null, null, "", "Guards", "PharaohHall", "", "", "", Vector3.zero, null, null, Vector3.zero, 0f, 0f, false, false, null, Vector3.zero, lookArray, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, -1, Vector3.zero);

        // The townsfolk who panic use the Egyptian woman recipe.
        recipe = CharacterData.Key.EgyptianWoman.ToString();
        // With the Middle anchor below, this puts the townsfolk 25 units along +z from that spot.
        Vector3 offset = new Vector3(0f, 0f, 25f);
        Vector2[] offsetsXZ = new Vector2[] { new Vector2(0f, 0f), new Vector2(-5f, 0f) };
        // Paired by index with the two xz offsets: the first townsperson looks back and the second
        // forward.
        lookArray = new Vector3[] { Vector3.back, Vector3.forward };
        Vector3 look = Vector3.left;
        // Points the opposite way to the 20-unit backward camera move that opens Staging.
        Vector3 camFollowInstantOffset = Vector3.forward * 20f;

        // Townsfolk stand 25 units forward of the Middle spot in CityMiddle, at two xz offsets 5
        // units apart on x.
        CharacterManager.SpawnMultiple("", recipe, null, "", "", false, null, "", null, "", 0f, "", null, null, "", "", "", "Middle", "CityMiddle", "", offset, null, offsetsXZ, Vector3.zero, 0f, 0f, false, false, null, look, lookArray, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 1, camFollowInstantOffset);

        // A single Hebrew slave is spawned next. The offset puts it 40 units along -z from the
        // Well spot in PharaohHall, facing +z.
        recipe = CharacterData.Key.HebrewSlave.ToString();
        offset = Vector3.back * 40f;
        look = Vector3.forward;

        CharacterManager.Spawn(null, "", recipe, "", "", "", "", null, "", null, "Racket", "", null, null, null, null, null, null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", Vector3.zero, null, "", "Well", "PharaohHall", "", "", "", Vector3.zero, "", "", "", -1, false, "", "", "", "", false, offset, new Vector2(), 0f, 0f, 0f, null, look, false, true, true, 1f, true, Vector3.zero, "", null, "", false, Vector3.zero, 1f, false, false);

        string flyeffect = EffectData.Key.Flies.ToString();
        // Four fly effects sit 5 units up from the Middle spot of CityMiddle: 30 units along +y of
        // the xz plane and 17 units in each other direction. Staging passes the same four offsets
        // to the task call, so the two arrays must change together.
        EffectManager.SpawnMultiple(flyeffect, Vector3.zero, Vector3.up * 5f, null, new Vector2[] { Vector2.up * 30f, Vector2.down * 17f, Vector2.left * 17f, Vector2.right * 17f }, null, "Middle", "CityMiddle", null, null, "", "", -1);

        SoundManager.PlayBackground(SoundData.Key.DarkTheme.ToString());
        // Stopped under the same key once the task in Staging returns.
        SoundManager.PlayAudio(SoundData.Key.Flies.ToString(), null, 0.5f);
        yield return Waiting(0.2f);
    }

    // ------------------------------------------------------------
    public override IEnumerator Staging()
    {
        // Because this is yielded, the camera finishes its move before anyone turns or speaks.
        yield return CameraMovement.CamMovingDir(Vector3.back * 20f, -1, 5f);
        // Turns the two townsfolk by the names Egyptian_0 and Egyptian_1, one facing back and one
        // forward, just before their lines.
        MoveManager.Look(null, "", null, "", "", new string[] { "Egyptian_0", "Egyptian_1" }, null, "", Vector3.zero, null, false, null, "", "", "", "", Vector3.zero, Vector3.zero, new Vector3[] { Vector3.back, Vector3.forward }, false, Space.World);
        yield return DialogManager.SayingSequence("Egyptian_0", "Moscas!", "Flies!", "Egyptian_1", "Aaaa", "Ahhh");
        CameraFollow.CamStopFollow();
        // Not yielded, so the townsfolk walk 40 units toward -z while the one-second wait below
        // runs.
        MoveManager.MoveThem(0f, CharacterData.Key.Egyptian.ToString(), "", 5f, null, "", null, Vector3.zero, null, Vector3.zero, null, null, "", "", "", "", "", "", -1, "", "", "", "", Vector3.zero, "", Vector3.back * 40f, Space.World, 0f, true, false, 1f, false, false, null, Vector3.zero, true);
        yield return Waiting(1f);

        // Places the two guards 3 units either side on x of a point 30 units along +z from the
        // Middle spot.
        Vector2[] offsetsXZ = new Vector2[] { new Vector2(3f, 0f), new Vector2(-3f, 0f) };
        yield return MoveManager.MovingThem(0f, "Guard", "", "", 5f, null, null, null, null, Vector3.zero, new Vector3(0f, 0f, 30f), null, offsetsXZ, null, "", "Middle", "CityMiddle", "", "", "", -1, "", "", "", "", Vector3.zero, "", Vector3.zero, null, Space.World, 0f, true, false, false, 1f, false, 5f, null, Vector3.zero, null, false);

        // Runs the GuardsTrying coroutine by name, with the count 3 as its third argument.
        yield return StageManager.Executing("GuardsTrying", null, 3, null);
        yield return DialogManager.SayingSequence("Guard_0", "Não funciona!", "It doesnt work", "Guard_0", "Nunca vamos acabar com todos os insetos", "We can't defeat these flies");

        // The Hebrew character walks up to Guard_0 and is yielded on, so the next look and line
        // wait until it arrives.
        yield return MoveManager.Moving(0f, null, false, "", "", "Hebrew", Vector3.zero, null, null, "Guard_0", null, "", "", "", "", "", "", "", "", "", Vector3.zero, "", "", "", "", -1, Vector3.zero, 0f, Vector3.zero, Space.World, null, null, false, false, false, 7f, false, "", null, Vector3.zero, false, false);

        MoveManager.Look(null, "", null, "", "", new string[] { "Guard_0", "Guard_1" }, null, "", Vector3.zero, null, false, null, "", "", "", "", Vector3.zero, Vector3.back, null, false, Space.World);
        yield return DialogManager.Saying("Hebrew", "É mais fácil com esse bastão que fiz!", "It is easir with this rod");

        // Guard_0 and Guard_1 move 15 units along -z and face +z. This is not yielded, so the
        // narrative text shows while they walk.
        MoveManager.MoveThem(0f, "", "", 5f, new string[] { "Guard_0", "Guard_1" }, "", null, Vector3.zero, null, Vector3.zero, null, null, "", "", "", "", "", "", -1, "", "", "", "", Vector3.zero, "", Vector3.back * 15, Space.World, 0f, false, false, 1f, false, false, null, Vector3.forward, false);
        yield return NarrativeManager.Narrative("Ajude os egípicios acabando com os insetos pela cidade!", "Help the egyptians by defeating all  insects", "", 1f, 5f);

        // TASK ------------------
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects("Hebrew", null, Vector3.zero, "Middle", "CityMiddle", null, null, null, new Vector2[] { Vector2.up * 30f, Vector2.down * 17f, Vector2.left * 17f, Vector2.right * 17f }, "", "", "", "", "", "", null, "", "", "Insetos", "Insects", 6, "KillFly", true, true, true, true, null, "Defeating", null, "", 10f, null, "", "", "", "", false, true, true, "Ache os focos de insetos e mate todos com sua raquete.", "Find focus of insects and kill them with yout racket.");
        SoundManager.StopAudio(SoundData.Key.Flies.ToString());

        // Waits for the player's free movement to finish, then pauses 2 seconds before the closing
        // line.
        yield return MoveManager.WaitingGameplayMove();
        yield return Waiting(2f);

        yield return DialogManager.Saying("Hebrew", "Pronto toda a cidade está livre das moscas!", "Alright we are all safe from flies");
    }

    // ------------------------------------------------------------
    IEnumerator GuardsTrying()
    {
        CharacterManager.GestureStart("", null, "Guard", "", null, null, null, "Throw");
        yield return Waiting(0.5f);
        MoveManager.Look(null, "", null, "Guard", "", null, null, "", Vector3.zero, null, false, null, "", "", "", "", Vector3.zero, Vector3.zero, null, true, Space.World, 0.5f);
        yield return Waiting(0.2f);
    }

    /// <summary>
    /// Named by string in the task call in Staging. It moves the Hebrew character toward Flies,
    /// using 2 as its distance or speed argument, then plays the KillingFlies action.
    /// </summary>
    IEnumerator Defeating()
    {
        yield return MoveManager.Moving(0f, null, false, "", "", "Hebrew", Vector3.zero, null, null, "", null, "", "", "", "", "", "", "", "", "", Vector3.zero, "", "Flies", "", "", -1, Vector3.zero, 0f, Vector3.zero, Space.World, null, null, false, false, false, 2f, false, "", null, Vector3.zero, false, false);
        // The fourth argument is raised to 5 only for the KillingFlies action and set back to 0.2
        // after it. If the action never ends, the value stays at 5.
        MoveManager.SetCharacterAttributes("Hebrew", null, 0f, 5f, 1f, 0f, false);
        yield return CharacterManager.Actioning("action", "KillingFlies", "nickname", "Hebrew");
        MoveManager.SetCharacterAttributes("Hebrew", null, 0f, 0.2f, 1f, 0f, false);
    }
}
