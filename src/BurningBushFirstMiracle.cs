/*
 * Runs a scripted scene in the MountSinaiTop scenario. Initializing creates the "Sarsa" character,
 * attaches a large fire effect and fire audio to it, and spawns Moses 45 units to its right,
 * facing it. Staging then plays dialogue, a player-driven walk to the bush, the sandal removal
 * shown through the magnifier and a camera cut to the FlipFlops prop, a choice, and the hand
 * sequence. Yielded calls hold the script until they finish. Calls that are not yielded start and
 * let it continue, so the Waiting calls pace actions that overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Stage subclass that only overrides the start chunk, the localized texts and the two
/// coroutines.
/// </summary>
public class BurningBushFirstMiracle : Stage {
    public BurningBushFirstMiracle() : base() {}
    /// <summary>
    /// Every spawn, spot and prop lookup below names this same scenario.
    /// </summary>
    public override string StartChunk { get { return "MountSinaiTop"; } }
    public override DataLocalized GetTitle { get { return new DataLocalized("O Primeiro Milagre", "The First Miracle"); } }
    /// <summary>
    /// DataLocalized takes the Portuguese text first and the English second, the same order as the
    /// bra/usa pairs used below.
    /// </summary>
    public override DataLocalized GetAbout { get { return new DataLocalized("Ande através do caminho para pastorar as ovelhas", "Moses have a special conversation in the mount"); } }

    public override IEnumerator Initializing() {
        /***************\
            Characters
        \***************/
            CharacterManager.CreateCharacter("Sarsa", "Sarsa", "Sarsa", "MountSinaiTop");
        
        /***************\
            Effects
        \***************/
            EffectManager.SpawnEffect("FireLarge", "", Vector3.zero, Vector3.zero, "Sarsa", "MountSinaiTop");
            // Started without yield, so the audio is set going and setup continues at once.
            SoundManager.PlayAudio("Fire", null, 0.5f);

        // The offset is taken from the Sarsa spot, so Moses starts 45 units to its right; looking
        // left turns him toward it.
        CharacterManager.Spawn (recipe:"Moses", look:Vector3.left, offset: Vector3.right * 45, spot:"Sarsa", spotScenario:"MountSinaiTop");
        yield return Waiting (duration:0.2f);
   }

    public override IEnumerator Staging () {
        yield return DialogManager.Saying(
            nickname: "Moses",
            bra:"Que barulho é esse...",
            usa:"What noise is this..."
        );
        
        // The player walks Moses to Sarsa themselves; destination is a zero offset from that
        // target, with destArea 8.
        yield return MoveManager.GameplayMoving (nickname:"Moses", toNickname:"Sarsa", spotScenario:"MountSinaiTop", destination: new Vector3 (),
                 showPath: true, helpbra: "Vá investigar o som de queimada", helpusa: "Go investigate the noise with fire", destArea: 8);
        
        yield return DialogManager.SayingSequence (
            "Moses","Uma sarsa com fogo mas não está queimando?", "Bush with fire but not burning?",
            "Sarsa","Moisés, Moisés!", "Moses, Moses!"
            );
        
        // Places Moses 10 units along -Z from Sarsa; the Look after the move turns him back to
        // face it.
        yield return MoveManager.Moving (offset: new Vector3 (0, 0, -1) * 10, nickname:"Moses", toNickname:"Sarsa");
        MoveManager.Look (nickname:"Moses", toNickname:"Sarsa");

        yield return DialogManager.SayingSequence (
            "Moses","Eis me aqui.", "Here I am.",
            "Sarsa","Tire as sandálias dos pés Moisés", "Wear off your sandals."
            );
        
        yield return Waiting (1);

        // Not yielded, so the one-second wait after it is what keeps the foot close-up on screen
        // before the kick.
        MagnifierManager.MagnifierShow (3f, "Moses", "LeftFoot", direction:Vector3.down * 3f);
        yield return Waiting (duration:1f);
        // Speed 0 holds Moses in place while the kick gesture plays at half animation speed.
        MoveManager.SetCharacterAttributes (nickname:"Moses", speed: 0f, animationSpeedModifier:0.5f);
        CharacterManager.GestureStart ("Moses", gesture:"Kick");
        yield return Waiting (duration:1f);
        // The prop is activated first and then placed 0.3 units left of Moses, so the sandals
        // appear beside him after the kick.
        ScenarioManager.SetPropActive ("MountSinaiTop", "FlipFlops");
        ScenarioManager.SetPropPos ("MountSinaiTop", "FlipFlops", toNickname: "Moses", offset: Vector3.left * 0.3f);
        yield return Waiting (duration:1f);
        // He stays frozen, this time with a larger animation speed modifier.
        MoveManager.SetCharacterAttributes(nickname:"Moses", speed: 0f, animationSpeedModifier:2f);
        // Moves the camera to the FlipFlops prop in the same scenario.
        CameraFollow.CamFollowPos(false, string.Empty, null, Vector3.zero, Vector3.zero, false, "FlipFlops", "MountSinaiTop");
        yield return Waiting(1);
        MagnifierManager.MagnifierHide (0.3f);
        yield return Waiting (duration:1f);

        yield return DialogManager.SayingSequence (
            "Sarsa", "Moisés eis que eu tenho ouvido a oração do meu povo.", "Moses I have heard the cry of my people.",
            "Sarsa","E você irá tirar o meu povo de lá.", "And you will guide them to the promised land.",
            "Moses","Como eu sei que és o Deus de meu povo?", "How do I know you really are the Lord of my people?",
            "Sarsa","Te darei os sinais", "I will give you the signs.",
            "Sarsa","Como prova eis o primeiro sinal", "Let me show you the first sign"
            );

        // Turns Moses to face -Z before the choice appears.
        MoveManager.Look(nickname: "Moses", dir: Vector3.back);

        // rightAnswer 0 is the first entry of both arrays, "Olhar própria mão" / "Look hands", so
        // both option lists must keep the same order.
        yield return ChoiceController.GameplayChoice (
            titleusa:"Choose what to do next" , titlebra:"Escolha a próxima ação",
            rightAnswer:0, 
            optionsbra: new string[]{"Olhar própria mão", "Olhar para trás", "Jogar o cajado"},
            optionsusa: new string[]{"Look hands", "Look backwards", "Throw Rod"},
            transitionTime:0.3f
        );
        
        // Magnifier centred on Moses, offset 1.8 up and 1 right toward the raised hand.
        MagnifierManager.MagnifierShow (2f, "Moses", direction:Vector3.up*1.8f + Vector3.right );
        CameraFollow.CamFollow(true, nickname:"Moses");
        // The "Hands" material turned red gives the look of the leprous hand.
        CharacterManager.Customize("Moses", material:"Hands", color: "red");
        CharacterManager.GestureStart ("Moses", gesture:"RaiseHand");

        MoveManager.Look(nickname: "Moses", toNickname: "Sarsa", dir: Vector3.zero);
        // Six seconds keeps the close-up of the red hand on screen before it is hidden.
        yield return Waiting (6f);
        MagnifierManager.MagnifierHide (0.3f);

        yield return DialogManager.SayingSequence (
            "Moses", "Ela esta leprosa!", "It is leprous!",
            "Moses", "Aaahhh", "Aaahh"
        );
        
        // The RaiseHand gesture started above lasts through the whole exclamation dialogue.
        CharacterManager.GestureStop ("Moses",gesture:"RaiseHand");

        // Not yielded; Staging ends one second later without waiting for the walk to finish.
        MoveManager.Move (dir: Vector3.right * 30, nickname:"Moses");
        yield return Waiting(1f);
   }
}
