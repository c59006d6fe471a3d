/*
 * Scripts the river stage. Initializing spawns Miriam at Beach in HebrewBeach holding a
 * CarriedBaby item, and Staging then runs the scene in yield order. Miriam walks, speaks and sets
 * the item down. The item is swapped for a Baby character that moves off while the camera shows
 * the alligators spawned around it. The stage ends in an obstacle-avoidance game with the baby and
 * the alligators.
 */
using System.Collections;
using UnityEngine;

public class MosesAtRiver : Stage
{
    /// <summary>
    /// Unlike the Aarao stage, the Spawn call here names Beach and HebrewBeach directly instead of
    /// reading StartChunk.
    /// </summary>
    public override string StartChunk => "HebrewBeach";

    public override DataLocalized GetTitle =>
        new DataLocalized("O Bebê Desce o Rio Nilo", "The baby At Nilo River");

    public override DataLocalized GetAbout =>
        new DataLocalized("O bebê desce o perigoso rio Nilo", "The baby fo down the Nilo river");

    public override IEnumerator Initializing()
    {
        CharacterManager.Spawn(null, "", "Miriam", "", "", "", "", null, "", null,
            "CarriedBaby", "", null, null, null, null, null, null, "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", Vector3.zero, null, "", "Beach", "HebrewBeach", "", "", "",
            Vector3.zero, "", "", "", -1, false, "", "", "", "",
            false, Vector3.forward * 20, Vector2.zero, 0f, 0f, 0f, null, Vector3.back, false, true,
            true, 1f, true, Vector3.zero, "", null, "", true, Vector3.back * 20, 1f,
            false, false);

        yield return Waiting(duration: 0.1f);
    }

    public override IEnumerator Staging()
    {
        SoundManager.PlayAudio("BabyCrying");

        // Awaited, so the dialogue starts only after Miriam's move, given Vector3.back * 2, that
        // is (0, 0, -2), from the Beach spot, has finished.
        yield return MoveManager.Moving(0f, null, false, "", "", "Miriam", Vector3.zero, null, null, "",
            null, "Beach", "HebrewBeach", "", "", "", "", "", "", "",
            Vector3.zero, "", "", "", "", -1, Vector3.back * 2, 0f, Vector3.zero, Space.World,
            null, null, true, false, false, 2f, false, "", null, Vector3.zero,
            false, false);

        // The array is read in triples of speaker, Portuguese line and English line, giving three
        // lines that Miriam speaks.
        yield return DialogManager.SayingSequence(new string[] { "Miriam", "Os guardas estão vindo!", "The guards!", "Miriam", "Não tenho outra saída!", "There is no other way!", "Miriam", "Você será poupado meu filho!", "You will be saved little brother!" } );

        // The carrying gesture stops before TouchGround starts, and TouchGround stops only after
        // the Baby exists and the item is gone.
        CharacterManager.GestureStop("Miriam", null, "", "", null, "", null, null, false, "IsCarrying");
        CharacterManager.GestureStart("Miriam", null, "", "", null, null, null, "TouchGround");
        yield return ItemManager.Throwing("Miriam", false, null, "", "", null, null, null, "CarriedBaby", Vector3.zero,
            0f, 0.3f, -2f, 1f, 0.6f, -1f, false, false, null);

        // Spawn runs before DestroyItem and is handed the "CarriedBaby" and "Miriam" strings, so
        // the item still exists when the Baby character is created.
        CharacterManager.Spawn(null, "", "Baby", "", "", "", "", null, "", null,
            "", "", null, null, null, null, null, null, "", "",
            "", "", "", "", "", "", "", "", "", "",
            "", "", Vector3.zero, null, "", "", "", "", "", "",
            Vector3.zero, "", "", "", -1, false, "", "", "CarriedBaby", "Miriam",
            true, Vector3.zero, Vector2.zero, 0f, 0f, 0f, null, Vector3.zero, false, true,
            true, 1f, true, Vector3.zero, "", null, "", false, Vector3.zero, 1f,
            false, false);
        ItemManager.DestroyItem("Miriam", "CarriedBaby");

        CharacterManager.GestureStop("Miriam", null, "", "", null, "", null, null, false, "TouchGround");
        CameraFollow.CamFollow(false, null, "Baby");


        // Move is not yielded; the Waiting(4) after it lets this move, Vector3.back * 30 or (0, 0,
        // -30) in world space, play for four seconds before the baby turns to Vector3.right.
        MoveManager.Move(0f, null, "", "Baby", Vector3.zero, null, null, "", null, "Beach",
            "HebrewBeach", "", "", "", -1, "", "", "", "", Vector3.zero,
            "", Vector3.back * 30, 0f, Vector3.zero, Space.World, null, false, false, false, 2f,
            false, null, Vector3.zero, false, false);
        yield return Waiting(4);

        MoveManager.Look(nickname: "Baby", dir: Vector3.right);

        yield return CameraFollow.CamLooking("", false, false, -1f, -1f, Vector3.left, "", "", 5f, false, 0f);

        // Alligators are spawned at the Alligators points in HebrewBeach with the directions right
        // and left; the same group and chunk names are passed again to AvoidObstaclesGameplay.
        CharacterManager.SpawnMultiple("Alligator", "", null, "", "", false, null, "", null, "",
            0f, "", null, null, "", "Alligators", "HebrewBeach", "", "", "",
            Vector3.zero, null, null, Vector3.zero, 0f, 0f, false, false, new Vector3[] { Vector3.right, Vector3.left }, Vector3.zero,
            null, Vector3.zero, "", null, "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", false,
            false, false, 1f, false, 0, 1, -1, Vector3.zero);

        // Vector3.up * 40 + Vector3.left * 50 is (-50, 40, 0); the call is awaited, so the
        // narrative follows only after the camera move ends.
        yield return CameraMovement.CamMovingAndBack(Vector3.zero, false, "Baby", "", "",
            Vector3.up * 40 + Vector3.left * 50, 5f, -1f, 5f, -1f,
            iTween.EaseType.easeInOutQuad, iTween.EaseType.easeInQuad);


        yield return NarrativeManager.Narrative("Os olhos do Senhor era com menino", "The Lord's eyes were with the boy");
      
        SpotLightController.AddConeLight("Baby", "Baby", offset: Vector3.up * 10, sizev: new Vector3(10, 50,10));
        // new Vector3(0.3f, 1f, 1.2f) * 5 works out to (1.5, 5, 6), and Vector3.left * 100 is
        // (-100, 0, 0); the call also takes texts for the alligator catching the baby and
        // BabyCrying twice as sound names, and Staging ends when this game returns.
        yield return DirectionAvoidObstaclesController.AvoidObstaclesGameplay(null, "Baby", null, null, "", null,
            "Alligators", "HebrewBeach", Vector3.zero, null, "", "", "Baby", "", true, true,
            Vector3.left * 100, "Jacaré Pegou o Bebê.", "The Alligator got the baby!", "", 1f,
            new Vector3(0.3f, 1f, 1.2f) * 5, null, null, null, "Alligator", "Alligators", null, true, false,
            null, null, "Alligator", "BabyCrying", "BabyCrying", true, 7, 3f, 0.2f);
    }
}
