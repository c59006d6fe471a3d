/*
 * A scripted story stage in which Pitra finds a baby in a basket on the river and takes it away.
 * Initializing places Pitra near the Beach spot, and Staging then runs the scene step by step
 * through dialog, narration, sound, gesture, camera and movement managers. Each step with yield
 * return finishes before the next one starts. MoveThem, GameplayMove and Move are called without
 * yield, so Staging carries on without waiting for them. The guided walk started by GameplayMove
 * is joined later through WaitingGameplayMove.
 */
using System.Collections;
using UnityEngine;

public class MosesIsFoundByEgyptianPrincess : Stage
{
    /// <summary>
    /// This chunk name is also the spotScenario given with the Beach spot in most calls below.
    /// </summary>
    public override string StartChunk { get { return "EgyptYard"; } }
    /// <summary>
    /// Each localized pair in this file gives the Portuguese text first and the English text
    /// second.
    /// </summary>
    public override DataLocalized GetTitle { get { return new DataLocalized("Moisés aquele que veio das águas", "Moses delivered from the water"); } }
    public override DataLocalized GetAbout { get { return new DataLocalized("Pitra tem uma surpresa no rio Nilo", "Pitra got a surprise!"); } }

    public override IEnumerator Initializing()
    {
        // Pitra starts 30 units right of Beach, facing left, so the later guided walk to 3 units
        // left of Beach covers 30 + 3 = 33 units.
        CharacterManager.Spawn
        (
            recipe: "Pitra",
            offset: Vector3.right * 30f,
            look: Vector3.left,
            spot: "Beach",
            spotScenario: "EgyptYard"
        );
        // A 0.1 second pause before Initializing returns.
        yield return Waiting(0.1f);
    }

