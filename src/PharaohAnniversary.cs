/*
 * Sets up and plays a palace scene in two coroutines: Initializing places three characters around
 * the NearPharaoh spot of the PharaohPalace chunk, and Staging runs narration, player-guided
 * moves, scripted moves, dialogue, gestures and camera changes in a fixed order. Staging finds
 * each character by nickname. Most steps are awaited with yield return, so each finishes before
 * the next begins.
 */
using System.Collections;
using UnityEngine;

public class PharaohAnniversary : Stage
{
    #region Stage Settings

    /// <summary>
    /// Returns the same chunk name that each spawn passes as spotScenario.
    /// </summary>
    public override string StartChunk
    {
        get
        {
            return "PharaohPalace";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            // DataLocalized takes the Portuguese text first and the English second, the same order
            // used by the help and dialogue arguments.
            return new DataLocalized("O aniversário do Faraó", "O anniversary of Pharaoh");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            return new DataLocalized("O aniversário do Faraó, primeira vez de Moisés no palácio!", "First Time of Moses inside the palace!");
        }
    }
    #endregion

    public override IEnumerator Initializing()
    {
        string recipe = "MosesYoung";
        // Moses spawns 40 units behind the spot; all three are placed around the same
        // NearPharaoh spot of the PharaohPalace chunk.
        CharacterManager.Spawn(null, recipe: recipe, offset: Vector3.back * 40, look: Vector3.forward, spot : "NearPharaoh", spotScenario: "PharaohPalace");

        recipe = "Rameses";
        // Rameses spawns 15 units behind the spot, between the spot and Moses at 40, and carries
        // the Sword item that he presents later.
        CharacterManager.Spawn(null, recipe: recipe, offset: Vector3.back * 15, look: Vector3.forward, add_item:"Sword", spot: "NearPharaoh", spotScenario: "PharaohPalace");

        recipe = "Pitra";
        // Pitra stands 4 units to the right facing back, toward the other two who spawn behind the
        // spot.
        CharacterManager.Spawn(null, recipe: recipe, offset: Vector3.right * 4, look: Vector3.back, spot: "NearPharaoh", spotScenario: "PharaohPalace");

        yield return Waiting(0.2f);
    }

    public override IEnumerator Staging()
    {
        // The array alternates a Portuguese line with its English line, so entries must stay in
        // pairs.
        yield return NarrativeManager.NarrativeSequence(new[]
        {
            "Alguns anos se passaram e Moisés crescia entre os egipicios.",
            "Some years passed and Moses was raised as Egyptian.",
            "Era aniversário do Faraó.",
            "It was the anniversary of Pharaoh.",
         });

        // Movement goes to the player with a destination area of 5 around Rameses, and the hint is
        // given in both languages.
        yield return MoveManager.GameplayMoving(0, null, "Moses", null, "Rameses", destArea: 5F, helpbra: "Mova próximo ao príncipe Rameses", helpusa: "Move near the prince Rameses");

        // Moses is then moved to 5 units left of Rameses and turned forward, so the dialogue
        // starts from a set layout.
        yield return MoveManager.Moving(0, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, "Rameses", offset: Vector3.left * 5);

        yield return MoveManager.Looking(null, string.Empty, "Moses", dir: Vector3.forward);

        // The camera follows Rameses before he walks 10 units forward.
        CameraFollow.CamFollow(false, null, "Rameses", null, 0);

        yield return MoveManager.Moving(0, null, false, string.Empty, string.Empty, "Rameses", dir: Vector3.forward * 10);

        yield return DialogManager.Saying("Rameses", "Meu pai te trago um presente!", "My father bring you a sword!");
        CharacterManager.GestureStart("Rameses", gesture: "RaiseHand");
        yield return Waiting(2);
        yield return DialogManager.Saying("Rameses", "Um espada! Simboliza poder!", "The symbol of power!");
        CharacterManager.GestureStop("Rameses", gesture: "RaiseHand");


        // This second player move targets a point 3 units left of Rameses instead of an area.
        yield return MoveManager.GameplayMoving(0, null, "Moses", null, "Rameses", offset: Vector3.left * 3F, helpbra: "Mova próximo ao Faraó para mostrar seu presente", helpusa: "Move near Pharaoh to show your gift." );

        yield return MoveManager.Moving(0, null, false, string.Empty, string.Empty, "Moses", Vector3.zero, null, null, "Rameses", offset: Vector3.left * 5);

        yield return MoveManager.Looking(null, string.Empty, "Moses", dir: Vector3.forward);

        yield return DialogManager.Saying("Moses", "Te tra-go um-um cajado!", "I bring-g you-u a staff!");
        CharacterManager.GestureStart("Moses", gesture: "RaiseHand");
        yield return Waiting(2);
        CharacterManager.GestureStop("Moses", gesture: "RaiseHand");

        // The entries form triples of speaker, Portuguese text and English text, so the count must
        // stay a multiple of three.
        yield return DialogManager.SayingSequence(new[]
        {
            "Moses", "Sim-bo-liza  sa-be-doria!", "It isss wisdom!",
            "Pharaoh", "Moisés, você é ainda gago!!!", "Moses, you are stutterer!!!",
            "Pharaoh", "Um príncipe gago!", "A stutterer egyptian!"
        }
        );

        yield return MoveManager.Looking(null, string.Empty, "Rameses", toNickname: "Moses");

        yield return DialogManager.Saying("Rameses", "Um covarde, não parece ser um egípcio.", "A coward, does not seems egyptian.");

        // The camera shifts to Moses and then stops following, so it stays in place while Moses
        // walks away.
        yield return CameraFollow.CamFollowing(false, null, "Moses");

        CameraFollow.CamStopFollow();

        // Move is not awaited, so the two-second wait runs while Moses walks 50 units back.
        MoveManager.Move(0, null, string.Empty, "Moses", dir: Vector3.back * 50);

        yield return Waiting(2);

        yield return DialogManager.Saying("Pitra", "Filho espere!", "Son! Wait!");

        // Pitra heads to a point 6 units behind Moses, also without waiting, and the final
        // two-second wait closes the scene.
        MoveManager.Move(0, null, string.Empty, "Pitra", Vector3.zero, null, null, "Moses", offset: Vector3.back * 6);

        yield return Waiting(2);
    }
}
