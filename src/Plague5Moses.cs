/*
 * Plays the lead-in to the fifth plague. Initializing spawns Moses, Miriam and AaraoWithStaff with
 * three offsets, plus a group of sheep to the left and a group of horses to the right, then sets
 * the camera. Staging runs an opening dialogue and then chains three awaited gameplay steps. These
 * are finding the Plague5 scroll, walking Moses back to Aarao, and The10Plagues.GameplayPlagues,
 * after which Moses raises his hand and the audio changes. Each step starts only after the
 * previous coroutine finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Plague5Moses : Stage{
    public Plague5Moses() : base(){}
    public override string StartChunk { get {return "EgyptPlantations";} }
    public override DataLocalized GetTitle { get {return new DataLocalized("A Quinta Praga", "The Fifth Plague");} }
    public override DataLocalized GetAbout { get {return new DataLocalized("Depois da Quarta Praga Moisés vai mais uma vez convencer o Faraó a liberar o povo hebreu a terra prometida", "After fourth plague Moses go the the palace one more time");} }

    public override IEnumerator Initializing(){
        // Three names are matched by three Vector2 offsets in the same order.
        CharacterManager.SpawnMultiple("", "", new string[]{"Moses", "Miriam", "AaraoWithStaff"},
                                "", "", false, null, "", null, "", 0f, "", null, null,
                                "", "", "", "Middle", "EgyptPlantations", "",
                                new Vector3(), null,
                                new Vector2[]{Vector2.zero, new Vector2(0,-4), new Vector2(-3,4)},
                                new Vector3(), 0f, 0f, false, false, null, Vector3.left*1, null, new Vector3(),
                                "", null,
                                "", "", "", "", "",
                                "", "", "", "", "",
                                "", "", "", "", "",
                                true, true, true, 1f, false, 0, 1, 0, new Vector3());


        // The sheep and horse calls differ only in the animal name, the side (five units left
        // versus right) and the integer 6 versus 3.
        CharacterManager.SpawnMultiple("", "Sheep", null, "", "", false, null, "", null, "", 0f, "", null, null,
           "", "", "", "Middle", "EgyptPlantations", "",
           5 * Vector3.left, null, null, new Vector3(), 8f, 0f, false, true, null, new Vector3(), null, new Vector3(),
           "", null,
           "", "", "", "", "",
           "", "", "", "", "",
           "", "", "", "", "",
           true, true, true, 1f, false, 6, 1, -1, new Vector3()
       );

       CharacterManager.SpawnMultiple("", "Horse", null, "", "", false, null, "", null, "", 0f, "", null, null,
           "", "", "", "Middle", "EgyptPlantations", "",
           5 * Vector3.right, null, null, new Vector3(), 8f, 0f, false, true, null, new Vector3(), null, new Vector3(),
           "", null,
           "", "", "", "", "",
           "", "", "", "", "",
           "", "", "", "", "",
           true, true, true, 1f, false, 3, 1, -1, new Vector3()
       );

        CameraManager.SetCamSettings();
        yield return Waiting(.1f);
    }

    public override IEnumerator Staging(){
        // Entries are triples of speaker, Portuguese line and English line; Aarao is used here as
        // the speaker nickname.
        yield return DialogManager.SayingSequence(
                    new string[]{"Aarao", "O Faraó continua resistente.", "Pharaoh continues resistent.", 
                                 "Moses", "Sim, seu coração ainda é duro.", "Yes, your hardned heart won't listen to words.",
                                 "Moses", "É hora da próxima praga.", "It is time for next plague."});

        yield return Waiting(2);

        yield return DialogManager.Saying("Moses", "Preciso achar o pergaminho da Quinta Praga!", "I need to find the scroll for the Fifth plague!");

        // Awaited, so Moses only says he is ready once the Plague5 scroll has been found. The last
        // two strings are the Portuguese and English objective texts.
        yield return FindItem.GameplayFindItem("Moses", "Plague5", true, true, "Middle", "EgyptPlantations",
            Vector3.forward * 12, new Vector3(), null,
            "Ache o pergaminho da Quinta Praga na Plantação do Faraó.", "Find the scroll for the Fifth Plague at Phraoh's Plantations.");

        yield return DialogManager.Saying("Moses", "Estou Pronto!", "I am ready!");

        // The player walks Moses back to Aarao, and the stage waits for this to finish before
        // starting the plague gameplay.
        yield return MoveManager.GameplayMoving(0f, null, "Moses", null, "Aarao", "", "", "", "", "",
            null, new Vector3(), new Vector3(), null, null, null, "", "", null, "", null, null, 8f,
            "Volte para seus irmãos Aarão e Miriam.",
            "Comeback to your simblings Aarao and Miriam.",
            true, "", false
        );

       // Staging suspends here until GameplayPlagues with argument 4 completes.
       yield return The10Plagues.GameplayPlagues(4);

       yield return DialogManager.Saying("Moses", "A Doenças nos animais...", "The Death of livestock...");
       // Attributes are set on Moses before the RaiseHand gesture begins.
       MoveManager.SetCharacterAttributes("Moses", null, 0f, 1f, .5f, 0f, false);
       CharacterManager.GestureStart("Moses", null, "", "", null, null, null, "RaiseHand", false, -1f, -1f, 0f);
       yield return Waiting(1);
       // The one-second wait separates the gesture from the confirm sound, and the final
       // four-second wait holds the scene after the background switches.
       SoundManager.PlayAudio("Confirm", null);
       SoundManager.PlayBackground("DarkTheme");
       yield return Waiting(4);
    }
}
