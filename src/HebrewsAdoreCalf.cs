/*
 * Plays a scripted story stage with a title and description in Portuguese and English.
 * Initializing enables the camp and calf props at the mountain entrance, then places the named
 * characters and a crowd of Hebrews around the GoldenCalf spot. Staging then runs camera moves,
 * narration and dialogue one after another, ending with Moses throwing and breaking the law
 * tablets. Staging refers to characters and items by the ids that Initializing creates
 * ("Hebrew_0", "Moses", "TenLawsRock"), so it depends on Initializing having run first.
 */
using System.Collections;
using UnityEngine;

public class HebrewsAdoreCalf : Stage
{
    /// <summary>
    /// Names the same scenario that the props and every spot lookup below use.
    /// </summary>
    public override string StartChunk
    {
        get { return "MountSinaiEntrance"; }
    }

    /// <summary>
    /// Each DataLocalized pair gives the Portuguese text first and the English text second, the
    /// same order the dialogue calls use.
    /// </summary>
    public override DataLocalized GetTitle
    {
        get { return new DataLocalized("Bezerro de Ouro", "Golden Calf"); }
    }

    public override DataLocalized GetAbout
    {
        get { return new DataLocalized("Hebreus adoram o bezerro de ouro.", "Hebrew adore the golden calf."); }
    }

    public override IEnumerator Initializing()
    {
        // Props
        ScenarioManager.SetPropActive("MountSinaiEntrance", "", null, "", "", "", false, new[] { "GoldenCalf", "HebrewCamp" }, true);

        // Char
        yield return CharacterManager.Spawn(recipe: "HebrewManYellow", offset: new Vector3(6, 0, 3), look: Vector3.right, position: Vector3.right * 80);

        // Extra
        yield return CharacterManager.Spawn(recipe: "Miriam", offset: new Vector3(11, 0, -2), look: Vector3.left, spot: "GoldenCalf", spotScenario: "MountSinaiEntrance");
        yield return CharacterManager.Spawn(recipe: "Aarao", offset: new Vector3(14, 0, 3), look: Vector3.left, spot: "GoldenCalf", spotScenario: "MountSinaiEntrance");
        yield return CharacterManager.Spawn(recipe: "Joshua", offset: new Vector3(16, 0, -2), look: Vector3.left, spot: "GoldenCalf", spotScenario: "MountSinaiEntrance");
        // Moses is placed at -22 on the far side, facing right, and carries the TenLawsRock item
        // that the end of Staging throws and breaks.
        yield return CharacterManager.Spawn(recipe: "Moses", offset: new Vector3(-22, 0, 1), look: Vector3.right, add_item: "TenLawsRock", spot: "GoldenCalf", spotScenario: "MountSinaiEntrance");

        // One Hebrew spawns at each point of the GoldenCalf spot array; their ids run "Hebrew_0",
        // "Hebrew_1"..., and "Hebrew_0" is the speaker the camera and dialogue target below.
        CharacterManager.SpawnMultiple("", "", null, "",
                "", false, null, "", new[] { "HebrewMan","HebrewWoman" },
                "", 0, null, null, null, "",
                "GoldenCalf", "MountSinaiEntrance", "", "", "", Vector3.right * 20, null, null, Vector3.right*5,
                8f, 0, true);

        yield return Waiting(0.2f); // for yield call
    }

