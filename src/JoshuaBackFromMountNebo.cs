/*
 * Plays a scripted scene. Joshua starts kneeling at Moses' burial spot on top of Mount Nebo, walks
 * down, and is caught in a sandstorm. A narrated divine message follows, the storm clears, and he
 * meets a group of Hebrews at the exit. The property overrides set the starting chunk, the camera
 * mode and the title. Initializing prepares the props and Joshua before Staging runs. In Staging,
 * each yielded coroutine finishes before the next step starts, so the order of lines is the order
 * of the scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class JoshuaBackFromMountNebo : Stage
{
    public JoshuaBackFromMountNebo()
    {
    }

    /// <summary>
    /// Matches the scenario used in Initializing, where the burial prop is activated and Joshua is
    /// spawned.
    /// </summary>
    public override string StartChunk {
        get {
            return "MountNeboTop";
        }
    }

    public override CamViewMode startCamViewMode {
        get {
            return CamViewMode.Panoramic;
        }
    }

    #region Localization

    public override DataLocalized GetTitle {
        get {
            // Each localized pair here and in the dialogue calls gives the Portuguese text first
            // and the English text second.
            return new DataLocalized("Josué volta do Monte", "Joshua is back from Mount");
        }
    }

    public override DataLocalized GetAbout {
        get {
            return new DataLocalized(string.Empty, string.Empty);
        }
    }

    #endregion

    #region If Used

    // Initializing

    public override IEnumerator Initializing()
    {
        // World

        ScenarioManager.SetPropActive("MountNeboTop", "MosesBuried");

        // Characters

        CharacterManager.Spawn(recipe: "Joshua", offset: Vector3.left, add_item: "CarriedCloth", spot: "MosesBuried", spotScenario: "MountNeboTop");

        // Started here so Joshua is already kneeling when Staging begins; it is stopped after his
        // first line.
        CharacterManager.GestureStart("Joshua", gesture: "TouchGround");

        yield return Waiting(0.1f);
    }

    // Beginning

    public override IEnumerator Staging()
    {
        yield return DialogManager.Saying("Joshua", "Irei levar seu manto", "I am going to take his robe");

        CharacterManager.GestureStop("Joshua", gesture: "TouchGround");

        yield return Waiting(1f);

        // Turns Joshua to the right before he walks right, so he faces the way he moves.
        yield return MoveManager.Looking(nickname: "Joshua", dir: Vector3.right);

        // Walks him along a direction of 10 units right and 4 units back.
        yield return MoveManager.Moving(nickname: "Joshua", dir: Vector3.right * 10f + Vector3.back * 4f);

        yield return DialogManager.Saying("Joshua", "Tenho que avisar nosso povo!", "I have to warn the people!");

        // GameplayMove starts the walk without waiting, so the next two lines of dialogue play
        // while the player is moving. WaitingGameplayMove below then waits for the walk to finish.
        MoveManager.GameplayMove(nickname: "Joshua", spot: "ClimbingEnd", spotScenario: "MountNeboEntrance");

        yield return DialogManager.Saying("Joshua", "Como guiarei nosso povo sem Moisés...", "How do I guide our people without Moses...");

        yield return DialogManager.Saying("Joshua", "Estou sozinho.", "I am alone.");

        yield return MoveManager.WaitingGameplayMove();

        yield return DialogManager.Saying("Joshua", "O que é aquilo?", "What is that?");

        SoundManager.PlayAudio("Wind");

        // The wind audio is started just above and then faded in here; it is faded out again once
        // the storm clears.
        yield return SoundManager.FadingInAudio("Wind", 0.1f, 4f);

        // The dust effect follows Joshua at 8 units up and 10 back. Later it is faded to clear by
        // its name "DustWind", so that name must stay the same in both calls.
        EffectManager.SpawnEffect("DustWind", offset: Vector3.up * 8f + Vector3.back * 10f, followNickname: "Joshua");

        yield return DialogManager.Saying("Joshua", "Tempestade de areia justo agora!", "Sandstorm now! Great!");

        // Unlike GameplayMove above, this call is yielded, so the next line of dialogue waits
        // until the walk ends.
        yield return MoveManager.GameplayMoving(nickname: "Joshua", spot: "ClimbingSecondCorner", spotScenario: "MountNeboEntrance");

        yield return DialogManager.Saying("Joshua", "Não enxergo nada minha frente!", "I can't see nothing!");

        // This gesture is stopped after the narration below, so Joshua kneels for the whole
        // divine message.
        CharacterManager.GestureStart("Joshua", gesture: "TouchGround");

        // Takes groups of three: speaker, Portuguese text, English text.
        yield return DialogManager.SayingSequence(
            "Joshua", "Não consigo!", "I can't continue!",
            "Joshua", "Só obstáculos aparecem!", "There are only obstacles!",
            "Joshua", "Só coisas ruins", "Only bad things",
            "Joshua", "Senhor por que nos tirou Moisés!", "Lord why have you taken Moses from us!"
        );

        // Takes Portuguese and English pairs with no speaker, unlike the dialogue sequences.
        yield return NarrativeManager.NarrativeSequence(
            "Josué, Josué", "Joshua, Johusa",
            "Esta é a terra que jurei a Abraão, Isaque, e Jacó", "This is the land of which i swore to give Abraham, Isaac and Jacob.",
            "Esforça-te, e tem bom ânimo", "Be strong and of good courage",
            "Não temas, nem te espantes", "Do not be afraid, nor be dismayed",
            "Porque o Senhor teu Deus é contigo, por onde quer que andares.", "For the Lord your God is with you wherever you go"
        );

        yield return DialogManager.Saying("Joshua", "Obrigado Senhor", "Thank you Lord");

        CharacterManager.GestureStop("Joshua", gesture: "TouchGround");

        yield return Waiting(1f);

        yield return DialogManager.Saying("Joshua", "Tenho forças pra continuar agora!", "I have the strength to continue!");

        yield return MoveManager.GameplayMoving(nickname: "Joshua", spot: "ClimbingFirstCorner", spotScenario: "MountNeboEntrance");

        yield return DialogManager.Saying("Joshua", "Está dissipando!", "It is getting clear!");

        // Fading the dust to clear over 2 seconds completes before the wind fades out over 1
        // second, so the sound outlasts the visual.
        yield return EffectManager.FadingColorTo("DustWind", end: Color.clear, duration: 2f);

        yield return SoundManager.FadingOutAudio("Wind", 1f);

        yield return DialogManager.Saying("Joshua", "Graças a tempestade se foi!", "Nice! The storm is gone!");

        // Spawned at the Exit before Joshua walks there. The closing dialogue uses the speaker
        // names "Hebrew" and "Hebrew_0" to "Hebrew_3".
        CharacterManager.SpawnMultiple(recipes: new string[] { "HebrewMan", "HebrewWoman" }, offset: Vector3.right * 5f, spot: "Exit", spotScenario: "MountNeboEntrance");

        yield return MoveManager.GameplayMoving(nickname: "Joshua", spot: "Exit", spotScenario: "MountNeboEntrance");

        // A scripted move to the same Exit spot follows the player-controlled walk there.
        yield return MoveManager.Moving(nickname: "Joshua", spot: "Exit", spotScenario: "MountNeboEntrance");

        yield return DialogManager.Saying("Hebrew", "Josué Voltou!", "Joshua is back!");

        // Turns the Hebrew characters toward Joshua before the closing conversation.
        yield return MoveManager.Looking(nicknameThem: "Hebrew", toNickname: "Joshua");

        yield return DialogManager.SayingSequence(
            "Joshua", "Esse é o manto de Moisés.", "This is the robe of Moses.",
            "Joshua", "Moisés e eu avistamos a terra sagrada", "Moses and I saw the promised land.",
            "Hebrew", "Meu Deus!", "No!",
            "Joshua", "Ele faleceu em paz.", "He passed away in peace",
            "Joshua", "Eu trago seu manto para lhe honrar", "I brought his rode so we can honor him",
            "Hebrew_1", "Meu Deus!", "Lord!",
            "Hebrew_0", "Não!", "No!",
            "Hebrew_2", "Por que justo ele!", "Why this happened now",
            "Hebrew_3", "Ele foi o homem mais sábio que já conheci.", "He was the wisest man I ever met."
        );
    }

    #endregion
}