    public override IEnumerator Staging()
    {
        
         // SayingSequence takes its arguments in groups of three: speaker nickname, Portuguese
         // line, English line.
         yield return DialogManager.SayingSequence
             (
                 "Pitra", "Preciso um pouco de descanso.",
                 "I need some rest now.",
                 "Pitra", "Depois dessa correria toda.",
                 "After all that hurry.",
                 "Pitra", "Espero que os bebes fiquem bem.",
                 "I hope the hebrew newborn are fine."
                 );
         // The player walks Pitra to 3 units left of Beach; Staging resumes only once this guided
         // move ends.
         yield return MoveManager.GameplayMoving
             (
                 nickname: "Pitra",
                 offset: Vector3.left * 3f,
                 spot: "Beach",
                 spotScenario: "EgyptYard",
                 helpbra: "Vá para beira do Rio Nilo.",
                 helpusa: "Go to Nilo River garden"
                 );
         yield return Waiting(0.5f);
        // Pitra is turned left again after the free walk, and the camera is moved onto her before
        // the women appear.
        MoveManager.Look(nickname: "Pitra", dir: Vector3.left);
         yield return CameraFollow.CamLooking(toNickname: "Pitra");

        // spawn hebrew woman
        CharacterManager.SpawnMultiple
            (
                recipes: new string[] { "HebrewWomanBrown", "HebrewWomanOrange" },
                offset: Vector3.right * 30f,
                offset_arrayxz: new Vector2[] { new Vector2(0, 0), new Vector2(0, -4) },
                look: Vector3.left,
                spot: "Beach",
                spotScenario: "EgyptYard"
            );
        // This call is yielded, so the next dialog waits until the group selected by "Hebrew"
        // finishes moving. In this long positional list, 20f * Vector3.left is the only non-zero
        // offset vector.
        yield return MoveManager.MovingThem
            (
                0f, "Hebrew", string.Empty, string.Empty, 5f, null, null, null, null,
                Vector3.zero, Vector3.zero, null, null, null,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1,
                string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty,
                20f * Vector3.left, null, Space.World, 0f, false, false, false, 1f, false, 5f,
                null, Vector3.zero, null, false
                );

         // The speaker "Hebrew_1" is a nickname, unlike the recipe names passed to SpawnMultiple.
         yield return DialogManager.SayingSequence
             (
                  "Hebrew_1", "Bonito esse lugar, bem mais calmo que o palácio.",
                  "The river is beautiful, more calm than the palace.",
                  "Pitra", "Vou ficar aqui um pouco mais.",
                  "I am going to stay here for a while.",
                  "Pitra", "Podem ir!",
                  "You can go."
                  );

         // Because this call is not yielded, the women head off along Vector3.right * 30f while
         // Staging moves straight on to the 3 second wait.
         MoveManager.MoveThem
             (
                 0f, "Hebrew", string.Empty, 5f, null, string.Empty, null, Vector3.zero, null, Vector3.zero, null, null,
                 string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1,
                 string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty,
                 Vector3.right * 30f, Space.World, 0f, false, false, 1f, false, false,
                 null, Vector3.zero, true
                 );
         yield return Waiting(3f);
        // The camera follows Pitra before her scripted move to the riverbank.
        CameraFollow.CamFollow(false, null, "Pitra", null, 0f, false, false, false);
        // Pitra is moved to 4 units left of Beach. The call is yielded, so the baby only spawns
        // once she has arrived.
        yield return MoveManager.Moving
            (
                0f, null, false, string.Empty, string.Empty, "Pitra", Vector3.zero, null, null, string.Empty, null,
                "Beach", "EgyptYard", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1,
                Vector3.left * 4f, 0f, Vector3.zero, Space.World, null, null,
                false, true, false, 2f, false, string.Empty, null, Vector3.zero, false, false
                );
        // Among the positional arguments, "Baby" is the recipe and Beach in EgyptYard is the spot.
        // The vector (-5, -1.2, -20) is the only non-zero offset.
        CharacterManager.Spawn
            (
                null, string.Empty, "Baby", string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null,
                string.Empty, string.Empty, null, null, null, null, null, null,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, null, string.Empty, "Beach", "EgyptYard", string.Empty, string.Empty, string.Empty,
                Vector3.zero, string.Empty, string.Empty, string.Empty, -1, false,
                string.Empty, string.Empty, string.Empty, string.Empty, false,
                new Vector3(-5f, -1.2f, -20f), Vector2.zero, 0f, 0f, 0f, null, Vector3.zero,
                false, true, true, 1f, false, Vector3.zero, string.Empty, null, string.Empty, false,
                Vector3.zero, 1f, false, false
            );
        // The crying keeps playing until Pitra lifts the basket, where it is stopped and swapped
        // for laughter.
        SoundManager.PlayAudio(id:"BabyCrying", volume: 0.5f);
        // The basket's move speed is set to 3 for the scripted river drift below.
        MoveManager.SetCharacterAttributes(nickname: "Baby", speed: 3f);
        // The narration is yielded, so the baby stays still until the text is done.
        yield return NarrativeManager.Narrative
            (
                "O bebê hebreu desce todo o rio Nilo...",
                "The baby is carried by the Nilo River..."
            );

        // forward move baby
        yield return MoveManager.Moving
            (
                0f, null, false, string.Empty, string.Empty, "Baby", Vector3.zero, null, null, "Pitra", null,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                Vector3.zero, string.Empty, string.Empty, string.Empty, string.Empty, -1,
                Vector3.forward * 1 + Vector3.left * 1, 0f, Vector3.zero, Space.World, null, null,
                false, false, false, 2f, false, string.Empty, null, Vector3.zero, false, false
                );

        // pitra looking over the baby
        MoveManager.Looking(nickname: "Pitra", toNickname: "Baby");
        // Pitra was turned toward the baby just before, so she faces the basket while she speaks.
        yield return DialogManager.Saying("Pitra", "Olha! Um cesto!", "Look one basket!");

        // pitra touching the baby
        CharacterManager.GestureStart(nickname: "Pitra", gesture: "TouchGround");
        // The 0.5 second waits space the gestures out. IsCarrying starts before TouchGround stops,
        // so Pitra is never left between the two gestures.
        yield return Waiting(0.5f);
        CharacterManager.GestureStart(nickname: "Pitra", gesture: "IsCarrying");
        CharacterManager.GestureStop(nickname: "Pitra", gesture: "TouchGround");
        yield return Waiting(0.5f);

        // Stopping the crying before the laughter starts keeps the two clips from overlapping.
        SoundManager.StopAudio(id: "BabyCrying");
        SoundManager.PlayAudio(id: "BabyLaughing", volume: 0.5f);
        // The Baby character is removed and the CarriedBaby item is given to Pitra in its place,
        // so the baby now travels with her.
        CharacterManager.DestroyCharacter(nickname: "Baby");
        ItemManager.AddItem(item: "CarriedBaby", nickname: "Pitra");
        yield return DialogManager.SayingSequence
            (
                "Pitra", "Um bebê! Cuidarei dele! O seu nome será Moisés.",
                "There is a baby...your name should be Moses.",
                "Pitra", "Da água foi tirado!",
                "Pulled from the river!"
                );
        // Speed 0 leaves Pitra's move speed as it is for the player-driven walk.
        MoveManager.SetCharacterAttributes(nickname: "Pitra", speed: 0f);
        // Because this call is not yielded, the player's guided walk toward ToEgyptYard/YardHall
        // can start while the next dialog plays. The values 8f and the help texts go with it.
        MoveManager.GameplayMove
            (
                0f, null, "Pitra", null, string.Empty, Vector3.zero, Vector3.left * 20f, null,
                string.Empty, string.Empty, "ToEgyptYard", "YardHall", string.Empty, null, string.Empty, null, null,
                8f, "Leve Moisés para a cidade do Faraó", "Take Moses to Pharaoh's city", string.Empty, false
                );
        // A one second pause so the walk is under way before Pitra speaks.
        yield return Waiting(1);
        yield return DialogManager.SayingSequence
            (
                "Pitra", "Irei lhe adotá-lo como um príncipe egípicio.",
                "I will adopt you as egyptian prince.",
                "Pitra", "Irei educá-lo e cuidar de ti pequeno Moisés.",
                "I will educate and take care of your Moses."
                );
        // The camera fov is set to -1 before the scene waits on the walk.
        CameraManager.SetCamSettings(fov: -1);
        // Blocks until the player finishes the guided walk started above.
        yield return MoveManager.WaitingGameplayMove();
        // After the walk, Pitra is moved along Vector3.right * 20f. This call is not yielded
        // either.
        MoveManager.Move
            (
                0f, null, string.Empty, "Pitra", Vector3.zero, null, null, string.Empty, null,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, -1,
                string.Empty, string.Empty, string.Empty, string.Empty, Vector3.zero, string.Empty, Vector3.zero,
                0f, Vector3.right * 20f, Space.World, null, false, true, false, 2f, false,
                null, Vector3.zero, false, false
                );
        // The final 2 second wait gives that last move time to play before Staging ends.
        yield return Waiting(2f);

    }
}
