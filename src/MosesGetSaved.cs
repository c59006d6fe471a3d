using System.Collections;
using UnityEngine;
/// <summary>
/// Scripted stage: two siblings on the beach, the baby's crying draws guards, and Aarao delays them
/// with a button-mashing push. The dialog arrays are read in threes: speaker name, Portuguese line,
/// English line. A line must always have all three entries, or every later speaker shifts.
/// </summary>
public class MosesGetSaved : Stage
{
    public MosesGetSaved() { }

    /// <summary>
    /// Must match the chunk name passed to every Spawn and SpawnMultiple call below, or the
    /// characters are placed in a different chunk than the one the stage starts in.
    /// </summary>
    public override string StartChunk => "HebrewBeach";

    public override DataLocalized GetTitle => new DataLocalized("Um bebê é Salvo", "The baby is saved");

    public override DataLocalized GetAbout => new DataLocalized("Um bebê é salvo pelos seus irmãos Aarão e Miriam", "Aarao and Miriam saved his little brother");

    /// <summary>
    /// Both siblings are spawned here, before Staging runs, because Staging addresses them by name
    /// as soon as it starts.
    /// </summary>
    public override IEnumerator Initializing()
    {
        // "Miriam" and "Aarao" are the names that Staging, the Look calls and the dialog speakers
        // use. Miriam is the only character given "CarriedBaby", so she is the one holding the
        // baby, 18 units ahead of the beach spot.
        CharacterManager.Spawn(recipe: "Miriam", add_item: "CarriedBaby", spot: "Beach", spotScenario: "HebrewBeach", offset: Vector3.forward * 18, look: Vector3.forward);

        // Aarao stands 45 units ahead of the beach spot, facing back, and the camera follows him
        // at once from 20 units back.
        CharacterManager.Spawn(recipe: "Aarao", spot: "Beach", spotScenario: "HebrewBeach", offset: Vector3.forward * 45, look: Vector3.back, camFollowInstant: true, camFollowInstantOffset: Vector3.back * 20);

        // A short wait so that both spawns can settle before the stage continues.
        yield return Waiting(0.1f);
    }

    /// <summary>
    /// This runs as a single coroutine. Each yielded Moving, GameplayMoving, Looking, dialog and
    /// push waits for the previous one to finish. Look and MoveThem are not yielded, so they run
    /// alongside whatever comes next.
    /// </summary>
    public override IEnumerator Staging()
    {
        // Aarao walks 20 units back in world space.
        yield return MoveManager.Moving(nickname: "Aarao", dir: Vector3.back * 20);

        // Not yielded, so Aarao keeps facing Miriam while the dialog below plays; with both set,
        // Miriam then turns to him too.
        MoveManager.Look(nickname: "Aarao", toNickname: "Miriam", both: true);

        // The crying starts before the dialog that reacts to it. It is stopped after Miriam agrees
        // to keep the baby quiet, then played again when the guard hears it.
        SoundManager.PlayAudio("BabyCrying", null, 0.5f, -1f);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Miriam", "Aarão! Lá vem os soldados! Querem matar meu menino!", "Aarao! The soldiers are coming!",
            "Miriam", "Me ajuda Arão! Vou me esconder!", "Help me Aarao! I am going to hide!"
        });

        // Miriam moves 10 units back to hide, half Aarao's walk.
        yield return MoveManager.Moving(nickname: "Miriam", dir: Vector3.back * 10);

        // The later steps address a guard as "Guard_0", so that name has to match one of the
        // characters this call creates: guards 60 units ahead of the beach spot, 1.3 to either side,
        // facing back.
        CharacterManager.SpawnMultiple(recipe: "Guard", spot: "Beach", spotScenario: "HebrewBeach", offset: Vector3.forward * 60,
            offset_arrayxz: new Vector2[] { new Vector2(1.3f, 0), new Vector2(-1.3f, 0) }, look: Vector3.back);

        // Not yielded, so the guards walk 15 units back during the following dialog.
        MoveManager.MoveThem(nickname: "Guard", dir: Vector3.back * 15);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Aarao", "Não deixe o bebê chorar!", "Do not let the baby cry!",
            "Aarao", "Se não perceberão", "Otherwise they will come to take the baby!",
            "Miriam", "Certo", "Right"
        });

        // Stopped here, once the baby is quiet, so the guards' question later follows the second
        // PlayAudio rather than a sound that never stopped.
        SoundManager.StopAudio("BabyCrying");

        // Blocks until the player brings Aarao within 4 units of "Guard_0". Nothing after this runs
        // until the player does; the two strings are the on-screen instruction in each language.
        yield return MoveManager.GameplayMoving(nickname: "Aarao", toNickname: "Guard_0", destArea: 4f,
            helpbra: "Vá atrasar os soldados para que a Miriam se esconda!", helpusa: "Go delay the soldiers so Miriam can save the baby.");

        // The 1.5-unit left offset places Aarao beside "Guard_0" rather than on top of him.
        yield return MoveManager.Moving(nickname: "Aarao", toNickname: "Guard_0", offset: Vector3.left * 1.5f, stoppingDistance: 1.5f);

        // Aarao turns to face "Guard_0" for the interrogation. Like the first Look, this is not
        // yielded.
        MoveManager.Look(nickname: "Aarao", toNickname: "Guard_0");

        // Aarao then turns forward; this is yielded, so the interrogation dialog waits until the
        // turn completes.
        yield return MoveManager.Looking(nickname: "Aarao", dir: Vector3.forward);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Guard_0", "Você Hebreu!", "You Hebrew!",
            "Guard_0", "Tem algum bebê na tua casa?", "Is there any baby in your house?",
            "Aarao", "Não!", "No!",
            "Aarao", "Na Na Na minha casa não!", "No! T-T-T-There is none!",
            "Aarao", "Aqui só tem eu e minha irma Miriã, filhos de Joquebede.", "I live only with my sister Miriam and our mother Joquebede."
        });

        // The crying restarts mid-conversation. The two-second wait lets it be heard before the
        // guard asks about the noise.
        SoundManager.PlayAudio("BabyCrying", null, 0.5f, -1f);
        yield return Waiting(2);

        yield return DialogManager.SayingSequence(new string[]
        {
            "Guard_0", "O que é esse barulho?", "What is this noise?",
            "Aarao", "Barulho? Não ouvi nada!", "Noise? I didn't heard anything!"
        });

        // The instruction stays for 5 seconds before the push begins, so the player has read it
        // when input starts to count.
        yield return NarrativeManager.Narrative("Aperte rápido para segurar os soldados!", "Press fast repeatedly to hold the soldiers", string.Empty, 1f, 5f);

        // Aarao holds the group named "Guard" (the name SpawnMultiple gave above, not a single
        // guard), which pushes world-back.
        yield return PushController.GameplayPushing(nickname: "Aarao", nicknameThemAgainst: "Guard", direction: Vector3.back);

        // The crying is stopped only after the push ends. It is started twice in this stage and
        // stopped twice, so any new early exit before this line leaves it playing.
        SoundManager.StopAudio("BabyCrying");
    }
}
