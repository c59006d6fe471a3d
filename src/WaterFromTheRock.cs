/*
 * Sets up and plays a scripted scene in the MountNeboEntrance chunk. Initializing places Moses and
 * Aarao at the Middle spot, puts eight random Hebrews near RockToBreak and fades the sky. Staging
 * then runs the crowd's complaint and sends Moses and then everyone else to the rock. It plays the
 * strike with a gesture, a sound and a water effect. Moses then walks to his tent, where a
 * narrative sequence and a closing line end the scene.
 */
using System.Collections;
using UnityEngine;

public class WaterFromTheRock : Stage
{
    public override string StartChunk => "MountNeboEntrance";
    public override DataLocalized GetTitle => new DataLocalized("Água da rocha.", "Water from rock.");
    public override DataLocalized GetAbout => new DataLocalized("Deus escolhe um novo líder para hebreus concluírem sua jornada.", "Lord chooses a new leader to guide the hebrews.");

    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(recipe: "Moses", position: Vector3.left,
                               spot: "Middle", spotScenario: "MountNeboEntrance");
        // Aarao stands four units forward and two units right of the Middle spot, while Moses is
        // placed at Vector3.left.
        CharacterManager.Spawn(recipe: "Aarao", offset: Vector3.forward * 4 + Vector3.right * 2,
                               spot: "Middle", spotScenario: "MountNeboEntrance");
        
        // The crowd is spawned around the rock, centred ten units left; the dialogue speakers
        // Hebrew_0 and Hebrew_1 are expected to come from this crowd.
        CharacterManager.SpawnMultiple(randomRecipes: new string[] { "HebrewMan", "HebrewWoman" },
                                       total: 8, randomOffsetRangeMax: 8f,
                               spot: "RockToBreak", spotScenario: "MountNeboEntrance", offset: Vector3.left * 10f, randomOffsetRangeMin: 4f);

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

        // Moses reaches the rock first, and only then does the crowd follow.
        yield return MoveManager.Moving(nickname: "Moses", spot: "RockToBreak", spotScenario: "MountNeboEntrance");


        // Everyone except Moses converges on the rock, each with a random offset of up to eight
        // units, and stops four units short of it.
        yield return MoveManager.MovingThem(exceptNickname: "Moses", spot: "RockToBreak", spotScenario: "MountNeboEntrance", randomOffsetRange: 8f, stoppingDistance: 4f);
        CharacterManager.GestureStart("Moses", gesture: "Throw");

        yield return Waiting(1f);

        // Space.Self makes Vector3.back relative to Moses' own facing rather than to world axes.
        yield return MoveManager.Looking(nickname: "Moses", dir: Vector3.back, dirSpace: Space.Self);
        yield return DialogManager.Saying("Moses", "Aghrrr", "Aghrrrr");
        yield return MoveManager.Looking(nickname: "Moses", dir: Vector3.back, dirSpace: Space.Self);

        CharacterManager.GestureStart("Moses", gesture: "Throw");
        SoundManager.PlayAudio("Explosion");
        // Water spawns one and a half units below the rock spot so it rises from the rock base,
        // together with the strike sound and gesture.
        EffectManager.SpawnEffect(id: "WaterEffect", spot: "RockToBreak", spotScenario: "MountNeboEntrance", offset: Vector3.down * 1.5f);
        yield return DialogManager.SayingSequence("Moses", "Ah! Veja! Pegue toda água que quiser agora!", "Ah! See! Take all the water you want now!",
            "Moses", "Vou para minha tenda agora, não me pertubem.", "I am going to my tent now, do not disturb.");

        // Once Moses reaches his tent, the camera is set to follow him for the final exchange.
        yield return MoveManager.GameplayMoving(nickname: "Moses", destArea: 8f, spot: "MosesTent", spotScenario: "MountNeboEntrance");
        CameraFollow.CamFollow(false, null, "Moses");
        CharacterManager.GestureStart("Moses", gesture: "TouchGround");
        // The narrative text comes in Portuguese and English pairs, three pairs in all.
        yield return NarrativeManager.NarrativeSequence("Moisés, Moisés", "Moses, Moses",
            "Não és honrado a entrar a terra sagrada", "You are not worthy to enter the sacred land",
            "Escolha seu sucessor e esteja em paz no topo do Monte Nebo.", "Choose you successor and be in piece on the top of Mount Nebo.");

        yield return DialogManager.Saying("Moses", "Meu Deus.", "My Lord.");
        // This ends the TouchGround gesture that began just before the narrative, so Moses does
        // not stay kneeling after the scene.
        CharacterManager.GestureStop("Moses", gesture: "TouchGround");
    }
}
