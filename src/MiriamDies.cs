/*
 * Sets up and plays a scripted scene in the MountNeboEntrance chunk. Initializing places Moses,
 * Joshua and Aarao around the MosesTent spot, and Miriam with six random Hebrews around
 * MiriamTent. It then marks Miriam dead and fades the sky. Staging plays the dialogue, walks Aarao
 * and then Moses over to Miriam, and ends with Moses kneeling beside her. Each step in Staging is
 * yielded in turn.
 */
using System.Collections;
using UnityEngine;

public class MiriamDies : Stage
{
    public override string StartChunk => "MountNeboEntrance";
    /// <summary>
    /// Every DataLocalized and dialogue pair in this class gives the Portuguese text first and the
    /// English text second.
    /// </summary>
    public override DataLocalized GetTitle => new DataLocalized("A Seca das fontes de água.", "The draught of Wells");
    public override DataLocalized GetAbout => new DataLocalized("Fontes de água secam.", "Water sources dries up.");

    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(recipe: "Moses", position: Vector3.left,
                               spot: "MosesTent", spotScenario: "MountNeboEntrance");
        // Joshua uses the same spot and position as Moses but is shifted four units back from it.
        CharacterManager.Spawn(recipe: "Joshua", offset: Vector3.back * 4, position: Vector3.left,
                               spot: "MosesTent", spotScenario: "MountNeboEntrance");
        CharacterManager.Spawn(recipe: "Aarao", offset: Vector3.left * 30f,
                               spot: "MosesTent", spotScenario: "MountNeboEntrance");
        CharacterManager.Spawn(recipe: "Miriam",
                               spot: "MiriamTent", spotScenario: "MountNeboEntrance");
        // Six extras are drawn at random from the two recipes and placed within ten units of
        // Miriam's tent.
        CharacterManager.SpawnMultiple(randomRecipes: new string[] { "HebrewMan", "HebrewWoman" },
                                       total: 6, randomOffsetRangeMax: 10f,
                               spot: "MiriamTent", spotScenario: "MountNeboEntrance");
        MoveManager.Look(nicknames: new string[] { "Moses", "Miriam", "Joshua", "Aarao" }, toNickname: "Miriam");
        // Miriam is marked dead during setup, before any dialogue runs, so Staging begins with her
        // already in that state.
        CharacterManager.SetDeath("Miriam", dead: true);
        WeatherManager.FadeSky("VerySunny");
        yield return Waiting(0.1f);
    }

    public override IEnumerator Staging()
    {
        yield return DialogManager.SayingSequence(
        "Moses", "O sol só parece crescer...", "The sun seems only to get bigger...",
        "Joshua", "Estou ficando preocupado", "I am a bit worried",
        "Joshua", "A última fonte de água está acabando.", "The last source of water is running out.",
        "Moses", "Não se preocupe, irei chamar Miriam minha irmã", "Worry no more, I will call my sister Miriam.",
        "Moses", "Ela é boa para achar fontes de água limpa.", "She is good for finding good sources of clean water.");

        yield return MoveManager.Moving(nickname: "Aarao", toNickname: "Moses");
        yield return DialogManager.SayingSequence(
        "Aarao", "MOISÉS!!", "MOSES!!",
        "Aarao", "É a Miriam! Ela não está bem!", "It is Miriam! She is not feeling well!");

        // Moses walks through GameplayMoving rather than Moving. After that the camera is pointed
        // at Miriam and Moses is turned to face her before the gesture starts.
        yield return MoveManager.GameplayMoving(nickname: "Moses", toNickname: "Miriam");
        CameraFollow.CamFollow(false, null, "Miriam");
        MoveManager.Look(nickname: "Moses", toNickname: "Miriam");
        CharacterManager.GestureStart("Moses", gesture: "TouchGround");
        yield return DialogManager.Saying("Moses", "Miriam...Não...", "Miriam...No...");
        yield return Waiting(2f);
    }
}
