/*
 * Stages the evening in which the Hebrews follow birds and gather meat from them. Initializing
 * spawns the four leaders at CloudEnd in ValleyNorthEast facing right. It gives Miriam a basket
 * and spawns a basket-carrying woman, then sets camera and a sunny sky. Staging runs narration and
 * dialogue and has Moses raise his hand during a swipe gameplay step. The Birds prop appears next,
 * followed by a camera sweep over it and a collection task near the birds that refers to the
 * Collecting coroutine by name. The night sky then fades in, Miriam walks to the valley exit and
 * Moses is brought over to end the day.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MealFromBirds : Stage
{
    public MealFromBirds() { }

    public override string StartChunk
    {
        get
        {
            return "ValleyEntrance";
        }
    }

    public override DataLocalized GetTitle
    {
        get
        {
            return new DataLocalized("Os Passáros trazem comida", "Meal from birds");
        }
    }

    public override DataLocalized GetAbout
    {
        get
        {
            // Both languages of the description are empty strings.
            return new DataLocalized(string.Empty, string.Empty);

        }
    }

    public override IEnumerator Initializing()
    {
        #region Spawn Characters  

        // Each name pairs by index with the XZ offset on the next line, so Joshua stands at (-6,
        // -6) from CloudEnd.
        var hebreus = new string[4] { "Moses", "Aarao", "Miriam", "Joshua" };
        var offsetsXZ = new Vector2[4] { new Vector2(0, 0), new Vector2(-5, 3), new Vector2(-2, 3), new Vector2(-6, -6) };

        CharacterManager.SpawnMultiple(
            variation: string.Empty,
            recipes: hebreus,
            spot: "CloudEnd",
            spotScenario: "ValleyNorthEast",
            offset_arrayxz: offsetsXZ,
            look: Vector3.right);
        // Miriam is addressed by nickname right after the spawn call that includes her recipe.
        ItemManager.AddItem("Miriam", null, "CarriedBasket");

        // Spawn Hebrew woman.
        string addItem = "CarriedBasket";
        // Arguments are passed by position, so their order must match the SpawnMultiple signature
        // exactly; a changed parameter list silently shifts them. The woman starts 10 units to the
        // left of CloudEnd and carries the same basket item as Miriam.
        CharacterManager.SpawnMultiple(
            string.Empty, string.Empty, null, string.Empty, addItem, false, null, "HebrewWoman", null, string.Empty, 0f, string.Empty, null, null,
            string.Empty, string.Empty, string.Empty, "CloudEnd", "ValleyNorthEast", string.Empty, Vector3.left * 10, null, null, new Vector3(), 6, 0, false, false, null,
            Vector3.right, null, new Vector3(), string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            true, true, true, 1, false, 4, 1, -1, new Vector3());
        #endregion

        CameraManager.SetCamSettings(fov: -1);

        WeatherManager.FadeSky("VerySunny");
        yield return Waiting(0.1f);
    }

    public override IEnumerator Staging()
    {
        // Arguments come in pairs of Portuguese and English lines, three narration lines in all.
        yield return NarrativeManager.NarrativeSequence(
            "E a tarde codornizes trarão pão", "At afternoon Lord will bring bread", 
            "Mas não guarda pra ti pois estragará", "But do not keep for yourself otherwise will spoil",
            "E na noite fria uma coluna de fogo nos esquentará.", "At the cold night pillars of fire will warm us."
            );

        yield return DialogManager.SayingSequence(
            "Miriam", "Sol está se pondo!", "Sun is setting",
            "Moses", "Agora vamos comer carne", "Now we will ear meat",
            "Miriam", "Mas estamos no meio do deserto!", "we are at middle of desert...",
            "Moses", "Seguiremos os pássaros", "We are going to follow the birds",
             "Moses", "Eles nos darão comida", "It will bring us food");

        yield return Waiting(1);

        // The gesture starts before the swipe and stops only after it returns, so Moses keeps his
        // hand raised for the whole swipe step.
        CharacterManager.GestureStart("Moses", gesture: "RaiseHand");
        yield return Waiting(1);
        SoundManager.PlayAudio("Confirm");
        yield return SwipeController.GameplaySwipe(10);
        CharacterManager.GestureStop("Moses", gesture: "RaiseHand");

        // The birds become visible only after the swipe step has finished.
        ScenarioManager.SetPropActive("ValleyNorthEast", "Birds", on: true);
        yield return Waiting(1);
        // The camera moves along a path tied to the Birds prop in ValleyNorthEast before control
        // returns to Miriam.
        yield return CameraMovement.MovingPath(null, null, "Birds", "ValleyNorthEast", true, 0, 40, false, new Vector3());


        yield return CameraMovement.CamMoving(new Vector3(), string.Empty, string.Empty, "Miriam", new Vector3());
        yield return DialogManager.SayingSequence(
            "Miriam", "Vamos procurar os passarinhos!", "Lets go find the birds!",
            "Miriam", "Preciso coletar as carnes dos passáros!", "We need to collect it from the birds");

        // Not yielded, so the fade of 10 to SoftNight runs while the collection task plays.
        WeatherManager.FadeSky("SoftNight", 10f);

        // The "Collecting" string matches the name of the coroutine under GESTURES.
        // "Comida"/"Food" label the collected item and the last two strings are the Portuguese and
        // English help text.
        yield return CompleteMultipleTasksController.GameplayCompleteTaskNearObjects(
            "Miriam", null, new Vector3(), string.Empty, string.Empty, null, null, null, null, string.Empty, string.Empty, "Birds", "ValleyNorthEast", string.Empty, string.Empty, null, string.Empty, string.Empty, "Comida", "Food", 10, "Bird", true, true, true, true, null, "Collecting", null, string.Empty, 10, null, string.Empty, string.Empty, string.Empty, string.Empty, false, true, true,
            "Colete o alimento provido dos passáros chegando perto deles e apertando a ação.", "Collect the food provided by the birds getting near them and pressing the action.");
        // The birds are set active again after the task ends.
        ScenarioManager.SetPropActive("ValleyNorthEast", "Birds", on: true);
        // This dialogue plays only after the collection task coroutine returns.
        yield return DialogManager.SayingSequence(
            "Miriam", "Coletamos as carnes dos passáros por hoje!", "we collected the meat from birds today",
            "Miriam", "Vou achar a saída desse vale", "I am going to find the exit of this valley");
        // Unlike the positional calls above, this call uses named arguments after the leading 0,
        // so the help texts land on helpbra and helpusa.
        yield return MoveManager.GameplayMoving(
              0,
              nickname: "Miriam",
              spot: "Exit",
              spotScenario: "ValleySouthEast",
              helpbra: "Vá em frente e encontre saída do vale",
              helpusa: "Find the valley's exit");

        // Moses is placed relative to Miriam with an offset of 20 along Vector3.forward, and
        // Miriam is now at the exit.
        MoveManager.SetCharacterPosRot(
            "Moses",
            toNickname: "Miriam",
            offset: Vector3.forward * 20);
        CameraManager.SetCamViewMode(CamViewMode.Panoramic, false);

        // Turning Moses toward Miriam first matters because the move below is given in Space.Self.
        yield return MoveManager.Looking(
            nickname: "Moses",
            toNickname: "Miriam");
        // Moves Moses 15 units along his own forward axis, which after the Looking call points
        // toward Miriam.
        yield return MoveManager.Moving(0, null, false, string.Empty, string.Empty, "Moses", new Vector3(), null, null, string.Empty, null,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Vector3(),
            string.Empty, string.Empty, string.Empty, string.Empty, -1, new Vector3(), 0, Vector3.forward * 15, Space.Self, null, null,
            false, false, false, 2, false, string.Empty, null, new Vector3(), false, false);
        yield return DialogManager.Saying("Moses", "Vamos descançar por hoje", "Lets rest today");
    }

    #region GESTURES

    /// <summary>
    /// Miriam plays the TouchGround gesture for the length of one collection. After a wait of 1 it
    /// runs the FlyingBird action on the nearest child of the Birds prop, then stops the gesture
    /// and waits 1 more.
    /// </summary>
    IEnumerator Collecting()
    {
        CharacterManager.GestureStart("Miriam", gesture: "TouchGround");
        yield return Waiting(1);
        // Parameters are key/value string pairs, so the bird chosen is the child of Birds nearest
        // at the moment of the call.
        yield return CharacterManager.Actioning("action", "FlyingBird", "nearestPropChild", "Birds", "nearestPropChildScenario", "ValleyNorthEast");
        CharacterManager.GestureStop("Miriam", gesture: "TouchGround");
        yield return Waiting(1);
    }
    #endregion


}
