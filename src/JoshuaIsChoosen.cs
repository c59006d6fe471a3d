/*
 * Defines a story stage in which Moses seeks out Joshua and names him the new leader before a
 * gathered crowd. Initializing spawns Moses, Joshua and a group of Hebrew men and women, all tied
 * to the chunk named by StartChunk. Staging is a coroutine whose yielded steps each finish before
 * the next begins: dialogue, a talk-to-people task, walking to Joshua, gathering everyone, and
 * closing gestures. Dialoguing is never called directly here; its name is passed as a string to
 * the task controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JoshuaIsChoosen : Stage
{

    #region Fields

    #endregion

    #region Properties


    public override string StartChunk => "MountNeboEntrance";
    /// <summary>
    /// Every localized text in this file is given Portuguese first and English second.
    /// </summary>
    public override DataLocalized GetTitle => new DataLocalized("O Novo Líder.", "A New Leader.");

    public override DataLocalized GetAbout => new DataLocalized("Deus escolhe um novo líder para hebreus concluírem sua jornada.",
        "Lord chooses a new leader to guide the hebrews.");

    #endregion


    #region Methods

    public override IEnumerator Initializing()
    {
        // The Joshua call below matches this one except for "Exit" instead of "MosesTent",
        // Vector3.right instead of Vector3.left, and one boolean near the end that is false
        // instead of true.
        CharacterManager.Spawn(null, "", "Moses", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", Vector3.zero, null, "", "MosesTent", "MountNeboEntrance", "", "", "",
            Vector3.zero, "", "", "", -1, false, "", "", "", "", false, Vector3.zero, Vector2.zero, 0, 0, 0, null, Vector3.left, false, true, true, 1, true,
            Vector3.zero, "", null, "", true, Vector3.zero, 1, false, false);

        CharacterManager.Spawn(null, "", "Joshua", "", "", "", "", null, "", null, "", "", null, null, null, null, null, null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", Vector3.zero, null, "", "Exit", "MountNeboEntrance", "", "", "",
            Vector3.zero, "", "", "", -1, false, "", "", "", "", false, Vector3.zero, Vector2.zero, 0, 0, 0, null, Vector3.right, false, true, true, 1, true,
            Vector3.zero, "", null, "", false, Vector3.zero, 1, false, false);

        string[] names = new string[] { "HebrewMan", "HebrewWoman" };
        // Both names in the array are spawned from "RockToBreak" in the same chunk as Moses and
        // Joshua, so the crowd is on hand for the later talk task.
        CharacterManager.SpawnMultiple("", "", null, "", "", false, null, "", names, "", 0, "", null, null, "", "", "", "RockToBreak", "MountNeboEntrance", "",
            Vector3.zero, null, null, Vector3.zero, 15, 6, false, true, null, Vector3.zero, null, Vector3.zero, "", null,
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", true, true, true, 1, false, 6, 1, -1, Vector3.zero);

        // This is the method's only yield return, and an IEnumerator method needs at least one to
        // compile as an iterator.
        yield return Waiting(.1f);
    }

    public override IEnumerator Staging()
    {
        yield return DialogManager.SayingSequence("Moses", "Preciso achar Josué para ser o novo líder.", "I need find Joshua so he can be the new leader.",
          "Moses", "Todos precisam saber.", "Everyone needs to know it.");



        // The string "Dialoguing" must match the private method below; renaming one without the
        // other still compiles but breaks the link.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects("Moses", null, Vector3.zero, "", "", null, null, null, null, "", "", "", "", "",
            "", null, "Hebrew", "", "", "", 4, "Talk", true, true, true, true, null, "Dialoguing", null, "", 10, null, "", "", "", "", false, true, true,
            "Ache pessoas no caminho e converse com elas para a notícia!", "Find people on the way and talk to them to the news!", false, true);

       

        // The camera is pointed at Moses before he walks, so the walk to Joshua stays in view.
        CameraFollow.CamFollow(false,null,"Moses",null);
        yield return Waiting(1f);

        // The destination area argument 50 / 15 is integer division in C#, so it evaluates to 3,
        // not about 3.33.
        yield return MoveManager.GameplayMoving(0, null, "Moses", null, "Joshua", "", "", "", "", "", null, Vector3.zero, Vector3.zero, null, null, null, "", "", null, "", null, null, 50 / 15,
            "", "", true, "", false);



        yield return DialogManager.Saying("Moses", "Josué tenho um anúncio a fazer", "Joshua I have announcement to make ");

        // Joshua turns toward Moses right after being addressed, before the call to everyone.
        yield return MoveManager.Looking(null, "", "Joshua", null, "", null, "", null, "", Vector3.zero, null, null, "Moses", null, false, -1, "", "", "", "", "", "",
            Vector3.zero, Vector3.zero, null, false);

        yield return DialogManager.Saying("Moses", "Todos venham aqui!", "Everyone! a piece of your attention please!");


        // The array names the two leaders, and "Moses" appears again later in the list, so both
        // calls should be kept in step when editing.
        yield return MoveManager.MovingThem(0, "", "", "", 5, new string[] { "Moses", "Joshua" }, null, null, null, Vector3.zero, Vector3.zero, null, null, null,
            "Moses", "", "", "", "", "", -1, "", "", "", "", Vector3.zero, "", Vector3.zero, null, Space.World, 0, false, false, false, 10, false, 6, null, Vector3.zero,
            null, false);


        // Look is not yielded, so the next Looking call starts without waiting for this turn to
        // finish.
        MoveManager.Look(null, "", null, "", "", null, new string[] { "Moses", "Joshua" }, "", Vector3.zero, null, false, null, "Moses", "", "",
            "", Vector3.zero, Vector3.zero, null, false, Space.World, .5f, false);

        yield return MoveManager.Looking(null, "", "Moses", null, "", null, "", null, "", Vector3.zero, null, null, "", null, false, -1, "", "", "", "", "", "",
            Vector3.zero, Vector3.right, null, false);

        yield return DialogManager.Saying("Moses", "Josué será meu sucessor escolhido por Deus!", "Joshua is going to be the nrew leader, choosen by Lord!");

        yield return MoveManager.Looking(null, "", "Moses", null, "", null, "", null, "", Vector3.zero, null, null, "Joshua", null, false, -1, "", "", "", "", "",
            "", Vector3.zero, Vector3.zero, null, false);
        // GestureStart is not awaited; the Waiting(2) that follows gives the gesture time to play
        // before the next step.
        CharacterManager.GestureStart("Moses", null, "", "", null, null, null, "TouchGround", false, -1, -1, 0);
        yield return Waiting(2);

        // The second gesture passes an array, so Moses and Joshua both perform "TouchGround"
        // together.
        CharacterManager.GestureStart("", null, "", "", new string[] { "Moses", "Joshua" }, null, null, "TouchGround", false, -1, -1, 0);
        yield return Waiting(2);
    }

    #endregion



    #region PlayerDialogue

    private IEnumerator Dialoguing()
    {
        // Whoever is speaking to Moses turns to face him before greeting him.
        yield return MoveManager.Looking(null, "Moses", "", null, "", null, "", null, "", Vector3.zero, null, null, "Moses", null, false, -1, "", "", "", "", "", "", Vector3.zero, Vector3.zero, null, false, Space.World, 0, .5f, true);
        yield return DialogManager.Saying("", "Olá Moisés", "Hi Moses", "", "", "", "", null, false, null, 0, 0, null, "Moses");
        yield return DialogManager.Saying("Moses", "Terei um aviso logo", "There is going to be news");
        // The sound is not awaited and plays as the reply options appear.
        SoundManager.PlayAudio("Confirm");
        // The final four text pairs are alternate replies, each given in Portuguese then English.
        yield return DialogManager.Saying("", "", "", "", "", "", "", null, false, null, 0, 0, null, "Moses", false, true, "Parece importante!", "Seems Important!", "Irei chamar minha família!", "Gonna call my family!", "O que será? Estou curioso ,irei!", "What is about? I am curious, gonna see it!", "Conte com minha presença.", "Alright.");
    }

    #endregion

}
