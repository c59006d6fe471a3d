/*
 * Plays a fifth-plague scene in which diseased livestock are found and led into the Siege area.
 * Initializing places a guard, two slaves and the sheep, horse and donkey in the Middle area of
 * EgyptPlantations. It then sets the camera and starts the DarkTheme music. Staging runs the
 * dialogue, shows the disease on the animals and sends the guard away. It then hands control to a
 * nearby-object task whose callback string "Saving" names the coroutine at the end of the class.
 * Characters are addressed only by nickname strings such as Hebrew_0, Guard and Donkey, so those
 * strings must match the characters the spawn calls create.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Plague5DiseaseLivestock : Stage{
    public Plague5DiseaseLivestock() : base(){}
    public override string StartChunk { get { return "EgyptPlantations"; } }
    /// <summary>
    /// DataLocalized takes the Portuguese text first and the English second, the same order used by
    /// every dialogue pair in this class.
    /// </summary>
    public override DataLocalized GetTitle { get { return new DataLocalized("Doenças no Animais", "Diseases in Livestock"); } }
    public override DataLocalized GetAbout { get { return new DataLocalized("A quinta praga contamina os animais com doenças e manchas na pele!", "The fifth plague contaminates the animals with stains on their skin!"); } }

    public override IEnumerator Initializing(){
        // The name list, the Vector2 offsets and the Vector3 directions each hold three entries in
        // the same order, so editing one array means editing the other two to match.
        CharacterManager.SpawnMultiple("", "", new string[]{"Guard", "HebrewSlave", "HebrewSlave"},
                                        "", "", false, null, "", null, "", 0f, "", null, null,
                                        "", "", "", "Middle", "EgyptPlantations", "",
                                        Vector3.forward * 20, null,
                                        new Vector2[]{new Vector2(0,0), new Vector2(3,3), new Vector2(3,-3)},
                                        new Vector3(), 0f, 0f, false, false, null, new Vector3(),
                                        new Vector3[]{Vector3.right, Vector3.left, Vector3.left},
                                        new Vector3(), "", null,
                                        "", "", "", "", "",
                                        "", "", "", "", "",
                                        "", "", "", "", "",
                                        true, true, true, 1f, false, 0, 1, 1, new Vector3());
        // The sheep, horse and donkey spawns each pass the "diseased" string, and Staging later
        // targets exactly these three nicknames.
        CharacterManager.Spawn(null, "", "Sheep", "", "", "", "", null, "", null, "", "diseased",
            null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "",
            new Vector3(), null, "", "Middle", "EgyptPlantations", "", "", "", new Vector3(), "", "", "", -1, false,
            "", "", "", "", false,
            Vector3.back * 20 + Vector3.forward * 10, new Vector2(), 0f, 8f, 0f, null, new Vector3(),
            true, true, true, 1f, true, new Vector3(), "", null, "", false, new Vector3(), .5f, false, false);
        CharacterManager.SpawnMultiple("", "Horse", null, "", "", false, null, "", null, "diseased", 0f, "", null, null,
            "", "", "", "Middle", "EgyptPlantations", "",
            Vector3.forward * 35, null, null, Vector3.forward * 10, 5f, 0f, false, true, null, new Vector3(), null, new Vector3(),
            "", null,
            "", "", "", "", "",
            "", "", "", "", "",
            "", "", "", "", "",
            true, true, true, .5f, false, 2, 1, -1, new Vector3());
        CharacterManager.Spawn(null, "", "Donkey", "", "", "", "", null, "", null, "", "diseased",
            null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "",
            new Vector3(), null, "", "Middle", "EgyptPlantations", "", "", "", new Vector3(), "", "", "", -1, false,
            "", "", "", "", false,
            Vector3.forward * 10, new Vector2(), 0f, 5f, 0f, null, new Vector3(),
            true, true, true, 1f, true, new Vector3(), "", null, "", false, new Vector3(), .5f, false, false);

        // Camera and music are set only after all spawns are issued, and the short wait ends
        // initialization.
        CameraManager.SetCamSettings();
        SoundManager.PlayBackground("DarkTheme");
        yield return Waiting(.2f);
    }

    public override IEnumerator Staging(){
        // Staging opens with a two-second pause before the first line.
        yield return Waiting(2);
        yield return DialogManager.Saying("Hebrew_0", "O que são essa manchas nos animais?", "What are these in animals?");
        // Actioning takes a flat object array of alternating keys and values, so a misspelled key
        // or an odd element count is not caught by the compiler.
        yield return CharacterManager.Actioning(
                new object[]{   "action", "ShowDisease", 
                                "nicknames", new string[]{"Donkey", "Horse", "Sheep"},"fov", 5f, "fov_offset", 1.5f*Vector3.down, "getRangeCount", 2} );

        // SayingSequence reads the array in triples of speaker nickname, Portuguese line and
        // English line, so a missing element shifts every later entry.
        yield return DialogManager.SayingSequence(new string[]{
                        "Hebrew_1", "Não parece ser bom...", "Does not seems good",
                        "Guard", "São animais caros ao faraó!", "These are good animals of Pharaoh!",
                        "Guard", "Irei reportar a ele", "I am going to report to him."});

        CameraFollow.CamStopFollow();
        // Move is not awaited, so the guard walks away along Vector3.back*40 while the following
        // Waiting(2) runs.
        MoveManager.Move(0f, null, "", "Guard", new Vector3(), null, null, "", null, "", "", "", "", "", -1, "", "", "", "", new Vector3(), "", new Vector3(), 0f,
                         Vector3.back*40, Space.World, null, true, false, false, 2f, false, null, new Vector3(), true, false);
        yield return Waiting(2);
        // Hebrew_0 is turned toward Hebrew_1 before they talk.
        yield return MoveManager.Looking(null, "", "Hebrew_0", null, "", null, "", null, "", new Vector3(), null, null, "Hebrew_1", null, false, -1,
                                         "", "", "", "", "", "", new Vector3(), new Vector3(), null, false, Space.World, 0f, .5f, true);

        yield return DialogManager.SayingSequence(new string[]{
                        "Hebrew_1", "Precisamos separar os doentes dos saudáveis e tratá-los!", "We need to separate them from the healthy animals",
                        "Hebrew_0", "Eu vou procurar os animais dontes", "I am going to locate the animals with disease",
                        "Hebrew_0", "Você leva eles para o cerco.", "You take them to the siege area.",
                        "Hebrew_1", "Certo!", "Alright!"
                    });

        // This move is awaited, so the player task below starts only after Hebrew_1 has reached
        // the Siege point, offset five units left.
        yield return MoveManager.Moving(0f, null, false, "", "", "Hebrew_1", new Vector3(), null, null, "", null, "Siege", "EgyptPlantations",
                                        "", "", "", "", "", "", "", new Vector3(), "", "", "", "", -1,
                                        Vector3.left * 5, 0f, new Vector3(), Space.World, null, null, false, false, false, 2f, false, "", null, new Vector3(), false, false);
        MoveManager.SetCharacterAttributes("Hebrew_0", null, 0f, 1f, 1f, 0f, true);
        // The coroutine blocks until the task over Donkey, Horse and Sheep is complete. The
        // "Saving" argument is the only reference to the Saving method, so renaming that method
        // breaks the link without a compile error.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects("Hebrew_0", null, new Vector3(), "", "", null, null, null, null,
            "", "", "", "", "", "", new string[]{"Donkey", "Horse", "Sheep"}, "", "", "Animais", "Animals", 3f, "DiseaseLivestock",
            true, true, true, true, null, "Saving", null, "", 10f, null, "", "", "", "", false, true, true,
            "Leve os animais doentes para dentro do cerco.", "Take dicease animals near the siege area.", false, true);

        // Reached only after the whole gathering task has finished.
        yield return DialogManager.Saying("Hebrew_0", "Trabalho feito!", "Work done!");
    }

    /// <summary>
    /// Walks Hebrew_0 two units back, then has Hebrew_0 look, speak and raise a hand. It then plays
    /// the animals' sound and sends all three animal nicknames toward the Siege point without
    /// waiting for them to arrive.
    /// </summary>
    System.Collections.IEnumerator Saving(){
        yield return MoveManager.Moving(0f, null, true, "", "", "Hebrew_0", new Vector3(), null, null, "", null, "", "",
                                        "", "", "", "", "", "", "", new Vector3(), "", "", "", "", -1,
                                        Vector3.back * 2, 0f, new Vector3(), Space.World, null, null, false, true, true, 3f, false, "", null, new Vector3(), false, false);
        yield return MoveManager.Looking(null, "", "Hebrew_0", null, "", null, "", null, "", new Vector3(), null, null, "", null, true, -1,
                                         "", "", "", "", "", "", new Vector3(), new Vector3(), null, false, Space.World, 0f, .5f, false);
        yield return DialogManager.Saying("Hebrew_0", "Esse aqui está doente!", "Here this one!");
        CharacterManager.GestureStart("Hebrew_0", null, "", "", null, null, null, "RaiseHand", false, -1f, -1f, 1.5f);
        yield return DialogManager.Saying("Hebrew_0", "Vamos Vamos!", "Lets Go!");
        SoundManager.PlayAnimalSound(null, "", new string[]{"Donkey", "Horse", "Sheep"});

        // Not awaited, so the animals move during the Waiting(2) that follows, and the closing
        // line comes after that delay.
        MoveManager.Move(0f, null, "Hebrew_0", "", new Vector3(), null, null, "", new string[]{"Donkey", "Horse", "Sheep"}, "Siege", "EgyptPlantations",
                         "", "", "", -1, "", "", "", "", new Vector3(), "", new Vector3(), 2f,
                         new Vector3(), Space.World, null, false, true, true, 3f, false, null, new Vector3(), false, false);
        yield return Waiting(2);
        yield return DialogManager.Saying("Hebrew_0", "Mais um no cerco!", "One more saved");
    }

}