    public override IEnumerator Staging()
    {
        // Camera
        CameraMovement.CamMoveDir(Vector3.left * 80, -1, 10);

        // Narrative		
        yield return NarrativeManager.NarrativeSequence("Vários dias se passaram depois da ida do Moisés ao Monte Sinai",
            "Several days have passed after Moses climbed Mount Sinai",

            "Os hebreus não achavam mais que Moisés voltaria...",
            "Hebrews thought Moses wont come back...",

            "Então montaram um bezerro de ouro para adorar...",
                "They made a golden calf to adore...");
        
        // The camera pan above is started without a yield, so it runs while the narration plays.
        // This line waits for the pan to finish before the dialogue starts.
        yield return CameraMovement.WaitingCameraMove();


        // Dialogue
        CameraFollow.CamFollow(false, null, "Hebrew_0");
        // Following is turned on only long enough to frame Hebrew_0 looking left. It is then
        // stopped, so the camera holds still during the exchange.
        yield return CameraFollow.CamLooking("", false, false, -1, -1, Vector3.left);
        CameraFollow.CamStopFollow();

        // Arguments come in groups of three: speaker id, Portuguese line, English line. The lines
        // play in the order given.
        yield return DialogManager.SayingSequence (
                "Hebrew_0", "Está pronto o bezerro de ouro", "It is ready our golden calf",
                "Hebrew_0", "Depois que Moisés se foi esse bezerro nos guiará.", "After Moses is gone the calf will guide us.",
                "Hebrew_0", "Adorem o bezerro de ouro!", "Adore the golden calf!",

                "Joshua", "Isso é um absurdo! Já falamos para esperarmos mais dias!",
                "This is absurd! Already said to wait more days for Moses!",
                "Miriam", "Meu irmão não nos abandonaria!", "My brother wouldnt abadon us this way!",
                "Hebrew_0", "Vejam como tem ouro e é bonito", "Look how beautiful the gold is",
                "Hebrew_0", "Estamos muito melhor sem Moisés", "We are better off without Moses",

                "Aarao", "E depois o que fazemos?", "And after this what to do?",
                "Aarao", "Como sobreviveremos no deserto sem um líder?", "How we gonna survive in the desert?!"
            );

        // Hebrew_0 turns toward the left, the side where Moses was placed, just before noticing
        // him.
        yield return MoveManager.Looking(null, "", "Hebrew_0", null, "", null, "", null, "", Vector3.zero, null, null, "", null, false, -1, "", "", "", "", "", "", Vector3.zero, Vector3.left, null, false, Space.World, 0f, 0.5f, false);

        yield return DialogManager.Saying("Hebrew_0", "Não tinha pensado nisso...", "Didnt think about that...");
        yield return Waiting(2);
        yield return DialogManager.Saying("Hebrew_0", "Ele voltou...", "He is back...");

        // Start
        CameraZoom.ZoomTo(0, 5);
        // Zoom resets and the camera switches to Moses, so it tracks his walk.
        CameraFollow.CamFollow(false, null, "Moses");

        // Moses walks to the GoldenCalf spot. The call is yielded, so his lines start only after
        // he arrives.
        yield return MoveManager.Moving(0f, null, false, "", "", "Moses", Vector3.zero, null, null, "", null,
            "GoldenCalf", "MountSinaiEntrance", "", "", "", "", "", "", "", Vector3.zero, "", "", "", "", -1,
            Vector3.left * 10, 0f, Vector3.zero, Space.World, null, null, false, false, false, 2f, false, "", null,
            Vector3.zero, false, false);

        yield return DialogManager.SayingSequence ("Moses", "Não acredito no que vejo!", "I can't believe what I see!",
            "Moses", "Precisamos aprender a ser um povo unido!", "We need to learn to be unified people!",
            "Moses", "Precisamos ter fé!", "We need to have faith!",
            "Moses", "Todo trabalho para essas Leis em vão!", "All the work for the laws to nothing!");

        // The throw is awaited, so the tablets break only after it finishes.
        yield return ItemManager.Throwing("Moses", true, null, "", "", null, null, null, "TenLawsRock", new Vector3());

        // The gesture is stopped before the item is broken, so Moses does not stay posed after the
        // throw.
        CharacterManager.GestureStop("Moses");
        ItemManager.BreakItem("Moses", "TenLawsRock");

        // The break sound plays at the same moment the rock is broken, at half volume.
        SoundManager.PlayAudio("BreakRock", volume: 0.5f);

        // A two-second pause separates the break from Moses' closing lines.
        yield return Waiting(2);

        yield return DialogManager.SayingSequence ("Moses", "Irei perdir perdão ao nosso senhor!", "I will ask forgiveness to our Lord!",
            "Moses", "E vocês precisam buscar a face de Deus!", "And you need seek the face of God!",
            "Moses", "Vocês pecaram adorando a deuses estranhos!", "You sinned by worshiping the strange gods!");
        
        // Ends the coroutine after the final lines.
        yield break;
    }
}
