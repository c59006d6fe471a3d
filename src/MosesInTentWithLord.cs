/*
 * A stage that starts in the MosesTent chunk. Initializing turns on the tent prop, spawns Moses
 * and fifteen Hebrews from the "Entrance" spot, and puts a fire effect at the "Brasero" spot. It
 * also creates a character nicknamed "Lord" at that same spot and starts the fire sound. Staging
 * pans the camera toward the brasier and has Moses plead. Moses then walks to the Brasero under
 * GameplayMoving, turns to face the Lord when called, and kneels through a scripted exchange. The
 * TouchGround gesture is started twice and stopped only at the end.
 */
using System.Collections;
using UnityEngine;

public class MosesInTentWithLord : Stage
{
    public override string StartChunk => "MosesTent";

    public override DataLocalized GetTitle => new DataLocalized(
        "Moisés conversa com o senhor",
        "Moses talks with the Lord"
        );

    public override DataLocalized GetAbout => new DataLocalized(
        "Moisés conversa com o senhor",
        "Moses talks with the Lord"
        );

    public override IEnumerator Initializing()
    {
        // ACTORS

        ScenarioManager.SetPropActive(chunk: "MosesTent", prop: "MosesTent", on: true);

        // Moses is given both a position of (-8, 0, 0) and an offset of (-30, 0, 0) from
        // "Entrance". He faces right, the way the camera later pans.
        CharacterManager.Spawn(
                recipe: "Moses",
                position: Vector3.left * 8,
                look: Vector3.right,
                offset: Vector3.left * 30,
                spot: "Entrance",
                spotScenario: "MosesTent",
                randomLook: false
            );

        // Fifteen characters are drawn at random from the two recipes, all facing right like
        // Moses.
        CharacterManager.SpawnMultiple(
            randomRecipes: new string[2]
            {
                "HebrewMan",
                "HebrewWoman"
            },
            offset: Vector3.left * 20,
            look: Vector3.right,
            spot: "Entrance",
            spotScenario: "MosesTent",
            randomOffsetRangeMax: 10,
            total: 15
            );

        CharacterManager.GestureStart(nickname: "Moses", gesture: "TouchGround");

        EffectManager.SpawnEffect(id: "FireLarge", spot: "Brasero", spotScenario: "MosesTent");

        // The "Lord" nickname used by the later dialogue comes from this call. It is placed at the
        // same Brasero spot as the fire effect.
        CharacterManager.CreateCharacter("Lord", "Senhor", "Brasero", "MosesTent");

        SoundManager.PlayAudio("Fire", null, 0.5f, -1f);
        yield return Waiting(0.5f);
    }

    public override IEnumerator Staging()
    {
        // The camera pans 30 units right, the same distance as the Vector3.left * 30 offset Moses
        // was spawned with.
        yield return CameraMovement.CamMovingDir(Vector3.right * 30, -1f, 5);

        yield return DialogManager.Saying(
            nickname: "Moses",
            bra: "Senhor! Por favor nos ajude!",
            usa: "Lord! Help us please!");

        CameraManager.SetCamSettings(-1f, -1f, false, false, false, null);

        // This walk is awaited, so the Lord's call only plays once Moses has reached the Brasero
        // spot.
        yield return MoveManager.GameplayMoving
            (
            nickname: "Moses",
            spot: "Brasero",
            spotScenario: "MosesTent"
            );

        yield return DialogManager.Saying(
            nickname: "Lord",
            bra: "Moisés! Moisés!",
            usa: "Moses! Moses!");

        // Moses turns to the Lord before the TouchGround gesture is started again.
        yield return MoveManager.Looking(nickname: "Moses", toNickname: "Lord");

        CharacterManager.GestureStart(nickname: "Moses", gesture: "TouchGround");

        // Entries are laid out as triples of speaker nickname, Portuguese line and English line,
        // seven triples and 21 strings in all. New lines must keep that grouping so each speaker
        // stays next to its text.
        yield return DialogManager.SayingSequence(new string[]
            {
                "Lord",  "Povo precisa de um local sagrado para louvar",                  "You need sacred place to pray",
                "Lord",  "E me farão um santuário",                                        "Let them construct a sanctuary for Me",
                "Lord",  "Para que eu possa habitar no meio deles.",                       "That I may dwell among them.",
                "Lord",  "Segundo tudo o que eu te mostrar para modelo do tabernáculo",    "According to all that I am going to show you",
                "Lord",  "e para modelo de todos os seus móveis, assim mesmo o fareis.",   "as the pattern of the tabernacle and the pattern of all its furniture",
                "Moses", "Sim senhor!",                                                    "Yes Sir!",
                "Moses", "Mãos a obra!",                                                   "Lets work "
            });

        // The gesture started in Initializing and again before the dialogue is stopped only here,
        // after the whole sequence.
        CharacterManager.GestureStop(nickname: "Moses", gesture: "TouchGround");
        yield return Waiting(2f);
    }
}
