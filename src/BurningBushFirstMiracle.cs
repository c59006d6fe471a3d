using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero hears a fire, nears a bush that burns, removes his sandals, picks an action and sees
/// his hand become leprous.
/// </summary>
public class BurningBushFirstMiracle : Stage {
    public BurningBushFirstMiracle() : base() {}
    public override string StartChunk { get { return "MountSinaiTop"; } }
    public override DataLocalized GetTitle { get { return new DataLocalized("O Primeiro Milagre", "The First Miracle"); } }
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
            // Fire audio starts at half volume together with the effect that is attached to the
            // bush.
            SoundManager.PlayAudio("Fire", null, 0.5f);

        // He starts 45 units to the right of the bush, facing left toward it.
        CharacterManager.Spawn (character:"Moses", direction:Vector3.left, position: Vector3.right * 45, chunk:"Sarsa", scene:"MountSinaiTop");
        yield return Waiting (seconds:0.2f);
   }

    public override IEnumerator Staging () {
        yield return DialogManager.Saying(
            _CharacterName: "Moses",
            _P:"Que barulho é esse...",
            _E:"What noise is this..."
        );
        
        // The player walks him to the bush; the dialogue after this call runs only once it
        // returns.
        yield return MoveManager.GameplayMoving (character:"Moses", character1:"Sarsa", chunk:"MountSinaiTop", pathConnectionsStart: new Vector3 (), pathConnectionsEnd: new Vector3 (),
                 missionActive: true, missionEntranceReturn: "Vá investigar o som de queimada", missionEntranceReturnTranslation: "Go investigate the noise with fire", developCenter: 8);
        
        yield return DialogManager.SayingSequence (
            "Moses","Uma sarsa com fogo mas não está queimando?", "Bush with fire but not burning?",
            "Sarsa","Moisés, Moisés!", "Moses, Moses!"
            );
        
        // The offset is measured from the bush, so he stops 10 units from it along -Z.
        yield return MoveManager.Moving (offset: new Vector3 (0, 0, -1) * 10, character:"Moses", character1:"Sarsa", speed: 2f);
        MoveManager.Look (character:"Moses", character1:"Sarsa", wait: false);

        yield return DialogManager.SayingSequence (
            "Moses","Eis me aqui.", "Here I am.",
            "Sarsa","Tire as sandálias dos pés Moisés", "Wear off your sandals."
            );
        
        yield return Waiting (1);

        // The zoom on his left foot shows the sandal coming off.
        MagnifierManager.MagnifierShow (3f, "Moses", "LeftFoot", direction:Vector3.down * 3f);
        yield return Waiting (seconds:1f);
        // Speed 0 keeps him in place while he kicks.
        MoveManager.SetCharacterAttributes (character:"Moses", speed: 0f, snap:0.5f);
        CharacterManager.GestureStart ("Moses", gesture:"Kick");
        yield return Waiting (seconds:1f);
        // The sandals only show once the kick has had a second to play, and they are set 0.3 units
        // to his left.
        ScenarioManager.SetPropActive ("MountSinaiTop", "FlipFlops");
        ScenarioManager.SetPropPos ("MountSinaiTop", "FlipFlops", character: "Moses", direction: Vector3.left * 0.3f);
        yield return Waiting (seconds:1f);
        // He stays frozen, this time with a larger snap value.
        MoveManager.SetCharacterAttributes(character:"Moses", speed: 0f, snap:2f);
        // The camera moves to the dropped sandals.
        CameraFollow.CamFollowPos(false, string.Empty, null, Vector3.zero, Vector3.zero, false, "FlipFlops", "MountSinaiTop");
        yield return Waiting(1);
        MagnifierManager.MagnifierHide (0.3f);
        yield return Waiting (seconds:1f);

        yield return DialogManager.SayingSequence (
            "Sarsa", "Moisés eis que eu tenho ouvido a oração do meu povo.", "Moses I have heard the cry of my people.",
            "Sarsa","E você irá tirar o meu povo de lá.", "And you will guide them to the promised land.",
            "Moses","Como eu sei que és o Deus de meu povo?", "How do I know you really are the Lord of my people?",
            "Sarsa","Te darei os sinais", "I will give you the signs.",
            "Sarsa","Como prova eis o primeiro sinal", "Let me show you the first sign"
            );

        MoveManager.Look(character: "Moses", faceDirection: Vector3.back);

        // Wait for the player's choice; the hand miracle below plays whichever option is picked.
        yield return ChoiceController.GameplayChoice (
            question:"Choose what to do next" , questionTranslation:"Escolha a próxima ação",
            startIndex:0, 
            choices: new string[]{"Olhar própria mão", "Olhar para trás", "Jogar o cajado"},
            choicesTranslation: new string[]{"Look hands", "Look backwards", "Throw Rod"},
            snap:0.3f
        );
        
        MagnifierManager.MagnifierShow (2f, "Moses", direction:Vector3.up*1.8f + Vector3.right );
        CameraFollow.CamFollow(true, character:"Moses");
        // The "Hands" hair and red clothing give the look of the leprous hand.
        CharacterManager.Customize("Moses", hair:"Hands", clothing: "red");
        CharacterManager.GestureStart ("Moses", gesture:"RaiseHand");

        MoveManager.Look(character: "Moses", character1: "Sarsa", faceDirection: Vector3.zero);
        yield return Waiting (6f);
        MagnifierManager.MagnifierHide (0.3f);

        yield return DialogManager.SayingSequence (
            "Moses", "Ela esta leprosa!", "It is leprous!",
            "Moses", "Aaahhh", "Aaahh"
        );
        
        // Stop the raised-hand gesture before he flees 30 units to the right.
        CharacterManager.GestureStop ("Moses",gesture:"RaiseHand");

        MoveManager.Move (position: Vector3.right * 30, character:"Moses", speed: 2, wait: true);
        yield return Waiting(1f);
   }
}
