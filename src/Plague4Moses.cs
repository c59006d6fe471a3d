/*
 * Plays Moses' warning to the Pharaoh before the flies plague. Initializing spawns Moses, Miriam
 * and AaraoWithStaff at FarPharaoh in PharaohPalace. Staging then alternates player-driven steps
 * with dialogue. These steps are walking near the Pharaoh, finding the Plague4 scroll in
 * CityMiddle, returning to Aarao and the plague gameplay. The dialogue includes a guard routine
 * run through ScenarioManager. It ends with Aarao's raised hand, the dark theme and a confirm
 * sound, spaced by fixed waits.
 */
using UnityEngine;
using System.Collections;

public class Plague4Moses: Stage
{
    /// <summary>
    /// PharaohPalace is also the chunk used for the spawn spot and for the ScenarioManager call in
    /// Staging.
    /// </summary>
    public override string StartChunk { get { return ChunkManager.Key.PharaohPalace.ToString(); } }

    public override DataLocalized GetTitle { get { return new DataLocalized("A Quarta Praga", "The Fourth Plague"); } }
    public override DataLocalized GetAbout { get { return new DataLocalized("Depois da terceira praga o povo reclama com faraó mas ele persiste", "People complain about the pharaoh but he persists."); } }
    public override IEnumerator Initializing()
    {
        // Spawn offsets by index for the three names below: Moses at (0,0), Miriam 3 units along
        // +x, and AaraoWithStaff at (-3,-2).
        Vector2[] offsetsXZ = new Vector2[] { new Vector2(0f, 0f), new Vector2(3f, 0f), new Vector2(-3f, -2f) };
        Vector3 look = Vector3.forward;
        CharacterManager.SpawnMultiple("", "", new string[] { "Moses", "Miriam", "AaraoWithStaff" }, "", "", false, null, "", null, "", 0f, "", null, null, "", "", "", "FarPharaoh", "PharaohPalace", "", Vector3.zero, null, offsetsXZ, Vector3.zero, 0f, 0f, false, false, null, look, null, Vector3.zero, "", null, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1f, false, 0, 1, 0, Vector3.zero);
        yield return Waiting(0.1f);
    }

    public override IEnumerator Staging()
    {
        // The player moves Moses to NearPharaoh in PharaohPalace, with 8 as the range or limit
        // argument. The turn and dialogue below run only after this returns.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, "", "", "", "NearPharaoh", "PharaohPalace", "", null, Vector3.zero, Vector3.zero, null, null, null, "", "", null, "", null, null, 8f, "Mova próximo ao Faraó", "Move near Pharaoh", true);
        MoveManager.Look(null, "Moses", null, "", "", null, null, "", Vector3.zero, null, false, null, "Pharaoh", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World);

        yield return DialogManager.SayingSequence("Moses", "Deixai o meu povo ir para que sirva nosso Deus!", "Let my people go so we can adore our lord!", "Pharaoh", "Simples piolhos não irão me amedrontar.", "I am not afraid with these stupid lices.", "Moses", "Mais uma Vez Aviso que uma praga irá vir.", "Once more I advise you against it Pharaoh.");

        // Runs the MovingGuardsNearPharaoh routine on the PharaohPalace chunk and waits for it
        // before the Pharaoh's reply.
        yield return ScenarioManager.Executing(ChunkManager.Key.PharaohPalace.ToString(), "MovingGuardsNearPharaoh");

        yield return DialogManager.Saying("Pharaoh", "Já falei e não volto atrás, minha palavra é Lei!", "I won't back my words, what I say is law!");
        yield return DialogManager.Saying("Moses", "Preciso achar o pergaminho da Quarta Praga!", "I need to find the scroll for the Fourth plague!");

        // Player task for finding the Plague4 item, anchored at Middle in CityMiddle.
        yield return FindItem.GameplayFindItem("Moses", Itens.Key.Plague4.ToString(), true, true, "Middle", "CityMiddle", Vector3.zero, Vector3.zero, null, "Ache o pergaminho da Quarta Praga no Meio da Cidade Egípicia.", "Find the scroll for the Third Plague at Middle of Egypt's City.");

        yield return DialogManager.Saying("Moses", "Estou Pronto!", "I am ready!");

        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, "Aarao", "", "", "", "", "", null, Vector3.zero, Vector3.zero, null, null, null, "", "", null, "", null, null, 8f, "Volte para seus irmãos Aarão e Miriam.", "Comeback to your simblings Aarao and Miriam.", true);

        // Runs the plague gameplay with the argument 3 before the summoning dialogue.
        yield return The10Plagues.GameplayPlagues(3);

        yield return DialogManager.SayingSequence("Moses", "Moscas pairão sobre todos egípicios!", "Flies are going to take over egypt!", "Moses", "Aarão levante sua mão e assim a terceira praga virá", "Aarao, raise your hands to summon the flies", "Aarao", "Farei", "Right");

        // After the dialogue, Aarao raises his hand at 1 second. The dark theme starts right after
        // that, and the confirm sound plays at 3 seconds, followed by a further 3-second hold.
        yield return Waiting(1f);
        CharacterManager.GestureStart("Aarao", null, "", "", null, null, null, "RaiseHand");

        SoundManager.PlayBackground(SoundData.Key.DarkTheme.ToString());
        yield return Waiting(2f);

        SoundManager.PlayAudio(SoundData.Key.Confirm.ToString(), null, 0.5f);
        yield return Waiting(3f);
    }
}
