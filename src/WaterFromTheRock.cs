using System.Collections;
using UnityEngine;

/// <summary>
/// Stage subclass for the rock-striking scene, ending with the narrated choice of a successor.
/// </summary>
public class WaterFromTheRock : Stage
{
    public override string StartChunk => "MountNeboEntrance";
    public override DataLocalized GetTitle => new DataLocalized("Água da rocha.", "Water from rock.");
    public override DataLocalized GetAbout => new DataLocalized("Deus escolhe um novo líder para hebreus concluírem sua jornada.", "Lord chooses a new leader to guide the hebrews.");

    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(npcName: "Moses", position: Vector3.left,
                               chunk: "Middle", neighboorChunk: "MountNeboEntrance", isPlayer: true);
        CharacterManager.Spawn(npcName: "Aarao", offset: Vector3.forward * 4 + Vector3.right * 2,
                               chunk: "Middle", neighboorChunk: "MountNeboEntrance");
        
        // The crowd is spawned at the rock, centred ten units left and facing that centre; the
        // dialogue speakers Hebrew_0 and Hebrew_1 are expected to come from this crowd.
        CharacterManager.SpawnMultiple(prefabs: new string[] { "HebrewMan", "HebrewWoman" },
                                       isDead: false, number: 8, lastIndex: 1, deadIndex: -1, range: 8f,
                               chunk: "RockToBreak", neighboorChunk: "MountNeboEntrance", positionFocus: Vector3.left * 10f, centerRange: 4f, lookToCenter: true);

        WeatherManager.FadeSky("VerySunny");
        yield return Waiting(0.1f);
    }

    public override IEnumerator Staging()
    {
        yield return DialogManager.SayingSequence(
            "Hebrew_0", "Onde tem água Moisés?!", "Where is the water Moses?!",
            "Hebrew_1", "Nunca vamos chegar a terra prometida se morrermos de sede!", "We never going to get to the promised land dead!",
            "Hebrew_0", "E será que ela existe mesmo?!", "Does it really exits?!",
            "Moses", "Aghrrr", "Aghrrr");

        // Moses is moved by script, not by the player, so the walk to the rock cannot be skipped.
        yield return MoveManager.Moving(startUpOf: "Moses", chunk: "RockToBreak", neighboorChunk: "MountNeboEntrance", isPlayer: false);


        // After Moses arrives, the crowd closes in around him within an eight-unit radius.
        yield return MoveManager.MovingThem(endUpOf: "Moses", speedOf: 5, chunk: "RockToBreak", neighboorChunk: "MountNeboEntrance", radiusCenter: 8f, radiusOldDistance: 4f);
        CharacterManager.GestureStart("Moses", gesture: "Throw");

        yield return Waiting(1f);

        // The two Self-space rotations around the cry turn Moses back and forth before the second
        // strike; removing one leaves him facing a different way when the water appears.
        yield return MoveManager.Looking(StatementOff: "Moses", rotation: Vector3.back, space: Space.Self);
        yield return DialogManager.Saying("Moses", "Aghrrr", "Aghrrrr");
        yield return MoveManager.Looking(StatementOff: "Moses", rotation: Vector3.back, space: Space.Self);

        CharacterManager.GestureStart("Moses", gesture: "Throw");
        SoundManager.PlayAudio("Explosion");
        // Water spawns one and a half units below the chunk origin so it rises from the rock base,
        // together with the strike sound and gesture.
        EffectManager.SpawnEffect(effect: "WaterEffect", chunk: "RockToBreak", neighboorChunk: "MountNeboEntrance", position: Vector3.down * 1.5f);
        yield return DialogManager.SayingSequence("Moses", "Ah! Veja! Pegue toda água que quiser agora!", "Ah! See! Take all the water you want now!",
            "Moses", "Vou para minha tenda agora, não me pertubem.", "I am going to my tent now, do not disturb.");

        // Control returns to the player for the walk to the tent; the narration waits until Moses
        // gets there.
        yield return MoveManager.GameplayMoving(statementOff: "Moses", radiusCenter: 8f, chunk: "MosesTent", neighboorChunk: "MountNeboEntrance");
        CameraFollow.CamFollow(false, null, "Moses");
        CharacterManager.GestureStart("Moses", gesture: "TouchGround");
        yield return NarrativeManager.NarrativeSequence("Moisés, Moisés", "Moses, Moses",
            "Não és honrado a entrar a terra sagrada", "You are not worthy to enter the sacred land",
            "Escolha seu sucessor e esteja em paz no topo do Monte Nebo.", "Choose you successor and be in piece on the top of Mount Nebo.");

        yield return DialogManager.Saying("Moses", "Meu Deus.", "My Lord.");
        // Ends the kneeling gesture begun before the narration, so Moses is left standing when the
        // stage finishes.
        CharacterManager.GestureStop("Moses", gestureOff: "TouchGround");
    }
}
